using System;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Text observation
    /// </summary>
    public class TextObservation : Observation
    {
        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public string Value { get; set; }
    }
}
