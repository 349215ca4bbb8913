/*
 * Enables visual styles, then runs the main form around a new PiersiModule.
 */
using System;
using System.Windows.Forms;
using Lormebex.Piersi;

namespace Lormebex
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm(new PiersiModule()));
		}
	}
}
