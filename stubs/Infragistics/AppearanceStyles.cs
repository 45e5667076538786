// Replacement for the Infragistics.Win setting types that the saved-projects window's designer
// code sets on its grid and appearances (DefaultableBoolean, GradientStyle, ImageBackgroundStyle,
// FontData), with only what the project's files use.
namespace Infragistics.Win
{
    /// <summary>
    /// True, False or left to the default.
    /// </summary>
    public enum DefaultableBoolean { Default, True, False }

    /// <summary>
    /// Direction of a background gradient.
    /// </summary>
    public enum GradientStyle { Vertical }

    /// <summary>
    /// How a background image fills its area.
    /// </summary>
    public enum ImageBackgroundStyle { Stretched }

    /// <summary>
    /// The font of an appearance.
    /// </summary>
    public class FontData
    {
        public string BoldAsString;
        public string Name;
        public float SizeInPoints;
    }
}
