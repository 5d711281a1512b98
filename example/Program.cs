using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.EntityLoader;
using TormeRo.Core.ViewModel.Json;
using TormeRo.DisconnectedClient.i18n;
using TormeRo.Stubs;

namespace TormeRo.Example
{
    /// <summary>
    /// The start a caller would write: reads from standard input and writes back through the libraries
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs one mode: string KEY [CULTURE], xml TYPE, json. Bad input prints what is wrong and returns 1.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                return Run(args);
            }
            catch (Exception e) when (e is JsonException || e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidOperationException)
            {
                Console.Error.WriteLine(e.InnerException == null ? e.Message : $"{e.Message} {e.InnerException.Message}");
                return 1;
            }
        }

        /// <summary>
        /// Runs one mode
        /// </summary>
        private static int Run(string[] args)
        {
            switch (args.Length > 0 ? args[0] : null)
            {
                case "string" when args.Length > 1:
                    if (args.Length > 2)
                        Strings.Culture = CultureInfo.GetCultureInfo(args[2]);
                    var property = typeof(Strings).GetProperty(args[1]);
                    if (property == null)
                    {
                        Console.Error.WriteLine($"No string {args[1]}");
                        return 1;
                    }
                    Console.WriteLine(property.GetValue(null));
                    return 0;
                case "xml" when args.Length > 1:
                    var type = FindModelType(args[1]);
                    if (type == null)
                    {
                        Console.Error.WriteLine($"No type {args[1]}");
                        return 1;
                    }
                    var serializer = new XmlSerializer(type);
                    var document = serializer.Deserialize(Console.In);
                    serializer.Serialize(Console.Out, document);
                    Console.WriteLine();
                    return 0;
                case "json":
                    Console.WriteLine(RewriteJson(Console.In.ReadToEnd()));
                    return 0;
                default:
                    Console.Error.WriteLine("usage: string KEY [CULTURE] | xml TYPE | json");
                    return 2;
            }
        }

        /// <summary>
        /// Reads view-model JSON and writes it back through the serializer. A bundle's resources are held by the
        /// stand-in persistence and the bundle is written with force load, so references by key come back loaded.
        /// </summary>
        private static string RewriteJson(string json)
        {
            var serializer = new JsonViewModelSerializer();
            serializer.LoadSerializerAssembly(Assembly.Load("TormeRo.Core.Model.Json.Formatter"));
            var data = serializer.DeSerialize<IdentifiedData>(json);
            if (data is Bundle bundle)
            {
                var provider = new InMemoryEntitySourceProvider();
                foreach (var item in bundle.Item ?? new System.Collections.Generic.List<IdentifiedData>())
                    provider.Add(item);
                EntitySource.Current.Provider = provider;
                serializer.ForceLoad = true;
            }
            return serializer.Serialize(data);
        }

        /// <summary>
        /// Finds a type by its full name in the model assembly that its namespace names
        /// </summary>
        private static Type FindModelType(string fullName)
        {
            for (var assembly = fullName; assembly.Contains('.'); assembly = assembly.Substring(0, assembly.LastIndexOf('.')))
            {
                try
                {
                    var type = Type.GetType($"{fullName}, {assembly}");
                    if (type != null)
                        return type;
                }
                catch (FileNotFoundException) { }
            }
            return null;
        }
    }
}
