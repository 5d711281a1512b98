using System;
using System.Collections.Generic;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Extension type
    /// </summary>
    public class ExtensionType : NonVersionedEntityData
    {
        /// <summary>
        /// Gets or sets the extension handler xml
        /// </summary>
        public string ExtensionHandlerXml { get; set; }

        /// <summary>
        /// Gets or sets the uri
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the scope xml
        /// </summary>
        public List<Guid> ScopeXml { get; set; }

        /// <summary>
        /// Gets or sets the scope
        /// </summary>
        public List<Concept> Scope { get; set; }
    }
}
