using System.Drawing;

namespace fenvavik.ProfessionalAlbumModel
{
	/// <summary>
	/// A picture as the print console shows it.
	/// </summary>
	public class ImageDisplayInfo
	{
		/// <summary>Thumbnail.</summary>
		public Bitmap Bitmap;
		/// <summary>Number of the picture (from 1).</summary>
		public int Id;
		/// <summary>File name in the order folder.</summary>
		public string Name;
		/// <summary>File name chosen by the customer.</summary>
		public string OriginalName;
		/// <summary>Width in pixels.</summary>
		public int Width;
		/// <summary>Height in pixels.</summary>
		public int Height;
	}
}
