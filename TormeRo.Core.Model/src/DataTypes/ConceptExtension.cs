namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Concept extension
    /// </summary>
    public class ConceptExtension : Extension<Concept>
    {
    }
}
