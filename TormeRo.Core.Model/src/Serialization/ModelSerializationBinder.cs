using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace TormeRo.Core.Model.Serialization
{
    /// <summary>
    /// Binds a type name to the model type of that name, whatever version the assembly name carries
    /// </summary>
    public class ModelSerializationBinder : SerializationBinder
    {
        private static readonly ConcurrentDictionary<string, Type> s_types = new ConcurrentDictionary<string, Type>();

        /// <summary>
        /// Gets the type of the given name in the given assembly, or null for no name
        /// </summary>
        /// <exception cref="JsonSerializationException">No type of that name is in the assembly</exception>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == null)
                return null;
            var assembly = new AssemblyName(assemblyName).Name;
            return s_types.GetOrAdd($"{assembly}|{typeName}", _ =>
                Assembly.Load(new AssemblyName(assembly)).GetExportedTypes()
                    .Where(t => t.FullName == typeName || t.Name == typeName)
                    .OrderBy(t => t.FullName == typeName ? 0 : 1)
                    .FirstOrDefault())
                ?? throw new JsonSerializationException($"No model type \"{typeName}\" in {assembly}");
        }
    }
}
