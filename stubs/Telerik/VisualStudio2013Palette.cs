// Plain stand-in for Telerik UI, a commercial control library: loading a palette does nothing.
namespace Telerik.Windows.Controls
{
    public static class VisualStudio2013Palette
    {
        public enum ColorVariation
        {
            Blue
        }

        public static void LoadPreset(ColorVariation variation)
        {
        }
    }
}
