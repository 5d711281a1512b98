using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Manufactured material
    /// </summary>
    public class ManufacturedMaterial : Entity
    {
        private Concept m_formConcept;
        private Concept m_quantityConcept;

        /// <summary>
        /// Gets or sets the lot number
        /// </summary>
        public string LotNumber { get; set; }

        /// <summary>
        /// Gets or sets the expiry date
        /// </summary>
        public DateTimeOffset? ExpiryDate { get; set; }

        /// <summary>
        /// Gets or sets the expiry date as ISO 8601 text
        /// </summary>
        public string ExpiryDateXml
        {
            get => ToXml(ExpiryDate);
            set => ExpiryDate = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the form concept
        /// </summary>
        public Concept FormConcept
        {
            get => m_formConcept;
            set { m_formConcept = value; FormConceptKey = value?.Key ?? FormConceptKey; }
        }

        /// <summary>
        /// Gets or sets the form concept key
        /// </summary>
        public Guid? FormConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the is administrable
        /// </summary>
        public bool IsAdministrable { get; set; }

        /// <summary>
        /// Gets or sets the quantity
        /// </summary>
        public decimal? Quantity { get; set; }

        /// <summary>
        /// Gets or sets the quantity concept
        /// </summary>
        public Concept QuantityConcept
        {
            get => m_quantityConcept;
            set { m_quantityConcept = value; QuantityConceptKey = value?.Key ?? QuantityConceptKey; }
        }

        /// <summary>
        /// Gets or sets the quantity concept key
        /// </summary>
        public Guid? QuantityConceptKey { get; set; }
    }
}
