using System.Drawing;
using System.Windows.Forms;

namespace fenvavik.utils.CheckRequeriments.Objects
{
	/// <summary>
	/// Checks that the primary screen is at least a given size.
	/// </summary>
	public class CheckScreenResolution
	{
		private int m_iMinWidth;
		private int m_iMinHeight;

		/// <summary>
		/// A check for a screen of at least minWidth x minHeight pixels.
		/// </summary>
		public CheckScreenResolution(int minWidth, int minHeight)
		{
			m_iMinWidth = minWidth;
			m_iMinHeight = minHeight;
		}

		/// <summary>
		/// True when the primary screen is large enough.
		/// </summary>
		public bool executeCommand()
		{
			Rectangle oBounds = Screen.PrimaryScreen.Bounds;
			return oBounds.Width >= m_iMinWidth && oBounds.Height >= m_iMinHeight;
		}
	}
}
