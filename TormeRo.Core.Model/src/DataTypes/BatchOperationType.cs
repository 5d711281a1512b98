namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// The operation that a batch (bundle) asks for an object
    /// </summary>
    public enum BatchOperationType
    {
        /// <summary>Let the receiver decide</summary>
        Auto,
        /// <summary>Insert the object</summary>
        Insert,
        /// <summary>Insert or update the object</summary>
        InsertOrUpdate,
        /// <summary>Update the object</summary>
        Update,
        /// <summary>Obsolete the object</summary>
        Obsolete
    }
}
