namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// How reliable an identifier is
    /// </summary>
    public enum IdentifierReliability
    {
        /// <summary>Not said</summary>
        Unspecified,
        /// <summary>Issued by the authority itself</summary>
        Authoritative,
        /// <summary>Given for information</summary>
        Informative
    }
}
