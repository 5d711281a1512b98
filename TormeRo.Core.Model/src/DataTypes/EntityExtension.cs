using TormeRo.Core.Model.Entities;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Entity extension
    /// </summary>
    public class EntityExtension : Extension<Entity>
    {
    }
}
