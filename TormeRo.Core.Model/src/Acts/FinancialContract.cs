using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Financial contract
    /// </summary>
    public class FinancialContract : Act
    {
        private Concept m_paymentTerms;

        /// <summary>
        /// Gets or sets the payment terms key
        /// </summary>
        public Guid? PaymentTermsKey { get; set; }

        /// <summary>
        /// Gets or sets the payment terms
        /// </summary>
        public Concept PaymentTerms
        {
            get => m_paymentTerms;
            set { m_paymentTerms = value; PaymentTermsKey = value?.Key ?? PaymentTermsKey; }
        }
    }
}
