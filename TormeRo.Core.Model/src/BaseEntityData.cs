using System;
using TormeRo.Core.Model.Security;

namespace TormeRo.Core.Model
{
    /// <summary>
    /// An object that records when and by whom it was created and obsoleted
    /// </summary>
    public abstract class BaseEntityData : IdentifiedData
    {
        private SecurityProvenance m_createdBy;
        private SecurityProvenance m_obsoletedBy;

        /// <summary>
        /// Gets or sets the creation time
        /// </summary>
        public DateTimeOffset CreationTime { get; set; }

        /// <summary>
        /// Gets or sets the creation time as ISO 8601 text
        /// </summary>
        public string CreationTimeXml
        {
            get => ToXml(CreationTime);
            set => CreationTime = FromXml(value) ?? default(DateTimeOffset);
        }

        /// <summary>
        /// Gets or sets the obsoletion time
        /// </summary>
        public DateTimeOffset? ObsoletionTime { get; set; }

        /// <summary>
        /// Gets or sets the obsoletion time as ISO 8601 text
        /// </summary>
        public string ObsoletionTimeXml
        {
            get => ToXml(ObsoletionTime);
            set => ObsoletionTime = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the key of the provenance that created the object
        /// </summary>
        public Guid? CreatedByKey { get; set; }

        /// <summary>
        /// Gets or sets the provenance that created the object
        /// </summary>
        public SecurityProvenance CreatedBy
        {
            get => m_createdBy;
            set { m_createdBy = value; CreatedByKey = value?.Key ?? CreatedByKey; }
        }

        /// <summary>
        /// Gets or sets the key of the provenance that obsoleted the object
        /// </summary>
        public Guid? ObsoletedByKey { get; set; }

        /// <summary>
        /// Gets or sets the provenance that obsoleted the object
        /// </summary>
        public SecurityProvenance ObsoletedBy
        {
            get => m_obsoletedBy;
            set { m_obsoletedBy = value; ObsoletedByKey = value?.Key ?? ObsoletedByKey; }
        }

        /// <summary>
        /// Gets the latest of the creation and obsoletion times
        /// </summary>
        public override DateTimeOffset ModifiedOn => Latest(CreationTime, ObsoletionTime);

        /// <summary>
        /// The latest of the times given
        /// </summary>
        protected static DateTimeOffset Latest(DateTimeOffset time, params DateTimeOffset?[] others)
        {
            foreach (var other in others)
                if (other > time)
                    time = other.Value;
            return time;
        }
    }
}
