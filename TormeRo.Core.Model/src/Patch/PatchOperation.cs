namespace TormeRo.Core.Model.Patch
{
    /// <summary>
    /// One change of a patch
    /// </summary>
    public class PatchOperation
    {
        /// <summary>
        /// Gets or sets what the operation does
        /// </summary>
        public PatchOperationType OperationType { get; set; }

        /// <summary>
        /// Gets or sets the path of the property it changes
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the value it sets or tests
        /// </summary>
        public object Value { get; set; }
    }
}
