using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Date observation
    /// </summary>
    public class DateObservation : Observation
    {
        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public DateTime? Value { get; set; }

        /// <summary>
        /// Gets or sets the value as ISO 8601 text
        /// </summary>
        public string ValueXml
        {
            get => ToXml(Value);
            set => Value = FromXmlDate(value);
        }

        /// <summary>
        /// Gets or sets the value precision
        /// </summary>
        public DatePrecision? ValuePrecision { get; set; }
    }
}
