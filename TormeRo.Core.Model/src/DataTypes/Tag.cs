using System;
using TormeRo.Core.Model.Interfaces;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// A tag (key and value) that an object carries
    /// </summary>
    /// <typeparam name="TSource">The type of the object it belongs to</typeparam>
    public abstract class Tag<TSource> : BaseEntityData, ISimpleAssociation where TSource : IdentifiedData
    {
        private TSource m_sourceEntity;

        /// <summary>
        /// Gets or sets the tag key
        /// </summary>
        public string TagKey { get; set; }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the source entity key
        /// </summary>
        public Guid? SourceEntityKey { get; set; }

        /// <summary>
        /// Gets or sets the source entity
        /// </summary>
        public TSource SourceEntity
        {
            get => m_sourceEntity;
            set { m_sourceEntity = value; SourceEntityKey = value?.Key ?? SourceEntityKey; }
        }
    }
}
