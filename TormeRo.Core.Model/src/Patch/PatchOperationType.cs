namespace TormeRo.Core.Model.Patch
{
    /// <summary>
    /// What a patch operation does
    /// </summary>
    public enum PatchOperationType
    {
        /// <summary>Adds a value</summary>
        Add,
        /// <summary>Removes a value</summary>
        Remove,
        /// <summary>Replaces a value</summary>
        Replace,
        /// <summary>Tests that a value is as given</summary>
        Test
    }
}
