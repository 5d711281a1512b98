using System;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Narrative
    /// </summary>
    public class Narrative : Act
    {
        /// <summary>
        /// Gets or sets the version number
        /// </summary>
        public string VersionNumber { get; set; }

        /// <summary>
        /// Gets or sets the language code
        /// </summary>
        public string LanguageCode { get; set; }

        /// <summary>
        /// Gets or sets the mime type
        /// </summary>
        public string MimeType { get; set; }

        /// <summary>
        /// Gets or sets the title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the text
        /// </summary>
        public byte[] Text { get; set; }
    }
}
