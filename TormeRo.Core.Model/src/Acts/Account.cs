using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Account
    /// </summary>
    public class Account : Act
    {
        private Concept m_currency;

        /// <summary>
        /// Gets or sets the balance
        /// </summary>
        public decimal Balance { get; set; }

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
        /// Gets or sets the min balance
        /// </summary>
        public decimal? MinBalance { get; set; }

        /// <summary>
        /// Gets or sets the max balance
        /// </summary>
        public decimal MaxBalance { get; set; }
    }
}
