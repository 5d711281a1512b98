using TormeRo.Core.Model.Entities;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Entity tag
    /// </summary>
    public class EntityTag : Tag<Entity>
    {
    }
}
