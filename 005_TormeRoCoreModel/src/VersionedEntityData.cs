using System;

namespace TormeRo.Core.Model
{
    /// <summary>
    /// An object that is kept in versions
    /// </summary>
    public abstract class VersionedEntityData : BaseEntityData
    {
        /// <summary>
        /// Gets or sets the key of this version
        /// </summary>
        public Guid? VersionKey { get; set; }

        /// <summary>
        /// Gets or sets the sequence of this version
        /// </summary>
        public long? VersionSequence { get; set; }

        /// <summary>
        /// Gets or sets the key of the previous version
        /// </summary>
        public Guid? PreviousVersionKey { get; set; }
    }
}
