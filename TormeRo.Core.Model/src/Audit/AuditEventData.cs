using System;
using System.Collections.Generic;
using TormeRo.Core.Model.Attributes;

namespace TormeRo.Core.Model.Audit
{
    /// <summary>
    /// Audit event data
    /// </summary>
    public class AuditEventData : IdentifiedData
    {
        /// <summary>
        /// Gets or sets the action code
        /// </summary>
        public ActionType ActionCode { get; set; }

        /// <summary>
        /// Gets or sets the actors
        /// </summary>
        public List<AuditActorData> Actors { get; set; }

        /// <summary>
        /// Gets or sets the auditable objects
        /// </summary>
        public List<AuditableObject> AuditableObjects { get; set; }

        /// <summary>
        /// Gets or sets the event identifier
        /// </summary>
        public EventIdentifierType EventIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the event type code
        /// </summary>
        public AuditCode EventTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the sensitivity
        /// </summary>
        public ResourceSensitivityClassification Sensitivity { get; set; }

        /// <summary>
        /// Gets or sets the outcome
        /// </summary>
        public OutcomeIndicator Outcome { get; set; }

        /// <summary>
        /// Gets or sets the timestamp
        /// </summary>
        public DateTimeOffset Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the timestamp as ISO 8601 text
        /// </summary>
        public string TimestampXml
        {
            get => ToXml(Timestamp);
            set => Timestamp = FromXml(value) ?? default(DateTimeOffset);
        }

        /// <summary>
        /// Gets or sets the metadata
        /// </summary>
        public List<AuditMetadata> Metadata { get; set; }

        /// <summary>
        /// Gets the time of the event, the one time it records
        /// </summary>
        public override DateTimeOffset ModifiedOn => Timestamp;
    }
}
