using System;

namespace TormeRo.Core.Model
{
    /// <summary>
    /// An object that is kept in versions
    /// </summary>
    /// <typeparam name="THistoryModelType">The type whose versions these are</typeparam>
    public abstract class VersionedEntityData<THistoryModelType> : BaseEntityData where THistoryModelType : VersionedEntityData<THistoryModelType>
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
