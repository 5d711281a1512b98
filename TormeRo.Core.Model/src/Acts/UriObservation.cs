using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Uri observation
    /// </summary>
    public class UriObservation : Observation
    {
        private Concept m_contentClass;

        /// <summary>
        /// Gets or sets the content class key
        /// </summary>
        public Guid? ContentClassKey { get; set; }

        /// <summary>
        /// Gets or sets the mime type
        /// </summary>
        public string MimeType { get; set; }

        /// <summary>
        /// Gets or sets the hash
        /// </summary>
        public byte[] Hash { get; set; }

        /// <summary>
        /// Gets or sets the content class
        /// </summary>
        public Concept ContentClass
        {
            get => m_contentClass;
            set { m_contentClass = value; ContentClassKey = value?.Key ?? ContentClassKey; }
        }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the availability start time
        /// </summary>
        public DateTimeOffset? AvailabilityStartTime { get; set; }

        /// <summary>
        /// Gets or sets the availability start time as ISO 8601 text
        /// </summary>
        public string AvailabilityStartTimeXml
        {
            get => ToXml(AvailabilityStartTime);
            set => AvailabilityStartTime = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the availability stop time
        /// </summary>
        public DateTimeOffset? AvailabilityStopTime { get; set; }

        /// <summary>
        /// Gets or sets the availability stop time as ISO 8601 text
        /// </summary>
        public string AvailabilityStopTimeXml
        {
            get => ToXml(AvailabilityStopTime);
            set => AvailabilityStopTime = FromXml(value);
        }
    }
}
