/*
 * Holds default interface texts for the saved-orders screen as public fields, grouped into form
 * labels, column headers and message-box texts. None is readonly, so each can be overwritten after
 * construction to change what the screen shows.
 */
namespace fenvavik.iDesk
{
	public class iDeskSavedAlbumsLocalization
	{
		/// <summary>
		/// The constructor does nothing; every default comes from a field initializer.
		/// </summary>
		public iDeskSavedAlbumsLocalization()
		{
		}

		#region Strings
		//Forms
		public string localeLblTitle = "Administrar pedidos";
		public string localeLblAction = "Escoja una opcion";
		/// <summary>
		/// The defaults mix languages: this button and the column headers are English, while most
		/// other texts are Spanish.
		/// </summary>
		public string localeButtonContinue = "Continue";
		public string localeButtonCopy = "Duplicar";
		public string localeButtonDelete = "Borrar";
		public string localeButtonClose = "Cerrar";
		public string localeButtonEdit = "Modificar";
	
		//ColumnHeaders
		public string localeCellOrder = "Order";
		public string localeCellDate = "Date";
		public string localeCellPath = "Path";
		public string localeProjectName = "Project Name";
		public string localeLblPreview = "Preview";

		//MessageBoxes
		public string localeMSGCaption_Delete = "Borrar";
		public string localeMSGCaption_Copy = "Duplicar";
		public string localeMSGCaption_Select ="Seleccionar";
		public string localeMSGCantChangeName = "No se ha podido cambiar el nombre del proyecto";
		public string localeMSGDeleteOrders = "¿Seguro que quiere borrar los trabajos seleccionados?";
		public string localeMSGSelectToDelete ="Por favor seleccione el/los trabajos que quiera borrar";
		public string localeMSGSelectToEdit = "Por favor seleccione el trabajo que quiere modificar";
		public string localeMSGAskDuplicate = "¿Seguro que quiere duplicar los trabajos seleccionados(Este proceso puede durar unos minutos)?";
		public string localeMSGSelectToCopy ="Por favor seleccione el/los trabajos que quiera duplicar";
		public string localeMSGCopying = "Duplicando pedidos";
		/// <summary>
		/// This prefix ends in a space, as do localeMSGDeleteOrder and localeMSGCopyOf, so text can
		/// follow it directly.
		/// </summary>
		public string localeMSGCopyOrder = "Duplicando pedido: ";
		public string localeMSGDeleting = "Borrando pedidos";
		public string localeMSGDeleteOrder = "Borrando pedido: ";
		public string localeMSGCopyOf = "Copia de ";
		public string localeMSGSave ="Guardar";
		public string localeMSGOK = "Ok";
		public string localeMSGCancel = "Cancelar";
		#endregion
	}
}
