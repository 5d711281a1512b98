using System;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Container
    /// </summary>
    public class Container : ManufacturedMaterial
    {
        /// <summary>
        /// Gets or sets the capacity quantity
        /// </summary>
        public decimal? CapacityQuantity { get; set; }

        /// <summary>
        /// Gets or sets the diameter quantity
        /// </summary>
        public decimal? DiameterQuantity { get; set; }

        /// <summary>
        /// Gets or sets the height quantity
        /// </summary>
        public decimal? HeightQuantity { get; set; }
    }
}
