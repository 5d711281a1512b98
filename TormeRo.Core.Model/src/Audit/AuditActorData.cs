using System.Collections.Generic;

namespace TormeRo.Core.Model.Audit
{
    /// <summary>
    /// An actor of an audited event
    /// </summary>
    public class AuditActorData
    {
        /// <summary>
        /// Gets or sets the user name of the actor
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the actor
        /// </summary>
        public string UserIdentifier { get; set; }

        /// <summary>
        /// Gets or sets whether the actor made the request
        /// </summary>
        public bool UserIsRequestor { get; set; }

        /// <summary>
        /// Gets or sets the network access point of the actor
        /// </summary>
        public string NetworkAccessPointId { get; set; }

        /// <summary>
        /// Gets or sets the roles of the actor
        /// </summary>
        public List<AuditCode> ActorRoleCode { get; set; }
    }
}
