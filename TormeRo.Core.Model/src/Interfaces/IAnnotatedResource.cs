using System;

namespace TormeRo.Core.Model.Interfaces
{
    /// <summary>
    /// A resource that is identified by a key, and whose properties can be loaded by that key
    /// </summary>
    public interface IAnnotatedResource
    {
        /// <summary>
        /// Gets or sets the key of the resource
        /// </summary>
        Guid? Key { get; set; }
    }
}
