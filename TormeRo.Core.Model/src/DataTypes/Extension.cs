using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// A value of an extension type that an object carries
    /// </summary>
    /// <typeparam name="TSource">The type of the object it belongs to</typeparam>
    public abstract class Extension<TSource> : Association<TSource> where TSource : IdentifiedData
    {
        private ExtensionType m_extensionType;

        /// <summary>
        /// Gets or sets the extension value data
        /// </summary>
        public byte[] ExtensionValueData { get; set; }

        /// <summary>
        /// Gets or sets the external key
        /// </summary>
        public string ExternalKey { get; set; }

        /// <summary>
        /// Gets or sets the extension value string
        /// </summary>
        public string ExtensionValueString { get; set; }

        /// <summary>
        /// Gets or sets the extension type
        /// </summary>
        public ExtensionType ExtensionType
        {
            get => m_extensionType;
            set { m_extensionType = value; ExtensionTypeKey = value?.Key ?? ExtensionTypeKey; }
        }

        /// <summary>
        /// Gets or sets the extension type key
        /// </summary>
        public Guid? ExtensionTypeKey { get; set; }
    }
}
