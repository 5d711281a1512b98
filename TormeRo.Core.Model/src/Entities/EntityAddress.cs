using System;
using System.Collections.Generic;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Entity address
    /// </summary>
    public class EntityAddress : Association<Entity>
    {
        private Concept m_addressUse;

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
        /// Gets or sets the component
        /// </summary>
        public List<EntityAddressComponent> Component { get; set; }
    }
}
