using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Code system
    /// </summary>
    public class CodeSystem : NonVersionedEntityData
    {
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the oid
        /// </summary>
        public string Oid { get; set; }

        /// <summary>
        /// Gets or sets the domain
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// Gets or sets the url
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the version text
        /// </summary>
        public string VersionText { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }
    }
}
