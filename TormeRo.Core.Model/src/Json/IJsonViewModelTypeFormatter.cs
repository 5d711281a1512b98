using System;
using Newtonsoft.Json;
using TormeRo.Core.ViewModel;

namespace TormeRo.Core.ViewModel.Json
{
    /// <summary>
    /// Formats one model type as view-model JSON
    /// </summary>
    public interface IJsonViewModelTypeFormatter : IViewModelTypeFormatter
    {
        /// <summary>
        /// Writes the properties of the object, after its "$type"
        /// </summary>
        void Serialize(JsonWriter w, object o, JsonSerializationContext context);

        /// <summary>
        /// Reads an object of the type, from its start or from the middle of it
        /// </summary>
        object Deserialize(JsonReader r, Type asType, JsonSerializationContext context);
    }
}
