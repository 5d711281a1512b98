using System;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Numeric observation
    /// </summary>
    public class NumericObservation : Observation
    {
        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public decimal? Value { get; set; }
    }
}
