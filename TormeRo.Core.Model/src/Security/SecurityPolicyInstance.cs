using System;

namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// Security policy instance
    /// </summary>
    public class SecurityPolicyInstance : Association<SecurityEntity>
    {
        private SecurityPolicy m_policy;

        /// <summary>
        /// Gets or sets the policy key
        /// </summary>
        public Guid? PolicyKey { get; set; }

        /// <summary>
        /// Gets or sets the policy
        /// </summary>
        public SecurityPolicy Policy
        {
            get => m_policy;
            set { m_policy = value; PolicyKey = value?.Key ?? PolicyKey; }
        }

        /// <summary>
        /// Gets or sets the grant type
        /// </summary>
        public PolicyGrantType GrantType { get; set; }
    }
}
