namespace TormeRo.Core.Model.Audit
{
    /// <summary>
    /// A code that classifies an audited event, actor or object
    /// </summary>
    public class AuditCode
    {
        /// <summary>
        /// Gets or sets the code
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the code system the code is drawn from
        /// </summary>
        public string CodeSystem { get; set; }

        /// <summary>
        /// Gets or sets the display name of the code
        /// </summary>
        public string DisplayName { get; set; }
    }
}
