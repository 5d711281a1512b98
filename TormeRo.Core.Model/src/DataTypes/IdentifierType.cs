using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Identifier type
    /// </summary>
    public class IdentifierType : BaseEntityData
    {
        private Concept m_scopeConcept;
        private Concept m_typeConcept;

        /// <summary>
        /// Gets or sets the scope concept
        /// </summary>
        public Concept ScopeConcept
        {
            get => m_scopeConcept;
            set { m_scopeConcept = value; ScopeConceptKey = value?.Key ?? ScopeConceptKey; }
        }

        /// <summary>
        /// Gets or sets the type concept
        /// </summary>
        public Concept TypeConcept
        {
            get => m_typeConcept;
            set { m_typeConcept = value; TypeConceptKey = value?.Key ?? TypeConceptKey; }
        }

        /// <summary>
        /// Gets or sets the type concept key
        /// </summary>
        public Guid? TypeConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the scope concept key
        /// </summary>
        public Guid? ScopeConceptKey { get; set; }
    }
}
