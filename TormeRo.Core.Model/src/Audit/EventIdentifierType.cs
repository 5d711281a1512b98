namespace TormeRo.Core.Model.Audit
{
    /// <summary>
    /// The kind of an audited event
    /// </summary>
    public enum EventIdentifierType
    {
        /// <summary>An application started or stopped</summary>
        ApplicationActivity,
        /// <summary>The audit log was used</summary>
        AuditLogUsed,
        /// <summary>Data was imported</summary>
        Import,
        /// <summary>Data was exported</summary>
        Export,
        /// <summary>Data was queried</summary>
        Query,
        /// <summary>A security alert was raised</summary>
        SecurityAlert,
        /// <summary>A user logged in or out</summary>
        UserAuthentication,
        /// <summary>A user logged in</summary>
        Login,
        /// <summary>A user logged out</summary>
        Logout
    }
}
