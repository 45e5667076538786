/*
 * Declares a thread-exception handler with an empty body, so any event it receives has no effect.
 */
using System.Windows.Forms;
using System.Threading;
namespace fenvavik.iDesk
{
	#region MainClass
	public class MainClass
	{
		public static void Application_ThreadException(object source, System.Threading.ThreadExceptionEventArgs e)
		{
		}
	}
	#endregion
}
