// Replacement for Infragistics.Win.Appearance (the look of an Infragistics control) and its enums,
// with only what the project's files use.
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// Alpha blending of an image.
    /// </summary>
    public enum Alpha { Default, Opaque, Transparent }

    /// <summary>
    /// Horizontal alignment of a text.
    /// </summary>
    public enum HAlign { Default, Left, Center, Right }

    /// <summary>
    /// Vertical alignment of a text.
    /// </summary>
    public enum VAlign { Default, Top, Middle, Bottom }

    /// <summary>
    /// The look of a control: colours, background image and text alignment.
    /// </summary>
    public class Appearance
    {
        public Color ForeColor = Color.Empty;
        public Image ImageBackground;
        public Alpha ImageBackgroundAlpha = Alpha.Default;
        public HAlign TextHAlign = HAlign.Default;
        public VAlign TextVAlign = VAlign.Default;
        public int AlphaLevel;
        public Color BackColor = Color.Empty, BackColor2 = Color.Empty;
        public GradientStyle BackGradientStyle;
        public ImageBackgroundStyle ImageBackgroundStyle;
        public Alpha ThemedElementAlpha;
        public FontData FontData = new FontData();

        public ContentAlignment TextAlign
        {
            get
            {
                int row = TextVAlign == VAlign.Top ? 0 : TextVAlign == VAlign.Bottom ? 2 : 1;
                int column = TextHAlign == HAlign.Left ? 0 : TextHAlign == HAlign.Right ? 2 : 1;
                return (ContentAlignment)(1 << (row * 4 + column));
            }
        }
    }
}
