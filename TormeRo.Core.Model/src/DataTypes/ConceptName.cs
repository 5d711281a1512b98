using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Concept name
    /// </summary>
    public class ConceptName : Association<Concept>
    {
        /// <summary>
        /// Gets or sets the language
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }
    }
}
