using System;
using TormeRo.Core.Model.Security;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Device entity
    /// </summary>
    public class DeviceEntity : Entity
    {
        private SecurityDevice m_securityDevice;

        /// <summary>
        /// Gets or sets the manufacturer model name
        /// </summary>
        public string ManufacturerModelName { get; set; }

        /// <summary>
        /// Gets or sets the operating system name
        /// </summary>
        public string OperatingSystemName { get; set; }

        /// <summary>
        /// Gets or sets the security device
        /// </summary>
        public SecurityDevice SecurityDevice
        {
            get => m_securityDevice;
            set { m_securityDevice = value; SecurityDeviceKey = value?.Key ?? SecurityDeviceKey; }
        }

        /// <summary>
        /// Gets or sets the security device key
        /// </summary>
        public Guid? SecurityDeviceKey { get; set; }
    }
}
