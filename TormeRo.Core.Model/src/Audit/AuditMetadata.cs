namespace TormeRo.Core.Model.Audit
{
    /// <summary>
    /// A piece of metadata of an audited event
    /// </summary>
    public class AuditMetadata
    {
        /// <summary>
        /// Gets or sets the key of the metadata
        /// </summary>
        public AuditMetadataKey Key { get; set; }

        /// <summary>
        /// Gets or sets the value of the metadata
        /// </summary>
        public string Value { get; set; }
    }
}
