using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Concept class
    /// </summary>
    public class ConceptClass : NonVersionedEntityData
    {
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the mnemonic
        /// </summary>
        public string Mnemonic { get; set; }
    }
}
