using System;
using TormeRo.Core.Model.Interfaces;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Reference term name
    /// </summary>
    public class ReferenceTermName : BaseEntityData, ISimpleAssociation
    {
        /// <summary>
        /// Gets or sets the language
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the source entity key
        /// </summary>
        public Guid? SourceEntityKey { get; set; }
    }
}
