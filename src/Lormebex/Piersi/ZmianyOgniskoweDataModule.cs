/*
 * One lesion: a type number, a description and three bool flags, printed as the type text followed
 * by the description when it is not blank.
 */
using Lormebex.Common;
using Lormebex.Printing;

namespace Lormebex.Piersi
{
	// jedna zmiana ogniskowa
	public class ZmianyOgniskoweDataModule : AbstractDataModule
	{
		public static readonly string ZMIANA_KEY = "zmiana"; // typ zmiany
		public static readonly string OPIS_KEY = "opis";
		public static readonly string BIOPSJA_OB = "biopsja"; // punkcja
		public static readonly string BIOPSJA_G_OB = "biopsja_g"; // biopsja gruboiglowa
		public static readonly string OPROZNIENIE_OB = "oproznienie";

		/// <summary>
		/// Every key gets a value, so a lesion made from a new grid row can be read and printed at
		/// once.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			base[ZMIANA_KEY] = 1;
			base[OPIS_KEY] = "";
			base[BIOPSJA_OB] = false;
			base[BIOPSJA_G_OB] = false;
			base[OPROZNIENIE_OB] = false;
		}

		public override Render FillRender(Render render)
		{
			render.Write(Strings.GetString(GetInt(ZMIANA_KEY), Strings.Piersi.TYP_ZMIANY));
			if (!EmptyVal(OPIS_KEY))
				render.Write(", " + GetString(OPIS_KEY));
			render.NewLine();
			return render;
		}
	}
}
