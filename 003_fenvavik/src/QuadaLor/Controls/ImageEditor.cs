/*
 * Empty user control that only sets its name and a starting size of 349 by 395 pixels; Dispose
 * frees the components container only when one has been assigned.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Leadtools.ImageProcessing.Color;
using Leadtools.ImageProcessing;
using Leadtools;
using fenvavik.utils.Image.ImageEdit;


namespace QuadaLor.Controls
{
	public class ImageEditor : UserControl
	{
		private System.ComponentModel.Container components = null;

		public ImageEditor()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			// 
			// ImageEditor
			// 
			this.Name = "ImageEditor";
			this.Size = new System.Drawing.Size(349, 395);
		}
	}
}
