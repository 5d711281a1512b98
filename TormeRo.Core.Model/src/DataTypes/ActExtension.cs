using TormeRo.Core.Model.Acts;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Act extension
    /// </summary>
    public class ActExtension : Extension<Act>
    {
    }
}
