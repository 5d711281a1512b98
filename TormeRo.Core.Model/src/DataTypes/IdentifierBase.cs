using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// An identifier of an object in an identity domain
    /// </summary>
    /// <typeparam name="TSource">The type of the object it belongs to</typeparam>
    public abstract class IdentifierBase<TSource> : Association<TSource> where TSource : IdentifiedData
    {
        private Concept m_identifierType;
        private IdentityDomain m_identityDomain;

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the external key
        /// </summary>
        public string ExternalKey { get; set; }

        /// <summary>
        /// Gets or sets the issue date
        /// </summary>
        public DateTimeOffset? IssueDate { get; set; }

        /// <summary>
        /// Gets or sets the issue date as ISO 8601 text
        /// </summary>
        public string IssueDateXml
        {
            get => ToXml(IssueDate);
            set => IssueDate = FromXml(value);
        }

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
        /// Gets or sets the check digit
        /// </summary>
        public string CheckDigit { get; set; }

        /// <summary>
        /// Gets or sets the identity domain key
        /// </summary>
        public Guid? IdentityDomainKey { get; set; }

        /// <summary>
        /// Gets or sets the identifier type key
        /// </summary>
        public Guid? IdentifierTypeKey { get; set; }

        /// <summary>
        /// Gets or sets the identifier type
        /// </summary>
        public Concept IdentifierType
        {
            get => m_identifierType;
            set { m_identifierType = value; IdentifierTypeKey = value?.Key ?? IdentifierTypeKey; }
        }

        /// <summary>
        /// Gets or sets the identity domain
        /// </summary>
        public IdentityDomain IdentityDomain
        {
            get => m_identityDomain;
            set { m_identityDomain = value; IdentityDomainKey = value?.Key ?? IdentityDomainKey; }
        }

        /// <summary>
        /// Gets or sets the reliability
        /// </summary>
        public IdentifierReliability Reliability { get; set; }
    }
}
