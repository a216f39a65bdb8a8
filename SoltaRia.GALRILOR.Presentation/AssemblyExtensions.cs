using System.Reflection;

namespace SoltaRia.GALRILOR.Presentation
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// The assembly's title, or its name when it has none.
        /// </summary>
        public static string AssemblyTitle(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? assembly.GetName().Name;
        }
    }
}
