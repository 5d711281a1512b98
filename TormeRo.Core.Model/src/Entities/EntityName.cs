using System;
using System.Collections.Generic;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Entity name
    /// </summary>
    public class EntityName : Association<Entity>
    {
        private Concept m_nameUse;

        /// <summary>
        /// Gets or sets the external key
        /// </summary>
        public string ExternalKey { get; set; }

        /// <summary>
        /// Gets or sets the component
        /// </summary>
        public List<EntityNameComponent> Component { get; set; }

        /// <summary>
        /// Gets or sets the name use
        /// </summary>
        public Concept NameUse
        {
            get => m_nameUse;
            set { m_nameUse = value; NameUseKey = value?.Key ?? NameUseKey; }
        }

        /// <summary>
        /// Gets or sets the name use key
        /// </summary>
        public Guid? NameUseKey { get; set; }
    }
}
