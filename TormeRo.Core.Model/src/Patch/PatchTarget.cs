using System;

namespace TormeRo.Core.Model.Patch
{
    /// <summary>
    /// The object a patch applies to
    /// </summary>
    public class PatchTarget
    {
        /// <summary>
        /// Gets or sets the name of the type of the object
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Gets or sets the key of the object
        /// </summary>
        public Guid? Key { get; set; }

        /// <summary>
        /// Gets or sets the key of the version the patch was made against
        /// </summary>
        public Guid? VersionKey { get; set; }
    }
}
