using System;

namespace TormeRo.Core.Model.Interfaces
{
    /// <summary>
    /// An object that belongs to a source object by the source's key
    /// </summary>
    public interface ISimpleAssociation
    {
        /// <summary>
        /// Gets or sets the key of the source object
        /// </summary>
        Guid? SourceEntityKey { get; set; }
    }
}
