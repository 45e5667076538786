using System;

namespace Fenvavik.ImageAlbum.Catalogacion.Imagenes
{
	/// <summary>
	/// The catalogue entry of one picture of an order (catalog.xml). Width and Height are fields
	/// because they are passed by ref.
	/// </summary>
	public class InfoPicture
	{
		/// <summary>Number of the picture.</summary>
		public int Id;
		/// <summary>Key (file name).</summary>
		public string Key;
		/// <summary>Date the picture was taken.</summary>
		public DateTime Date;
		/// <summary>Width in pixels.</summary>
		public int Width;
		/// <summary>Height in pixels.</summary>
		public int Height;
		/// <summary>Width * Height.</summary>
		public long MPixels;
		/// <summary>Size of the file in bytes.</summary>
		public long Size;
		/// <summary>The file could not be read.</summary>
		public bool IsCorrupt;
		/// <summary>Downloaded.</summary>
		public bool IsDownloaded;
		/// <summary>It is a photo.</summary>
		public bool IsPhoto;
		/// <summary>It can be used.</summary>
		public bool IsUsable;
		/// <summary>Medium number.</summary>
		public int MediaNum;
		/// <summary>File the customer chose.</summary>
		public string OriginalPath;
		/// <summary>Its extension.</summary>
		public string OriginalExtension;
		/// <summary>Copy in ORIGINAL.</summary>
		public string Original;
		/// <summary>Screen-size copy in SCREEN.</summary>
		public string Screen;
		/// <summary>Thumbnail in STAMP.</summary>
		public string Stamp;
	}

	/// <summary>
	/// The pictures of an order (root of catalog.xml).
	/// </summary>
	public class InfoPictureList
	{
		/// <summary>The pictures.</summary>
		public InfoPicture[] Items;
	}
}
