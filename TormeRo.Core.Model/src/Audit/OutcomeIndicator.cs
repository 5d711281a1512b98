namespace TormeRo.Core.Model.Audit
{
    /// <summary>
    /// The outcome of an audited event
    /// </summary>
    public enum OutcomeIndicator
    {
        /// <summary>The event succeeded</summary>
        Success,
        /// <summary>The event failed in a minor way</summary>
        MinorFail,
        /// <summary>The event failed seriously</summary>
        SeriousFail,
        /// <summary>The event failed completely</summary>
        EpicFail
    }
}
