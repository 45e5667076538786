// Replacement for Infragistics.Win.UltraWinProgressBar.UltraProgressBar over a plain WinForms
// Control: draws the bar and its Text, where the token [Formatted] shows the percentage.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
    /// <summary>
    /// A progress bar from 0 to 100 with a text over it.
    /// </summary>
    public class UltraProgressBar : Control
    {
        private int value;

        /// <summary>
        /// Makes a bar at 0.
        /// </summary>
        public UltraProgressBar()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public int Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int percent = Math.Max(0, Math.Min(100, value));
            e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, 0, Width * percent / 100, Height);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            string text = (Text == null ? "" : Text).Replace("[Formatted]", String.Format("{0} %", percent));
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
