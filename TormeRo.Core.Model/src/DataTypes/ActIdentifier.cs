using TormeRo.Core.Model.Acts;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Act identifier
    /// </summary>
    public class ActIdentifier : IdentifierBase<Act>
    {
    }
}
