using System;

namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// Security user
    /// </summary>
    public class SecurityUser : SecurityEntity
    {
        /// <summary>
        /// Gets or sets the email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the email confirmed
        /// </summary>
        public bool EmailConfirmed { get; set; }

        /// <summary>
        /// Gets or sets the invalid login attempts
        /// </summary>
        public int InvalidLoginAttempts { get; set; }

        /// <summary>
        /// Gets or sets the lockout
        /// </summary>
        public DateTimeOffset? Lockout { get; set; }

        /// <summary>
        /// Gets or sets the lockout as ISO 8601 text
        /// </summary>
        public string LockoutXml
        {
            get => ToXml(Lockout);
            set => Lockout = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the security hash
        /// </summary>
        public string SecurityHash { get; set; }

        /// <summary>
        /// Gets or sets the two factor enabled
        /// </summary>
        public bool TwoFactorEnabled { get; set; }

        /// <summary>
        /// Gets or sets the user name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the user photo
        /// </summary>
        public byte[] UserPhoto { get; set; }

        /// <summary>
        /// Gets or sets the last login time
        /// </summary>
        public DateTimeOffset? LastLoginTime { get; set; }

        /// <summary>
        /// Gets or sets the last login time as ISO 8601 text
        /// </summary>
        public string LastLoginTimeXml
        {
            get => ToXml(LastLoginTime);
            set => LastLoginTime = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the password expiration
        /// </summary>
        public DateTimeOffset? PasswordExpiration { get; set; }

        /// <summary>
        /// Gets or sets the password expiration as ISO 8601 text
        /// </summary>
        public string PasswordExpirationXml
        {
            get => ToXml(PasswordExpiration);
            set => PasswordExpiration = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the phone number
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the phone number confirmed
        /// </summary>
        public bool PhoneNumberConfirmed { get; set; }

        /// <summary>
        /// Gets or sets the two factor mechnaism key
        /// </summary>
        public Guid? TwoFactorMechnaismKey { get; set; }

        /// <summary>
        /// Gets or sets the user class
        /// </summary>
        public Guid UserClass { get; set; }
    }
}
