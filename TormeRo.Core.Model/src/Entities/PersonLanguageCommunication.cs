using System;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Person language communication
    /// </summary>
    public class PersonLanguageCommunication : Association<Entity>
    {
        /// <summary>
        /// Gets or sets the external key
        /// </summary>
        public string ExternalKey { get; set; }

        /// <summary>
        /// Gets or sets the is preferred
        /// </summary>
        public bool IsPreferred { get; set; }

        /// <summary>
        /// Gets or sets the language code
        /// </summary>
        public string LanguageCode { get; set; }
    }
}
