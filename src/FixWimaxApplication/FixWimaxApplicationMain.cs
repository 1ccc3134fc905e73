using System;

namespace Agilent.SA.FixWimaxApplication
{
	/// Main module for running the app.
	internal class FixWimaxApplicationMain : Agilent.Sa.SystemBase.ApplicationMainBase
	{	
		/// Main entry point for the application.
		/// The command-line arguments.
		[STAThread]
		static void Main(string[] args)
		{
			// start the app.
			DoMain<FixWimaxApplicationMain, FixWimaxMainForm>( args);
		}
	}
}
