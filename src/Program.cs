/*
 * Starts the application on a single-threaded apartment thread and runs FormMain as the main
 * window until it closes.
 */
using System;
using System.Windows.Forms;

namespace FontBuilder
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FormMain());
		}
	}
}
