namespace fenvavik.Catalog
{
	/// <summary>
	/// Texts of the template download dialog.
	/// </summary>
	public class WebCatalogManagerLocalization
	{
		public string LocaleDescargando = "";
		public string LocaleDownloadProgressText = "";
		public string LocaleFormCaptionText = "";
		public string LocaleBtnCancel = "";
	}
}
