/*
 * Reports the program's name and version from its own assembly, and reads and saves the interface
 * language setting through Properties.Settings, each behind an interface.
 */
using System.Reflection;

namespace Kindlian.Helpers
{
    public interface IApplicationInfo
    {
        string ProductName { get; }

        string Version { get; }
    }

    /// <summary>
    /// The program's name and version, from its assembly.
    /// </summary>
    public class ApplicationInfo : IApplicationInfo
    {
        private static readonly Assembly Assembly = typeof(ApplicationInfo).Assembly;

        /// <summary>
        /// Falls back to the assembly's simple name when no product attribute is set.
        /// </summary>
        public string ProductName => Assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? Assembly.GetName().Name;

        /// <summary>
        /// Null when the assembly name carries no version.
        /// </summary>
        public string Version => Assembly.GetName().Version?.ToString();
    }

    public interface IUserSettings
    {
        int SelectedLanguage { get; set; }

        void Save();
    }

    /// <summary>
    /// The user's settings over Properties.Settings.
    /// </summary>
    public class UserSettings : IUserSettings
    {
        public int SelectedLanguage
        {
            get => Properties.Settings.Default.SelectedLanguage;
            set => Properties.Settings.Default.SelectedLanguage = value;
        }

        /// <summary>
        /// Without this call, a changed SelectedLanguage lasts only for the current run.
        /// </summary>
        public void Save() => Properties.Settings.Default.Save();
    }
}
