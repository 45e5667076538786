// Replacement for the ActiveUp.Mail library (ActiveUp.Mail.Smtp namespace): the SMTP client the
// program sends its alert mail with, handing the mail on to System.Net.Mail.
using System.Net.Mail;

namespace ActiveUp.Mail.Smtp
{
	/// <summary>
	/// Sends mail through an SMTP server.
	/// </summary>
	public class SmtpClient
	{
		/// <summary>
		/// Sends one plain-text mail through the SMTP server (port 25). A sender given as a bare
		/// name, without an address, is sent as that name over the recipient's address. Send
		/// errors are thrown to the caller.
		/// </summary>
		public static void QuickSend(string from, string to, string subject, string body, string smtpServer)
		{
			MailAddress oTo = new MailAddress(to);
			MailAddress oFrom;
			if (from.IndexOf('@') == -1)
				oFrom = new MailAddress(oTo.Address, from.Trim());
			else
				oFrom = new MailAddress(from);

			using (MailMessage oMessage = new MailMessage(oFrom, oTo))
			{
				oMessage.Subject = subject;
				oMessage.Body = body;
				System.Net.Mail.SmtpClient oClient = new System.Net.Mail.SmtpClient(smtpServer);
				oClient.Send(oMessage);
			}
		}
	}
}
