// Replacement for Infragistics.Win.Appearance (the look of an Infragistics control) and its enums,
// with only what the project's files use.
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>Alpha blending of an image.</summary>
    public enum Alpha { Default, Opaque, Transparent }

    /// <summary>Horizontal alignment of a text.</summary>
    public enum HAlign { Default, Left, Center, Right }

    /// <summary>Vertical alignment of a text.</summary>
    public enum VAlign { Default, Top, Middle, Bottom }

    /// <summary>
    /// The look of a control: colours, background image and text alignment.
    /// </summary>
    public class Appearance
    {
        /// <summary>Colour of the text.</summary>
        public Color ForeColor = Color.Empty;
        /// <summary>Image drawn as background.</summary>
        public Image ImageBackground;
        /// <summary>Blending of the background image.</summary>
        public Alpha ImageBackgroundAlpha = Alpha.Default;
        /// <summary>Horizontal alignment of the text.</summary>
        public HAlign TextHAlign = HAlign.Default;
        /// <summary>Vertical alignment of the text.</summary>
        public VAlign TextVAlign = VAlign.Default;
        /// <summary>Transparency, 0 (none) to 255.</summary>
        public int AlphaLevel;
        /// <summary>Background colour, and the second colour of a gradient.</summary>
        public Color BackColor = Color.Empty, BackColor2 = Color.Empty;
        /// <summary>Direction of the background gradient.</summary>
        public GradientStyle BackGradientStyle;
        /// <summary>How the background image fills the control.</summary>
        public ImageBackgroundStyle ImageBackgroundStyle;
        /// <summary>Blending of themed parts.</summary>
        public Alpha ThemedElementAlpha;
        /// <summary>The font.</summary>
        public FontData FontData = new FontData();

        /// <summary>The alignment of the text as a ContentAlignment.</summary>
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
