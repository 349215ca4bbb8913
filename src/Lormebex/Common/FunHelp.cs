/*
 * Writes a report's closing lines in a fixed order, one line per non-blank value.
 */
using Lormebex.Printing;

namespace Lormebex.Common
{
	public static class FunHelp
	{
		// ostatnia czesc raportu: wiersz dla kazdej niepustej wartosci
		public static Render lastPagePrint(Render render, string inneMaterialy, string lekarzKons, string wnioski, string inne, string lekarzKier)
		{
			Line(render, "Badania dodatkowe", inneMaterialy);
			Line(render, "Lekarz konsultujący", lekarzKons);
			Line(render, "Wnioski", wnioski);
			Line(render, "Wizyta kontrolna i inne uwagi", inne);
			Line(render, "Lekarz kierujący", lekarzKier);
			return render;
		}

		/// <summary>
		/// Null or whitespace values write nothing, so unused fields leave no line; the label is
		/// bold, and the font goes back to regular before the value.
		/// </summary>
		private static void Line(Render render, string label, string value)
		{
			if (string.IsNullOrWhiteSpace(value))
				return;
			render.Font(Render.DefaultBoldFont);
			render.Write(label + ": ");
			render.Font(Render.DefaultFont);
			render.Write(value);
			render.NewLine();
		}
	}
}
