namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// Security device
    /// </summary>
    public class SecurityDevice : SecurityIdentity
    {
        /// <summary>
        /// Gets or sets the device secret
        /// </summary>
        public string DeviceSecret { get; set; }
    }
}
