using System.Collections.Generic;

namespace TormeRo.Core.Model.Patch
{
    /// <summary>
    /// A set of changes to one object
    /// </summary>
    public class Patch : BaseEntityData
    {
        /// <summary>
        /// Gets or sets the version of the patch
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the object the patch applies to
        /// </summary>
        public PatchTarget AppliesTo { get; set; }

        /// <summary>
        /// Gets or sets the changes
        /// </summary>
        public List<PatchOperation> Operation { get; set; }
    }
}
