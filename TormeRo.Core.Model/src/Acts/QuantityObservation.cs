using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Quantity observation
    /// </summary>
    public class QuantityObservation : Observation
    {
        private Concept m_unitOfMeasure;

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public decimal? Value { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure key
        /// </summary>
        public Guid? UnitOfMeasureKey { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure
        /// </summary>
        public Concept UnitOfMeasure
        {
            get => m_unitOfMeasure;
            set { m_unitOfMeasure = value; UnitOfMeasureKey = value?.Key ?? UnitOfMeasureKey; }
        }
    }
}
