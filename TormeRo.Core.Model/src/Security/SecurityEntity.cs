using System;

namespace TormeRo.Core.Model.Security
{
    /// <summary>
    /// Security entity
    /// </summary>
    public class SecurityEntity : NonVersionedEntityData
    {

    }
}
