namespace SoltaRia.GALRILOR.Resources
{
    /// <summary>
    /// The texts the question service shows: a message or title is shown as it is given.
    /// </summary>
    public static class QuestionTexts
    {
        public static string ShowQuestion(string text)
        {
            return text;
        }

        public static string CopyTo => "Copy to";

        public static string MoveTo => "Move to";

        public static string SelectFolder => "Select a folder";
    }
}

namespace SoltaRia.GALRILOR.Resources.Properties
{
    /// <summary>
    /// Assemblies bundled with the program for the runtimes that ask for them by these names. The
    /// bundled files are not part of these sources; the runtime this program builds for never asks
    /// for them.
    /// </summary>
    public static class Resources
    {
        public static byte[] _System_Resources_Extensions_1 => null;

        public static byte[] _System_Runtime_2 => null;

        public static byte[] _System_Runtime_CompilerServices_Unsafe => null;
    }
}
