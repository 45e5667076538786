// Replacement for Infragistics.Win.Misc.UltraButton over a plain WinForms Button: the appearance
// gives the text colour, background image and text alignment; hot-track and pressed looks are
// shown while the mouse is over or down on it.
using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Drawing style of a button.
    /// </summary>
    public enum UIElementButtonStyle { Button3D, ButtonSoftExtended }
}

namespace Infragistics.Win.Misc
{
    using Infragistics.Win;

    /// <summary>
    /// A button whose look comes from Appearance objects.
    /// </summary>
    public class UltraButton : UltraButtonBase
    {
        private Appearance appearance = new Appearance();
        private Appearance hotTrackAppearance;
        private Appearance pressedAppearance;

        public override Appearance Appearance
        {
            get { return appearance; }
            set { appearance = value; Apply(value); }
        }

        public override Appearance HotTrackAppearance
        {
            get { return hotTrackAppearance; }
            set { hotTrackAppearance = value; }
        }

        public Appearance PressedAppearance
        {
            get { return pressedAppearance; }
            set { pressedAppearance = value; }
        }

        private void Apply(Appearance look)
        {
            if (look == null)
                return;
            if (!look.ForeColor.IsEmpty)
                ForeColor = look.ForeColor;
            if (look.ImageBackground != null)
            {
                BackgroundImage = look.ImageBackground;
                BackgroundImageLayout = ImageLayout.Stretch;
            }
            TextAlign = look.TextAlign;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (HotTracking)
                Apply(hotTrackAppearance);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Apply(appearance);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Apply(pressedAppearance);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Apply(appearance);
        }
    }
}
