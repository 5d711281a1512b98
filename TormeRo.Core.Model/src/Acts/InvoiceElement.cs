using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Invoice element
    /// </summary>
    public class InvoiceElement : Act
    {
        private Concept m_modifier;
        private Concept m_currency;

        /// <summary>
        /// Gets or sets the modifier key
        /// </summary>
        public Guid? ModifierKey { get; set; }

        /// <summary>
        /// Gets or sets the modifier
        /// </summary>
        public Concept Modifier
        {
            get => m_modifier;
            set { m_modifier = value; ModifierKey = value?.Key ?? ModifierKey; }
        }

        /// <summary>
        /// Gets or sets the unit quantity
        /// </summary>
        public decimal? UnitQuantity { get; set; }

        /// <summary>
        /// Gets or sets the unit price
        /// </summary>
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// Gets or sets the net price
        /// </summary>
        public decimal? NetPrice { get; set; }

        /// <summary>
        /// Gets or sets the currency key
        /// </summary>
        public Guid? CurrencyKey { get; set; }

        /// <summary>
        /// Gets or sets the currency
        /// </summary>
        public Concept Currency
        {
            get => m_currency;
            set { m_currency = value; CurrencyKey = value?.Key ?? CurrencyKey; }
        }

        /// <summary>
        /// Gets or sets the factor
        /// </summary>
        public float? Factor { get; set; }
    }
}
