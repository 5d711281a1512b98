using System;

namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// Security role
    /// </summary>
    public class SecurityRole : SecurityEntity
    {
        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }
    }
}
