using System;
using System.Threading;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using TorsaTo.Stash.UserInterface;
using log4net.Appender;
using log4net.Layout;


namespace TorsaTo.Stash.Client
{
	internal class Startup
	{
		[STAThread]
		private static void Main(string[] args)
		{


			// Visual styles must be enabled before any window is created, or forms drawn earlier
			// keep the classic look.
			Application.EnableVisualStyles();

			Application.DoEvents();

			// Unhandled exceptions on the UI thread give the user a prompt message
			// and are still logged for later error reporting.
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

			// LocalDataPath is joined to the file name with no separator, so it must already end
			// with one.
			string logfile = UserInterface.Stash.LocalDataPath + "error.log";
			
			// Error log will be a File Appender with XmlLayout format
			try
			{
				// If the log file cannot be set up, the exception is swallowed and Stash starts
				// without file logging.
				XmlLayoutBase xmlLayout = new XmlLayoutSchemaLog4j();
				FileAppender fileAppender = new FileAppender(xmlLayout, logfile);
				BasicConfigurator.Configure(fileAppender);
			}
			catch
			{
			}

			string file = string.Empty;
			// Only a single argument is taken as a plan file; none or several start Stash with an
			// empty file name.
			if (args.Length == 1)
			{
				file = args[0];
			}
			
			// Now run up the application.
			try
			{
				// Run the main application.
				UserInterface.Stash.Run(file);
			}
			catch (Exception ex)
			{
				string message = "Sorry, but an error has occured and Stash will be closed down.  You can run Stash again at any time.  If this error persists please contact Stash support.\n" + 
					"Error details: " + ex.Message;
				MessageBox.Show(message, "Oops! Something has gone wrong!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				ILog log = LogManager.GetLogger(typeof(Startup)); 
				log.Fatal(ex);
				Application.Exit();
			}
			Application.Exit();
		}

		/// <summary>
		/// Handles exceptions raised on the UI thread. Exit is called after logging, so the program
		/// does not carry on after the error.
		/// </summary>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			// Show a message to the user and log the exception
			string message = "Sorry, but an error has occured and Stash will be closed down.  You can run Stash again at any time.  If this error persists please contact Stash support.\n" + 
				"Error details: " + e.Exception.Message;
			MessageBox.Show(message, "Oops! Something has gone wrong!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			ILog log = LogManager.GetLogger(typeof(Startup)); 
			log.Fatal(e.Exception);
			Application.Exit();
		}
	}
}
