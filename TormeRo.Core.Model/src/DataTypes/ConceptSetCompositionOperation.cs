namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// How a concept set takes in another set
    /// </summary>
    public enum ConceptSetCompositionOperation
    {
        /// <summary>The other set's concepts are included</summary>
        Include,
        /// <summary>The other set's concepts are excluded</summary>
        Exclude
    }
}
