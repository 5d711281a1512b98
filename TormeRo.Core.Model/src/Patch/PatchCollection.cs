using System.Collections.Generic;

namespace TormeRo.Core.Model.Patch
{
    /// <summary>
    /// A list of patches
    /// </summary>
    public class PatchCollection : IdentifiedData
    {
        /// <summary>
        /// Gets or sets the patches
        /// </summary>
        public List<Patch> Patches { get; set; }
    }
}
