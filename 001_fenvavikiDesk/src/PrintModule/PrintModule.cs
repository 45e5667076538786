using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Xml.Serialization;
using fenvavik.OrderModel;
using fenvavik.utils.MultiLanguage;

namespace PrintModule
{
	/// <summary>
	/// Print layout read from iDeskPrint.imv: the font of the printed order.
	/// </summary>
	public class PrintLayout
	{
		public string FontName = "Arial";
		public float FontSize = 10;
	}

	/// <summary>
	/// Prints an order's summary (number, date, customer, one line per job and the total) on the
	/// printer, over as many pages as it needs.
	/// </summary>
	public class PrintModule
	{
		/// <summary>
		/// The controller each new module sends its pages to (the standard one: the printer).
		/// </summary>
		public static PrintController DefaultPrintController = new StandardPrintController();

		private DiccionarioPlus MyTranslator;
		private PrintController m_oPrintController = DefaultPrintController;
		private string[] m_aLines;
		private int m_iLine;
		private Font m_oFont;

		/// <summary>
		/// Module that takes its headings from the translator.
		/// </summary>
		public PrintModule(DiccionarioPlus translator)
		{
			MyTranslator = translator;
		}

		/// <summary>
		/// Sends the pages to the printer (the standard controller by default).
		/// </summary>
		public PrintController PrintController
		{
			get { return m_oPrintController; }
			set { m_oPrintController = value; }
		}

		/// <summary>
		/// Prints the order with the layout of the given file.
		/// </summary>
		public void print(string layoutFile, Order order)
		{
			PrintLayout oLayout;
			using (FileStream oStream = File.OpenRead(layoutFile))
				oLayout = (PrintLayout)new XmlSerializer(typeof(PrintLayout)).Deserialize(oStream);

			m_aLines = getLines(order);
			m_iLine = 0;
			using (m_oFont = new Font(oLayout.FontName, oLayout.FontSize))
			using (PrintDocument oDocument = new PrintDocument())
			{
				oDocument.DocumentName = order.DealerOrderNumber;
				oDocument.PrintController = m_oPrintController;
				oDocument.PrintPage += new PrintPageEventHandler(oDocument_PrintPage);
				if (oDocument.PrinterSettings.IsValid)
					oDocument.Print();
				else
					printPages(oDocument);
			}
		}

		/// <summary>
		/// With no printer installed, PrintDocument cannot size a page under Mono: the pages are then
		/// handed to the controller here, on the default page, so a controller that needs no printer
		/// gets them (the standard one throws InvalidPrinterException, as Print does).
		/// </summary>
		private void printPages(PrintDocument oDocument)
		{
			PageSettings oPage = oDocument.DefaultPageSettings;
			Rectangle rBounds = oPage.Bounds;
			PrintEventArgs oArgs = new PrintEventArgs();
			m_oPrintController.OnStartPrint(oDocument, oArgs);
			bool bMorePages = true;
			while (bMorePages)
			{
				Graphics oGraphics = m_oPrintController.OnStartPage(oDocument, new PrintPageEventArgs(null, rBounds, rBounds, oPage));
				PrintPageEventArgs ePage = new PrintPageEventArgs(oGraphics, rBounds, rBounds, oPage);
				oDocument_PrintPage(oDocument, ePage);
				m_oPrintController.OnEndPage(oDocument, ePage);
				bMorePages = ePage.HasMorePages;
			}
			m_oPrintController.OnEndPrint(oDocument, oArgs);
		}

		/// <summary>
		/// The text lines of the order.
		/// </summary>
		private string[] getLines(Order order)
		{
			ArrayList alLines = new ArrayList();
			alLines.Add(String.Format("{0} {1}", MyTranslator.Literal("SummaryGenYourOrderNumber"), order.DealerOrderNumber));
			alLines.Add(order.OrderDate.ToString());
			if (order.Customer != null)
				alLines.Add(String.Format("{0}: {1} {2}", MyTranslator.Literal("SummaryGenCustomerData"), order.Customer.CustomerName, order.Customer.CustomerSurname));
			alLines.Add("");
			alLines.Add(String.Format("{0}\t{1}\t{2}\t{3}", MyTranslator.Literal("SummaryGenProducts"), MyTranslator.Literal("SummaryGenQuantity"),
				MyTranslator.Literal("SummaryGenUnitPrize"), MyTranslator.Literal("SummaryGenSubTotal")));
			for (int i = 0; order.JobList != null && i < order.JobList.Length; i++)
			{
				Job oJob = order.JobList[i];
				alLines.Add(String.Format("{0}\t{1}\t{2:0.00}\t{3:0.00}", oJob.ProductName, oJob.PrintsRequested, oJob.UnitPrice, oJob.JobPrice));
			}
			alLines.Add("");
			alLines.Add(String.Format("{0}: {1:0.00}", MyTranslator.Literal("SummaryGenTotal"), order.OrderPriceAmount));
			return (string[])alLines.ToArray(typeof(string));
		}

		private void oDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			float fHeight = m_oFont.GetHeight(e.Graphics);
			float fY = e.MarginBounds.Top;
			using (StringFormat oFormat = new StringFormat())
			{
				oFormat.SetTabStops(0, new float[] { e.MarginBounds.Width / 2, e.MarginBounds.Width / 6, e.MarginBounds.Width / 6 });
				while (m_iLine < m_aLines.Length && fY + fHeight <= e.MarginBounds.Bottom)
				{
					e.Graphics.DrawString(m_aLines[m_iLine], m_oFont, Brushes.Black, e.MarginBounds.Left, fY, oFormat);
					fY += fHeight;
					m_iLine++;
				}
			}
			e.HasMorePages = m_iLine < m_aLines.Length;
		}
	}
}
