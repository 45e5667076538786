// Replacement for the bases of Infragistics.Win.Misc.UltraButton (UltraControlBase, ControlBase,
// UltraButtonBase) over a plain WinForms Button: the settings the designer code sets through them.
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>Base of the Infragistics controls (here, of the button).</summary>
    public class UltraControlBase : Button
    {
        /// <summary>Whether the system theme draws the control.</summary>
        public bool SupportThemes = true;
    }
}

namespace Infragistics.Win.Misc
{
    using Infragistics.Win;

    /// <summary>A control whose look comes from Appearance objects.</summary>
    public abstract class ControlBase : UltraControlBase
    {
        /// <summary>Whether HotTrackAppearance is shown under the mouse.</summary>
        public bool HotTracking;

        /// <summary>The normal look.</summary>
        public abstract Appearance Appearance { get; set; }

        /// <summary>The look under the mouse.</summary>
        public abstract Appearance HotTrackAppearance { get; set; }
    }

    /// <summary>Base of the buttons.</summary>
    public abstract class UltraButtonBase : ControlBase
    {
        /// <summary>Drawing style of the button.</summary>
        public UIElementButtonStyle ButtonStyle;
        /// <summary>Whether the focus rectangle is drawn.</summary>
        public bool ShowFocusRect = true;
        /// <summary>Whether the outline is drawn.</summary>
        public bool ShowOutline = true;
    }
}
