namespace fenvavik.Catalog
{
	/// <summary>
	/// Appearance of the catalogue download dialog (Config\DownloadCatalog\DownloadCatalogConfig.xml);
	/// the dialog uses none of it.
	/// </summary>
	public class DownloadCatalogAppearance
	{
	}
}
