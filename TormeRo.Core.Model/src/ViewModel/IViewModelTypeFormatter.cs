using System;

namespace TormeRo.Core.ViewModel
{
    /// <summary>
    /// Formats one model type for a view model serializer
    /// </summary>
    public interface IViewModelTypeFormatter
    {
        /// <summary>
        /// Gets the type this formatter handles
        /// </summary>
        Type HandlesType { get; }

        /// <summary>
        /// Gets the simple value (text or number) that stands for the object, or null
        /// </summary>
        object GetSimpleValue(object o);

        /// <summary>
        /// Gets the object that a simple value stands for, or null
        /// </summary>
        object FromSimpleValue(object o);
    }
}
