using TormeRo.Core.Model.Acts;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Act tag
    /// </summary>
    public class ActTag : Tag<Act>
    {
    }
}
