using TormeRo.Core.Model.Entities;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Concept tag
    /// </summary>
    public class ConceptTag : Tag<Entity>
    {
    }
}
