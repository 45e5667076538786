using System.Drawing;

namespace fenvavik.ProfessionalAlbumModel
{
	/// <summary>
	/// A picture as the print console shows it.
	/// </summary>
	public class ImageDisplayInfo
	{
		public Bitmap Bitmap;
		public int Id;
		public string Name;
		public string OriginalName;
		public int Width;
		public int Height;
	}
}
