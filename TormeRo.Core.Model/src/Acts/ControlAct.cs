using System;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Control act
    /// </summary>
    public class ControlAct : Act
    {

    }
}
