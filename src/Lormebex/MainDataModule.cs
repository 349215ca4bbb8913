/*
 * Top-level report data; FillRender opens the report with the NazwaBadania text in bold on its own
 * line.
 */
using Lormebex.Printing;

namespace Lormebex
{
	public abstract class MainDataModule : AbstractDataModule
	{
		public abstract string NazwaBadania();

		public override Render FillRender(Render render)
		{
			render.Font(Render.DefaultBoldFont);
			render.Write(NazwaBadania());
			render.Font(Render.DefaultFont);
			render.NewLine();
			return render;
		}
	}
}
