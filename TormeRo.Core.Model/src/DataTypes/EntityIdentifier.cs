using TormeRo.Core.Model.Entities;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Entity identifier
    /// </summary>
    public class EntityIdentifier : IdentifierBase<Entity>
    {
    }
}
