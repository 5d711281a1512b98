using System;
using TormeRo.Core.Model.Security;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Application entity
    /// </summary>
    public class ApplicationEntity : Entity
    {
        private SecurityApplication m_securityApplication;

        /// <summary>
        /// Gets or sets the security application
        /// </summary>
        public SecurityApplication SecurityApplication
        {
            get => m_securityApplication;
            set { m_securityApplication = value; SecurityApplicationKey = value?.Key ?? SecurityApplicationKey; }
        }

        /// <summary>
        /// Gets or sets the security application key
        /// </summary>
        public Guid? SecurityApplicationKey { get; set; }

        /// <summary>
        /// Gets or sets the software name
        /// </summary>
        public string SoftwareName { get; set; }

        /// <summary>
        /// Gets or sets the vendor name
        /// </summary>
        public string VendorName { get; set; }

        /// <summary>
        /// Gets or sets the version name
        /// </summary>
        public string VersionName { get; set; }
    }
}
