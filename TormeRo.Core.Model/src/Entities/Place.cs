using System;
using System.Collections.Generic;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Place
    /// </summary>
    public class Place : Entity
    {
        /// <summary>
        /// Gets or sets the is mobile
        /// </summary>
        public bool IsMobile { get; set; }

        /// <summary>
        /// Gets or sets the services
        /// </summary>
        public List<PlaceService> Services { get; set; }
    }
}
