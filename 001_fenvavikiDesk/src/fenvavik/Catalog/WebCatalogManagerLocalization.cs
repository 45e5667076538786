namespace fenvavik.Catalog
{
	/// <summary>
	/// Texts of the template download dialog.
	/// </summary>
	public class WebCatalogManagerLocalization
	{
		/// <summary>"Downloading" label.</summary>
		public string LocaleDescargando = "";
		/// <summary>Progress text.</summary>
		public string LocaleDownloadProgressText = "";
		/// <summary>Dialog caption.</summary>
		public string LocaleFormCaptionText = "";
		/// <summary>Cancel button.</summary>
		public string LocaleBtnCancel = "";
	}
}
