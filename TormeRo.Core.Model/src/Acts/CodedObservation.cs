using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Coded observation
    /// </summary>
    public class CodedObservation : Observation
    {
        private Concept m_value;

        /// <summary>
        /// Gets or sets the value key
        /// </summary>
        public Guid? ValueKey { get; set; }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public Concept Value
        {
            get => m_value;
            set { m_value = value; ValueKey = value?.Key ?? ValueKey; }
        }
    }
}
