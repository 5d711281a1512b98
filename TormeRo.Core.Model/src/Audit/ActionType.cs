namespace TormeRo.Core.Model.Audit
{
    /// <summary>
    /// The action an audited event takes
    /// </summary>
    public enum ActionType
    {
        /// <summary>Data was created</summary>
        Create,
        /// <summary>Data was read</summary>
        Read,
        /// <summary>Data was updated</summary>
        Update,
        /// <summary>Data was deleted</summary>
        Delete,
        /// <summary>A function was executed</summary>
        Execute
    }
}
