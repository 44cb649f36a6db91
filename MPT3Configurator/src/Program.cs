using System;
using System.Windows.Forms;

namespace MPT3Configurator
{
	/// <summary>
	/// Class with program entry point.
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// Program entry point.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			// Must run before any window is created, or visual styles and text rendering settings
			// do not take effect.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

            // The launcher runs the application; Main only sets process-wide UI defaults first.
            MPT3AppLuncher launcher = new MPT3AppLuncher();
            launcher.Run();
		}
	}
}
