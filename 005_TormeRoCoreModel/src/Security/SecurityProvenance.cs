namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// placeholder
    /// </summary>
    public class SecurityProvenance : IdentifiedData
    {
    }
}
