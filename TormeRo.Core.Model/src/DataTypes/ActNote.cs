using TormeRo.Core.Model.Acts;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Act note
    /// </summary>
    public class ActNote : Note<Act>
    {
    }
}
