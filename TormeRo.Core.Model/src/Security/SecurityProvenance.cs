using System;

namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// Security provenance
    /// </summary>
    public class SecurityProvenance : IdentifiedData
    {
        private SecurityDevice m_device;
        private SecurityUser m_user;
        private SecurityApplication m_application;

        /// <summary>
        /// Gets or sets the creation time
        /// </summary>
        public DateTimeOffset CreationTime { get; set; }

        /// <summary>
        /// Gets or sets the creation time as ISO 8601 text
        /// </summary>
        public string CreationTimeXml
        {
            get => ToXml(CreationTime);
            set => CreationTime = FromXml(value) ?? default(DateTimeOffset);
        }

        /// <summary>
        /// Gets or sets the application key
        /// </summary>
        public Guid? ApplicationKey { get; set; }

        /// <summary>
        /// Gets or sets the user key
        /// </summary>
        public Guid? UserKey { get; set; }

        /// <summary>
        /// Gets or sets the device key
        /// </summary>
        public Guid? DeviceKey { get; set; }

        /// <summary>
        /// Gets or sets the session key
        /// </summary>
        public Guid? SessionKey { get; set; }

        /// <summary>
        /// Gets or sets the external security object ref key
        /// </summary>
        public Guid? ExternalSecurityObjectRefKey { get; set; }

        /// <summary>
        /// Gets or sets the external security object ref type
        /// </summary>
        public string ExternalSecurityObjectRefType { get; set; }

        /// <summary>
        /// Gets or sets the device
        /// </summary>
        public SecurityDevice Device
        {
            get => m_device;
            set { m_device = value; DeviceKey = value?.Key ?? DeviceKey; }
        }

        /// <summary>
        /// Gets or sets the user
        /// </summary>
        public SecurityUser User
        {
            get => m_user;
            set { m_user = value; UserKey = value?.Key ?? UserKey; }
        }

        /// <summary>
        /// Gets or sets the application
        /// </summary>
        public SecurityApplication Application
        {
            get => m_application;
            set { m_application = value; ApplicationKey = value?.Key ?? ApplicationKey; }
        }

        /// <summary>
        /// Gets the creation time, the one time it records
        /// </summary>
        public override DateTimeOffset ModifiedOn => CreationTime;
    }
}
