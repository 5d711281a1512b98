using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Entity name component
    /// </summary>
    public class EntityNameComponent : Association<EntityName>
    {
        private Concept m_componentType;

        /// <summary>
        /// Gets or sets the component type key
        /// </summary>
        public Guid? ComponentTypeKey { get; set; }

        /// <summary>
        /// Gets or sets the order sequence
        /// </summary>
        public long OrderSequence { get; set; }

        /// <summary>
        /// Gets or sets the component type
        /// </summary>
        public Concept ComponentType
        {
            get => m_componentType;
            set { m_componentType = value; ComponentTypeKey = value?.Key ?? ComponentTypeKey; }
        }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public string Value { get; set; }
    }
}
