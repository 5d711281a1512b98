using System;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;

namespace TormeRo.Core.Model.Roles
{
    /// <summary>
    /// Provider
    /// </summary>
    public class Provider : Person
    {
        private Concept m_specialty;

        /// <summary>
        /// Gets or sets the specialty key
        /// </summary>
        public Guid? SpecialtyKey { get; set; }

        /// <summary>
        /// Gets or sets the specialty
        /// </summary>
        public Concept Specialty
        {
            get => m_specialty;
            set { m_specialty = value; SpecialtyKey = value?.Key ?? SpecialtyKey; }
        }
    }
}
