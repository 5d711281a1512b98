namespace TormeRo.Core.Model.Attributes
{
    /// <summary>
    /// How sensitive a resource is
    /// </summary>
    public enum ResourceSensitivityClassification
    {
        /// <summary>It holds personal health information</summary>
        PersonalHealthInformation,
        /// <summary>It is administrative</summary>
        Administrative,
        /// <summary>It describes other data</summary>
        Metadata
    }
}
