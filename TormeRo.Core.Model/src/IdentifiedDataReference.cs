using System;

namespace TormeRo.Core.Model
{
    /// <summary>
    /// Identified data reference
    /// </summary>
    public class IdentifiedDataReference : IdentifiedData
    {
        /// <summary>
        /// Gets or sets the referenced type xml
        /// </summary>
        public string ReferencedTypeXml { get; set; }
    }
}
