using System;
using System.Collections.Generic;
using TormeRo.Core.Model.Security;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Identity domain
    /// </summary>
    public class IdentityDomain : NonVersionedEntityData
    {
        private SecurityPolicy m_policy;
        private Concept m_identifierClassification;

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the domain name
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the oid
        /// </summary>
        public string Oid { get; set; }

        /// <summary>
        /// Gets or sets the url
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the assigning authority
        /// </summary>
        public List<AssigningAuthority> AssigningAuthority { get; set; }

        /// <summary>
        /// Gets or sets the policy
        /// </summary>
        public SecurityPolicy Policy
        {
            get => m_policy;
            set { m_policy = value; PolicyKey = value?.Key ?? PolicyKey; }
        }

        /// <summary>
        /// Gets or sets the policy key
        /// </summary>
        public Guid? PolicyKey { get; set; }

        /// <summary>
        /// Gets or sets the identifier classification key
        /// </summary>
        public Guid? IdentifierClassificationKey { get; set; }

        /// <summary>
        /// Gets or sets the validation regex
        /// </summary>
        public string ValidationRegex { get; set; }

        /// <summary>
        /// Gets or sets the is unique
        /// </summary>
        public bool IsUnique { get; set; }

        /// <summary>
        /// Gets or sets the custom validator
        /// </summary>
        public string CustomValidator { get; set; }

        /// <summary>
        /// Gets or sets the check digit algorithm
        /// </summary>
        public string CheckDigitAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets the authority scope xml
        /// </summary>
        public List<Guid> AuthorityScopeXml { get; set; }

        /// <summary>
        /// Gets or sets the authority scope
        /// </summary>
        public List<Concept> AuthorityScope { get; set; }

        /// <summary>
        /// Gets or sets the identifier classification
        /// </summary>
        public Concept IdentifierClassification
        {
            get => m_identifierClassification;
            set { m_identifierClassification = value; IdentifierClassificationKey = value?.Key ?? IdentifierClassificationKey; }
        }
    }
}
