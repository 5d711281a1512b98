using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Template definition
    /// </summary>
    public class TemplateDefinition : NonVersionedEntityData
    {
        /// <summary>
        /// Gets or sets the mnemonic
        /// </summary>
        public string Mnemonic { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the oid
        /// </summary>
        public string Oid { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }
    }
}
