using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// Security policy
    /// </summary>
    public class SecurityPolicy : BaseEntityData
    {
        private Concept m_classConcept;

        /// <summary>
        /// Gets or sets the handler
        /// </summary>
        public string Handler { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the oid
        /// </summary>
        public string Oid { get; set; }

        /// <summary>
        /// Gets or sets the is public
        /// </summary>
        public bool IsPublic { get; set; }

        /// <summary>
        /// Gets or sets the can override
        /// </summary>
        public bool CanOverride { get; set; }

        /// <summary>
        /// Gets or sets the class concept key
        /// </summary>
        public Guid? ClassConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the class concept
        /// </summary>
        public Concept ClassConcept
        {
            get => m_classConcept;
            set { m_classConcept = value; ClassConceptKey = value?.Key ?? ClassConceptKey; }
        }
    }
}
