namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// Security application
    /// </summary>
    public class SecurityApplication : SecurityIdentity
    {
        /// <summary>
        /// Gets or sets the application secret
        /// </summary>
        public string ApplicationSecret { get; set; }
    }
}
