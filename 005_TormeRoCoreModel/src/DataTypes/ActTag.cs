using System;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Interfaces;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Act tag
    /// </summary>
    public class ActTag : BaseEntityData, ISimpleAssociation
    {
        private Act m_sourceEntity;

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
        public Act SourceEntity
        {
            get => m_sourceEntity;
            set { m_sourceEntity = value; SourceEntityKey = value?.Key ?? SourceEntityKey; }
        }
    }
}
