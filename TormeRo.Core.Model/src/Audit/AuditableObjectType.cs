namespace TormeRo.Core.Model.Audit
{
    /// <summary>
    /// The kind of an audited object
    /// </summary>
    public enum AuditableObjectType
    {
        /// <summary>A person</summary>
        Person,
        /// <summary>A system object</summary>
        SystemObject,
        /// <summary>An organization</summary>
        Organization,
        /// <summary>Any other object</summary>
        Other
    }
}
