using System;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Boolean observation
    /// </summary>
    public class BooleanObservation : Observation
    {
        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public bool? Value { get; set; }
    }
}
