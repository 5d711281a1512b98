using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Financial transaction
    /// </summary>
    public class FinancialTransaction : Act
    {
        private Concept m_currency;

        /// <summary>
        /// Gets or sets the amount
        /// </summary>
        public decimal? Amount { get; set; }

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
        /// Gets or sets the credit exchange rate
        /// </summary>
        public float CreditExchangeRate { get; set; }

        /// <summary>
        /// Gets or sets the debit exchange rate
        /// </summary>
        public float DebitExchangeRate { get; set; }
    }
}
