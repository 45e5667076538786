/*
 * Panel subclass with the standard designer plumbing: InitializeComponent creates an empty
 * components container, and Dispose releases it before the base panel when disposing is true.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace QuadaLor.Controls
{
    public class ImageViewer : Panel
    {
        private System.ComponentModel.Container components = null;

        public ImageViewer(System.ComponentModel.IContainer container)
        {
            // Adds the panel to the given container, which then disposes it with its other
            // components; a null container throws here.
            container.Add(this);
            InitializeComponent();
        }

        public ImageViewer()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
