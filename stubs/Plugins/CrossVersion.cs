// Stand-in for the Version plug-in (not served by any registry): the running app's version.
using System.Reflection;

namespace Version.Plugin
{
    public class CrossVersion
    {
        public static CrossVersion Current { get; } = new CrossVersion();

        public string Version => (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString();
    }
}
