namespace TormeRo.Core.Model.Audit
{
    /// <summary>
    /// The key of an audit's metadata
    /// </summary>
    public enum AuditMetadataKey
    {
        /// <summary>The process that wrote the audit</summary>
        PID,
        /// <summary>The name of that process</summary>
        ProcessName,
        /// <summary>The session of the event</summary>
        SessionId,
        /// <summary>The token that correlates events</summary>
        CorrelationToken,
        /// <summary>The kind of source that wrote the audit</summary>
        AuditSourceType,
        /// <summary>The local end point</summary>
        LocalEndpoint,
        /// <summary>The remote host</summary>
        RemoteHost,
        /// <summary>The remote end point</summary>
        RemoteEndpoint
    }
}
