using System;
using TormeRo.Core.Model.Security;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// User entity
    /// </summary>
    public class UserEntity : Person
    {
        private SecurityUser m_securityUser;

        /// <summary>
        /// Gets or sets the security user
        /// </summary>
        public SecurityUser SecurityUser
        {
            get => m_securityUser;
            set { m_securityUser = value; SecurityUserKey = value?.Key ?? SecurityUserKey; }
        }

        /// <summary>
        /// Gets or sets the security user key
        /// </summary>
        public Guid? SecurityUserKey { get; set; }
    }
}
