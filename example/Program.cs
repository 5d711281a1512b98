using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using TormeRo.DisconnectedClient.i18n;

namespace TormeRo.Example
{
    /// <summary>
    /// The start a caller would write: reads from standard input and writes back through the libraries
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs one mode: string KEY [CULTURE], xml TYPE
        /// </summary>
        public static int Main(string[] args)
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
                default:
                    Console.Error.WriteLine("usage: string KEY [CULTURE] | xml TYPE");
                    return 2;
            }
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
