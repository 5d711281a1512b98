using System;
using System.Globalization;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;

namespace TormeRo.Core.Model
{
    /// <summary>
    /// Any object of the model that is identified by a key
    /// </summary>
    public abstract class IdentifiedData : IAnnotatedResource
    {
        /// <summary>
        /// Gets or sets the key of the object
        /// </summary>
        public Guid? Key { get; set; }

        /// <summary>
        /// Gets or sets the operation a batch asks for this object
        /// </summary>
        public BatchOperationType BatchOperation { get; set; }

        /// <summary>
        /// Gets the latest of the times the object records
        /// </summary>
        public virtual DateTimeOffset ModifiedOn => default(DateTimeOffset);

        /// <summary>
        /// The ISO 8601 form of a time
        /// </summary>
        protected static string ToXml(DateTimeOffset? time) => time?.ToString("o", CultureInfo.InvariantCulture);

        /// <summary>
        /// The time an ISO 8601 text gives
        /// </summary>
        protected static DateTimeOffset? FromXml(string text) => text == null ? (DateTimeOffset?)null : DateTimeOffset.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);

        /// <summary>
        /// The ISO 8601 form of a date
        /// </summary>
        protected static string ToXml(DateTime? date) => date?.ToString("o", CultureInfo.InvariantCulture);

        /// <summary>
        /// The date an ISO 8601 text gives
        /// </summary>
        protected static DateTime? FromXmlDate(string text) => text == null ? (DateTime?)null : DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }
}
