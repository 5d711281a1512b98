namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// A clinical protocol that acts can follow
    /// </summary>
    public class Protocol : BaseEntityData
    {
        /// <summary>
        /// Gets or sets the name of the protocol
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the OID of the protocol
        /// </summary>
        public string Oid { get; set; }
    }
}
