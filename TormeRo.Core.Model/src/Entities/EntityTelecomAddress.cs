using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Entity telecom address
    /// </summary>
    public class EntityTelecomAddress : Association<Entity>
    {
        private Concept m_addressUse;
        private Concept m_typeConcept;

        /// <summary>
        /// Gets or sets the address use
        /// </summary>
        public Concept AddressUse
        {
            get => m_addressUse;
            set { m_addressUse = value; AddressUseKey = value?.Key ?? AddressUseKey; }
        }

        /// <summary>
        /// Gets or sets the external key
        /// </summary>
        public string ExternalKey { get; set; }

        /// <summary>
        /// Gets or sets the address use key
        /// </summary>
        public Guid? AddressUseKey { get; set; }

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
        /// Gets or sets the value
        /// </summary>
        public string Value { get; set; }
    }
}
