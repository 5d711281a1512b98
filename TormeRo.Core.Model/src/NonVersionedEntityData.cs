using System;
using TormeRo.Core.Model.Security;

namespace TormeRo.Core.Model
{
    /// <summary>
    /// An object that is updated in place and records when and by whom
    /// </summary>
    public abstract class NonVersionedEntityData : BaseEntityData
    {
        private SecurityProvenance m_updatedBy;

        /// <summary>
        /// Gets or sets the time of the last update
        /// </summary>
        public DateTimeOffset? UpdatedTime { get; set; }

        /// <summary>
        /// Gets or sets the time of the last update as ISO 8601 text
        /// </summary>
        public string UpdatedTimeXml
        {
            get => ToXml(UpdatedTime);
            set => UpdatedTime = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the key of the provenance of the last update
        /// </summary>
        public Guid? UpdatedByKey { get; set; }

        /// <summary>
        /// Gets or sets the provenance of the last update
        /// </summary>
        public SecurityProvenance UpdatedBy
        {
            get => m_updatedBy;
            set { m_updatedBy = value; UpdatedByKey = value?.Key ?? UpdatedByKey; }
        }

        /// <summary>
        /// Gets the latest of the creation, update and obsoletion times
        /// </summary>
        public override DateTimeOffset ModifiedOn => Latest(CreationTime, UpdatedTime, ObsoletionTime);
    }
}
