using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Observation
    /// </summary>
    public class Observation : Act
    {
        private Concept m_interpretationConcept;

        /// <summary>
        /// Gets or sets the interpretation concept key
        /// </summary>
        public Guid? InterpretationConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the value type
        /// </summary>
        public string ValueType { get; set; }

        /// <summary>
        /// Gets or sets the interpretation concept
        /// </summary>
        public Concept InterpretationConcept
        {
            get => m_interpretationConcept;
            set { m_interpretationConcept = value; InterpretationConceptKey = value?.Key ?? InterpretationConceptKey; }
        }
    }
}
