using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Organization
    /// </summary>
    public class Organization : Entity
    {
        private Concept m_industryConcept;

        /// <summary>
        /// Gets or sets the industry concept
        /// </summary>
        public Concept IndustryConcept
        {
            get => m_industryConcept;
            set { m_industryConcept = value; IndustryConceptKey = value?.Key ?? IndustryConceptKey; }
        }

        /// <summary>
        /// Gets or sets the industry concept key
        /// </summary>
        public Guid? IndustryConceptKey { get; set; }
    }
}
