namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Entity address component
    /// </summary>
    public class EntityAddressComponent : ComponentValue<EntityAddress>
    {
    }
}
