/*
 * Builds resource URIs for assemblies and reads embedded resource files as text.
 */
using System.IO;
using System.Reflection;

namespace Lorsavo.SafetyCrcTool.Common.Utils
{
    public static class Resource
    {
        public static string PackSyntax(string assemblyName, string resourcePath) => "pack://application:,,,/" + assemblyName + ";component" + resourcePath;

        public static string BuildFullQualifiedName(string assemblyName, string name) => $"/{assemblyName};component{name}";

        public static string ReadResourceFile(Assembly assembly, string filename)
        {
            // A missing resource gives a null stream, which makes the StreamReader constructor
            // throw.
            using (var resource = assembly.GetManifestResourceStream(filename))
            {
                using (var reader = new StreamReader(resource))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
