// Plain stand-in for MineRia, the rendering engine: it starts and stops nothing.
using System.Reflection;

namespace MineRia
{
    public static class Core
    {
        public static void Startup(bool useHardware)
        {
        }

        public static void Shutdown()
        {
        }
    }

    public static class Utilities
    {
        public static bool IsWpfApplication { get; set; }

        public static string ProductVersion => (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString();
    }
}
