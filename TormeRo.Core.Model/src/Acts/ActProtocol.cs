using System;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Act protocol
    /// </summary>
    public class ActProtocol : Association<Act>
    {
        private Protocol m_protocol;

        /// <summary>
        /// Gets or sets the protocol key
        /// </summary>
        public Guid? ProtocolKey { get; set; }

        /// <summary>
        /// Gets or sets the protocol
        /// </summary>
        public Protocol Protocol
        {
            get => m_protocol;
            set { m_protocol = value; ProtocolKey = value?.Key ?? ProtocolKey; }
        }

        /// <summary>
        /// Gets or sets the version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the sequence
        /// </summary>
        public int Sequence { get; set; }

        /// <summary>
        /// Gets or sets the state data
        /// </summary>
        public byte[] StateData { get; set; }

        /// <summary>
        /// Gets or sets the not before
        /// </summary>
        public DateTimeOffset? NotBefore { get; set; }

        /// <summary>
        /// Gets or sets the not before as ISO 8601 text
        /// </summary>
        public string NotBeforeXml
        {
            get => ToXml(NotBefore);
            set => NotBefore = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the not after
        /// </summary>
        public DateTimeOffset? NotAfter { get; set; }

        /// <summary>
        /// Gets or sets the not after as ISO 8601 text
        /// </summary>
        public string NotAfterXml
        {
            get => ToXml(NotAfter);
            set => NotAfter = FromXml(value);
        }
    }
}
