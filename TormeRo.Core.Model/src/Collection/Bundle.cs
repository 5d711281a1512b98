using System;
using System.Collections.Generic;

namespace TormeRo.Core.Model.Collection
{
    /// <summary>
    /// Bundle
    /// </summary>
    public class Bundle : IdentifiedData
    {
        /// <summary>
        /// Gets or sets the correlation sequence
        /// </summary>
        public long? CorrelationSequence { get; set; }

        /// <summary>
        /// Gets or sets the correlation key
        /// </summary>
        public Guid? CorrelationKey { get; set; }

        /// <summary>
        /// Gets or sets the item
        /// </summary>
        public List<IdentifiedData> Item { get; set; }

        /// <summary>
        /// Gets or sets the focal objects
        /// </summary>
        public List<Guid> FocalObjects { get; set; }

        /// <summary>
        /// Gets or sets the offset
        /// </summary>
        public int Offset { get; set; }

        /// <summary>
        /// Gets or sets the count
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Gets or sets the total results
        /// </summary>
        public int? TotalResults { get; set; }
    }
}
