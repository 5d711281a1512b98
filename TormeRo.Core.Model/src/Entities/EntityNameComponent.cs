namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Entity name component
    /// </summary>
    public class EntityNameComponent : ComponentValue<EntityName>
    {
    }
}
