using System;

namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// A device or application that authenticates with a secret of its own
    /// </summary>
    public abstract class SecurityIdentity : SecurityEntity
    {
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the lockout as ISO 8601 text
        /// </summary>
        public string LockoutXml
        {
            get => ToXml(Lockout);
            set => Lockout = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the lockout
        /// </summary>
        public DateTimeOffset? Lockout { get; set; }

        /// <summary>
        /// Gets or sets the invalid auth attempts
        /// </summary>
        public int? InvalidAuthAttempts { get; set; }

        /// <summary>
        /// Gets or sets the last authentication as ISO 8601 text
        /// </summary>
        public string LastAuthenticationXml
        {
            get => ToXml(LastAuthentication);
            set => LastAuthentication = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the last authentication
        /// </summary>
        public DateTimeOffset? LastAuthentication { get; set; }
    }
}
