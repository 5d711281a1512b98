using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// A typed, ordered part of a name or an address
    /// </summary>
    /// <typeparam name="TSource">The type of the object it belongs to</typeparam>
    public abstract class ComponentValue<TSource> : Association<TSource> where TSource : IdentifiedData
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
