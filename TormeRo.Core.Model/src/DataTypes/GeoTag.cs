using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Geo tag
    /// </summary>
    public class GeoTag : IdentifiedData
    {
        /// <summary>
        /// Gets or sets the lat
        /// </summary>
        public double? Lat { get; set; }

        /// <summary>
        /// Gets or sets the lng
        /// </summary>
        public double? Lng { get; set; }

        /// <summary>
        /// Gets or sets the precise
        /// </summary>
        public bool? Precise { get; set; }
    }
}
