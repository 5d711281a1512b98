using TormeRo.Core.Model.Entities;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Entity note
    /// </summary>
    public class EntityNote : Note<Entity>
    {
    }
}
