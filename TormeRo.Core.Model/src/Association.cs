using System;
using TormeRo.Core.Model.Interfaces;

namespace TormeRo.Core.Model
{
    /// <summary>
    /// An object that belongs to a source object
    /// </summary>
    public abstract class Association<TSource> : IdentifiedData, ISimpleAssociation where TSource : IdentifiedData
    {
        private TSource m_sourceEntity;

        /// <summary>
        /// Gets or sets the key of the source object
        /// </summary>
        public Guid? SourceEntityKey { get; set; }

        /// <summary>
        /// Gets or sets the source object
        /// </summary>
        public TSource SourceEntity
        {
            get => m_sourceEntity;
            set { m_sourceEntity = value; SourceEntityKey = value?.Key ?? SourceEntityKey; }
        }
    }
}
