using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Substance administration
    /// </summary>
    public class SubstanceAdministration : Act
    {
        private Concept m_route;
        private Concept m_doseUnit;
        private Concept m_site;

        /// <summary>
        /// Gets or sets the route key
        /// </summary>
        public Guid? RouteKey { get; set; }

        /// <summary>
        /// Gets or sets the dose unit key
        /// </summary>
        public Guid? DoseUnitKey { get; set; }

        /// <summary>
        /// Gets or sets the route
        /// </summary>
        public Concept Route
        {
            get => m_route;
            set { m_route = value; RouteKey = value?.Key ?? RouteKey; }
        }

        /// <summary>
        /// Gets or sets the dose unit
        /// </summary>
        public Concept DoseUnit
        {
            get => m_doseUnit;
            set { m_doseUnit = value; DoseUnitKey = value?.Key ?? DoseUnitKey; }
        }

        /// <summary>
        /// Gets or sets the dose quantity
        /// </summary>
        public decimal DoseQuantity { get; set; }

        /// <summary>
        /// Gets or sets the sequence id
        /// </summary>
        public int? SequenceId { get; set; }

        /// <summary>
        /// Gets or sets the site key
        /// </summary>
        public Guid? SiteKey { get; set; }

        /// <summary>
        /// Gets or sets the site
        /// </summary>
        public Concept Site
        {
            get => m_site;
            set { m_site = value; SiteKey = value?.Key ?? SiteKey; }
        }
    }
}
