using System;

namespace Fenvavik.ImageAlbum.Catalogacion.Imagenes
{
	/// <summary>
	/// The catalogue entry of one picture of an order (catalog.xml). Width and Height are fields
	/// because they are passed by ref.
	/// </summary>
	public class InfoPicture
	{
		public int Id;
		public string Key;
		public DateTime Date;
		public int Width;
		public int Height;
		public long MPixels;
		public long Size;
		public bool IsCorrupt;
		public bool IsDownloaded;
		public bool IsPhoto;
		public bool IsUsable;
		public int MediaNum;
		public string OriginalPath;
		public string OriginalExtension;
		public string Original;
		public string Screen;
		public string Stamp;
	}

	/// <summary>
	/// The pictures of an order (root of catalog.xml).
	/// </summary>
	public class InfoPictureList
	{
		public InfoPicture[] Items;
	}
}
