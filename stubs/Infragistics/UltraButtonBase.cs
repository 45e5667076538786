// Replacement for the bases of Infragistics.Win.Misc.UltraButton (UltraControlBase, ControlBase,
// UltraButtonBase) over a plain WinForms Button: the settings the designer code sets through them.
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Base of the Infragistics controls (here, of the button).
    /// </summary>
    public class UltraControlBase : Button
    {
        public bool SupportThemes = true;
    }
}

namespace Infragistics.Win.Misc
{
    using Infragistics.Win;

    /// <summary>
    /// A control whose look comes from Appearance objects.
    /// </summary>
    public abstract class ControlBase : UltraControlBase
    {
        public bool HotTracking;

        public abstract Appearance Appearance { get; set; }

        public abstract Appearance HotTrackAppearance { get; set; }
    }

    /// <summary>
    /// Base of the buttons.
    /// </summary>
    public abstract class UltraButtonBase : ControlBase
    {
        public UIElementButtonStyle ButtonStyle;
        public bool ShowFocusRect = true;
        public bool ShowOutline = true;
    }
}
