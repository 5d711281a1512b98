namespace TormeRo.Core.Model.Audit
{
    /// <summary>
    /// An object that an audited event touched
    /// </summary>
    public class AuditableObject
    {
        /// <summary>
        /// Gets or sets the identifier of the object
        /// </summary>
        public string ObjectId { get; set; }

        /// <summary>
        /// Gets or sets the kind of the object
        /// </summary>
        public AuditableObjectType Type { get; set; }

        /// <summary>
        /// Gets or sets the name of the object
        /// </summary>
        public string NameData { get; set; }

        /// <summary>
        /// Gets or sets the query that reached the object
        /// </summary>
        public string QueryData { get; set; }
    }
}
