namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// How a patient joins a care pathway
    /// </summary>
    public enum CarePathwayEnrollmentMode
    {
        /// <summary>The patient is enrolled when eligible</summary>
        Automatic,
        /// <summary>The patient is enrolled by hand</summary>
        Manual
    }
}
