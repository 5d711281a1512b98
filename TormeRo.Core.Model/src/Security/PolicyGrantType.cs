namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// What a policy grants
    /// </summary>
    public enum PolicyGrantType
    {
        /// <summary>The action is denied</summary>
        Deny,
        /// <summary>The action is allowed after elevation</summary>
        Elevate,
        /// <summary>The action is allowed</summary>
        Grant
    }
}
