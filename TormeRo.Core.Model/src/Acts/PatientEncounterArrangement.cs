using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Patient encounter arrangement
    /// </summary>
    public class PatientEncounterArrangement : Association<Act>
    {
        private Concept m_arrangementType;

        /// <summary>
        /// Gets or sets the arrangement type key
        /// </summary>
        public Guid? ArrangementTypeKey { get; set; }

        /// <summary>
        /// Gets or sets the arrangement type
        /// </summary>
        public Concept ArrangementType
        {
            get => m_arrangementType;
            set { m_arrangementType = value; ArrangementTypeKey = value?.Key ?? ArrangementTypeKey; }
        }

        /// <summary>
        /// Gets or sets the start time
        /// </summary>
        public DateTimeOffset? StartTime { get; set; }

        /// <summary>
        /// Gets or sets the start time as ISO 8601 text
        /// </summary>
        public string StartTimeXml
        {
            get => ToXml(StartTime);
            set => StartTime = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the stop time
        /// </summary>
        public DateTimeOffset? StopTime { get; set; }

        /// <summary>
        /// Gets or sets the stop time as ISO 8601 text
        /// </summary>
        public string StopTimeXml
        {
            get => ToXml(StopTime);
            set => StopTime = FromXml(value);
        }
    }
}
