using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Non person living subject
    /// </summary>
    public class NonPersonLivingSubject : Entity
    {
        private Concept m_strain;

        /// <summary>
        /// Gets or sets the strain key
        /// </summary>
        public Guid? StrainKey { get; set; }

        /// <summary>
        /// Gets or sets the strain
        /// </summary>
        public Concept Strain
        {
            get => m_strain;
            set { m_strain = value; StrainKey = value?.Key ?? StrainKey; }
        }
    }
}
