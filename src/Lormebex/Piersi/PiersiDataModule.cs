/*
 * Holds a breast ultrasound report as a keyed store inherited from MainDataModule, with separate
 * nested data modules for each side's structure, nipple ducts and armpit, each under its own key.
 * Initialize writes the defaults. GetDataMap binds keys to the controls of one page, and GetData
 * and SetData move values between the store and that page. For Page6 they also hand the page to
 * both nested structure modules, switching the control's Tag between "L" and "P". FillRender
 * prints the report: per-side sections from the nested modules, skin, BI-RADS, indications built
 * from bit flags and per-lesion flags, then the closing fields.
 */
using Lormebex;
using Lormebex.Printing;
using System.Windows.Forms;
using Lormebex.Common;

namespace Lormebex.Piersi
{
	public class PiersiDataModule : MainDataModule
	{
		public static readonly string INNE = "innerez"; // wizyta kontrolna i inne uwagi
		public static readonly string WNIOSKI = "wnioskibad"; // wnioski z badania
		public static readonly string INNEMATERIALY = "innebad"; // inne materialy z badania - badania dodatkowe
		public static readonly string LEKARZEKIER = "lekkier"; // lekarz kierujacy na badania
		public static readonly string LEKARZEKONS = "lekkons"; // lekarz prowadzacy konsultacje
		/// <summary>
		/// This key and the other starred keys below hold nested data modules created in
		/// Initialize, not plain values.
		/// </summary>
		public static readonly string BUDOWA_LEWY_KEY = "*BudowaSutkaSB:bud_lewy";
		public static readonly string BUDOWA_PRAWY_KEY = "*BudowaSutkaSB:bud_prawy";
		public static readonly string ZMIANY_INNE_KEY7 = "inne_text7";
		public static readonly string ZMIANY_INNE_KEY8 = "inne_text8";
		public static readonly string SUTEK_PRAWY_KEY = "*SutekPSB:sutek_prawy";
		public static readonly string SUTEK_LEWY_KEY = "*SutekPSB:sutek_lewy";
		public static readonly string DOL_PACHOWY_L_KEY = "*DolyPachowePSB:dol_lewy";
		public static readonly string DOL_PACHOWY_P_KEY = "*DolyPachowePSB:dol_prawy";
		public static readonly string SKORA_NAD_SUTKAMI_KEY = "skora";
		public static readonly string INNA_SKORA_KEY = "skora_inna";
		public static readonly string WSKAZANIA_KEY = "wskaz"; // wskazania do punkcji
		public static readonly string OPROZNIENIE_KEY = "oproz";
		public static readonly string INNE_WSKAZANIA_KEY = "wskaz_inne"; // dodatkowe wskazania do punkcji
		public static readonly string ZMIANY7 = "zmiany7";
		public static readonly string ZMIANY8 = "zmiany8";
		public static readonly string BIRADS = "birads";
	    public static readonly string BADANIE_KEY = "badanie";

        public PiersiDataModule()
		{
			name = "PiersiSonoBasic";
		}

		public override void Initialize()
		{
			// The base setup runs first, and the defaults for this report's keys are written after
			// it.
			base.Initialize();

			base[WNIOSKI] = "";
			base[INNEMATERIALY] = "";
			base[LEKARZEKIER] = "";
			base[LEKARZEKONS] = "";
			base[INNE] = "";
			base[ZMIANY_INNE_KEY7] = "";
			base[ZMIANY_INNE_KEY8] = "";
			// Default 1 for both sides; FillRender adds the "Liczne torbiele proste" line only
			// when the value is 3.
			base[ZMIANY7] = 1;
			base[ZMIANY8] = 1;

			// Each side gets its own instance, so the left and right nested modules never share
			// state.
			BudowaDataModule lb = new BudowaDataModule();
			lb.Initialize();
			BudowaDataModule pb = new BudowaDataModule();
			pb.Initialize();

			base[BUDOWA_LEWY_KEY] = lb;
			base[BUDOWA_PRAWY_KEY] = pb;

			SutekDataModule pr = new SutekDataModule();
			pr.Initialize();
			SutekDataModule le = new SutekDataModule();
			le.Initialize();

			base[SUTEK_PRAWY_KEY] = pr;
			base[SUTEK_LEWY_KEY] = le;

			DolyPachoweDataModule dl = new DolyPachoweDataModule();
			dl.Initialize();
			DolyPachoweDataModule dp = new DolyPachoweDataModule();
			dp.Initialize();

			base[DOL_PACHOWY_L_KEY] = dl;
			base[DOL_PACHOWY_P_KEY] = dp;

			// Skin value 1 is the one FillRender prints in the normal font; WSKAZANIA_KEY 0 means
			// no indication bits are set.
			base[SKORA_NAD_SUTKAMI_KEY] = 1;
			base[INNA_SKORA_KEY] = "";
			base[WSKAZANIA_KEY] = 0;
			base[OPROZNIENIE_KEY] = 0;
			// User.Current must be set before Initialize runs, because its Podpis is read here as
			// the default signer.
			base[BADANIE_KEY] = User.Current.Podpis;
			base[INNE_WSKAZANIA_KEY] = "";
			// Stored value 1 is printed by FillRender as BI-RADS category 0.
			base[BIRADS] = 1;
		}

		/// <summary>
		/// Builds a new map on every call and registers only the keys that belong to the given page
		/// type; for any other page the map stays empty. Page7 and Page8 register the whole page
		/// under the same structure keys that Page2 binds to sub-controls.
		/// </summary>
		public override DataMap GetDataMap(Control control)
		{
			DataMap map = new DataMap(this);
	        if (control is Page2)
	        {
		        Page2 page = control as Page2;
		        map.Register(BUDOWA_LEWY_KEY, page.LewyBudowa, typeof (BudowaDataModule));
		        map.Register(BUDOWA_PRAWY_KEY, page.PrawyBudowa, typeof (BudowaDataModule));
	        }
	        if (control is Page3)
	        {
		        Page3 page = control as Page3;
		        map.Register(SUTEK_LEWY_KEY, page.SutekLewy, typeof (SutekDataModule));
		        map.Register(SUTEK_PRAWY_KEY, page.SutekPrawy, typeof (SutekDataModule));
	        }
	        if (control is Page4)
	        {
		        Page4 page = control as Page4;
		        map.Register(DOL_PACHOWY_L_KEY, page.DolyPachoweLewe, typeof (DolyPachoweDataModule));
		        map.Register(DOL_PACHOWY_P_KEY, page.DolyPachowePrawe, typeof (DolyPachoweDataModule));
	        }
	        if (control is Page6)
	        {
		        Page6 page = control as Page6;
		        // RadioButton and CheckBox kinds go with keys that Initialize sets to integers,
		        // string with keys that hold text.
		        map.Register(SKORA_NAD_SUTKAMI_KEY, page.Skuragroup, typeof (RadioButton));
				map.Register(BIRADS, page.groupBoxBirads, typeof(RadioButton));
		        map.Register(INNA_SKORA_KEY, page.Inne, typeof (string));
		        map.Register(WSKAZANIA_KEY, page.WskazaniaGroup, typeof (CheckBox));
		        map.Register(OPROZNIENIE_KEY, page.OproznieniePanel, typeof (CheckBox));
		        map.Register(INNE_WSKAZANIA_KEY, page.InneWskazania, typeof (string));
		        map.Register(BADANIE_KEY, page.BadanieWykonalCombo, typeof (string));
	        }
	        if (control is Page7)
	        {
		        map.Register(BUDOWA_LEWY_KEY, control, typeof (BudowaDataModule));
	        }
	        if (control is Page8)
	        {
		        map.Register(BUDOWA_PRAWY_KEY, control, typeof (BudowaDataModule));
	        }
	        return map;
		}

		/// <summary>
		/// Reading runs in this order: base, the mapped keys, extra data for Page1 and PageSuma,
		/// then the Page7 or Page8 fields. For Page6 the left structure module reads the page while
		/// its Tag is "L", then the right one while it is "P"; the Tag is left as "P" afterwards.
		/// </summary>
		public override void GetData(Control control)
		{
			base.GetData(control);
			var map = GetDataMap(control);
			map.Get();
			if (control is Page1 || control is PageSuma)
				MainForm.GetDodDane(this, control);
            if (control is Page6)
			{
				control.Tag = "L";
				((AbstractDataModule) this [BUDOWA_LEWY_KEY]).GetData(control);
				control.Tag = "P";
				((AbstractDataModule) this [BUDOWA_PRAWY_KEY]).GetData(control);
			}
			if (control is Page7)
			{
				Page7 page = control as Page7;
				// Page7 fields feed the ZMIANY7 keys, which FillRender prints in the left section;
				// Page8 feeds the right ones.
				base[ZMIANY_INNE_KEY7] = page.textBoxInneTorbieleKOm.Text;
				base[ZMIANY7] = base.GetRadioData(page.ZmianyOgniskoweGroup);
			}
			if (control is Page8)
			{
				Page8 page = control as Page8;
				base[ZMIANY_INNE_KEY8] = page.textBoxInneTorbieleKOm.Text;
				base[ZMIANY8] = base.GetRadioData(page.ZmianyOgniskoweGroup);
			}
		}

		/// <summary>
		/// Unlike GetData, the Page7 and Page8 fields and the Page1/PageSuma extra data are written
		/// before the mapped keys are set. Page6 again goes to the left, then the right structure
		/// module, with the Tag switched between them.
		/// </summary>
		public override void SetData(Control control)
		{
			base.SetData(control);
			if (control is Page7)
			{
				Page7 page = control as Page7;
				page.textBoxInneTorbieleKOm.Text = base.GetString(ZMIANY_INNE_KEY7);
				base.SetRadioData(ZMIANY7, page.ZmianyOgniskoweGroup);
			}
			if (control is Page8)
			{
				Page8 page = control as Page8;
				page.textBoxInneTorbieleKOm.Text = base.GetString(ZMIANY_INNE_KEY8);
				base.SetRadioData(ZMIANY8, page.ZmianyOgniskoweGroup);
			}
			if (control is Page1 || control is PageSuma)
				MainForm.SetDodDane(this, control);

			GetDataMap(control).Set();
            if (control is Page6)
			{
				control.Tag = "L";
				((AbstractDataModule) this [BUDOWA_LEWY_KEY]).SetData(control);
				control.Tag = "P";
				((AbstractDataModule) this [BUDOWA_PRAWY_KEY]).SetData(control);
			}
		}

		public override string NazwaBadania()
		{
			return "Sonomammografia";
		}

        /// <summary>
        /// Walks the list by position from 1 through Count and appends "zmiana i (type)" for each
        /// element whose boolean under key is true, separated by ", ". For example, flags set on
        /// elements 1 and 3 give "zmiana 1 (…), zmiana 3 (…)". The text is appended to str, so a
        /// caller that passes text in gets a comma before the first new entry.
        /// </summary>
        private void GetListString(DataList list, string key, ref string str)
        {
            for(int i = 1; i <= list.Count; ++i)
            {
                var elem = list[i];
                if( (bool) elem[key])
                {
                    int type = elem.GetInt(ZmianyOgniskoweDataModule.ZMIANA_KEY);
                    string type_str = Strings.GetString(type, Strings.Piersi.TYP_ZMIANY);
                    // && binds tighter than ||, so any key other than OPROZNIENIE_OB lists every
                    // flagged element, while OPROZNIENIE_OB lists only elements whose type is 5.
                    if(key != ZmianyOgniskoweDataModule.OPROZNIENIE_OB || key == ZmianyOgniskoweDataModule.OPROZNIENIE_OB && type == 5)
                    {
                        if (str != "")
                        {
                            str += ", ";
                        }
                        str += "zmiana " + i + " ("+type_str+")";
                    }
                }
            }
        }

    	public override Render FillRender(Render render)
		{
			// The removal flags are read before anything is rendered; a nonzero value on a side
			// later drops that side's duct section.
			bool budowa_lewy_sutek_usuniety = (int) ((AbstractDataModule) this [BUDOWA_LEWY_KEY])[BudowaDataModule.USUNIECIE_KEY] != 0;
			bool budowa_prawy_sutek_usuniety = (int) ((AbstractDataModule) this [BUDOWA_PRAWY_KEY])[BudowaDataModule.USUNIECIE_KEY] != 0;
			render = base.FillRender(render);

			render.NewLine();
			render.Font(Render.DefaultBoldFont);
			render.Write("Sutek lewy");
			render.Font(Render.DefaultFont);
			render.NewLine();
			render.Write("   ");
			render.SetMargin();
			// The value is read before the nested structure module renders, and a value of 3
			// appends the cyst line after that module's output.
			int zmiany = base.GetInt(ZMIANY7);
			render = (this [BUDOWA_LEWY_KEY] as AbstractDataModule).FillRender(render);
			if (zmiany==3)
			{
				render.Write("Liczne torbiele proste");
				// The colon and text are written only when the free text is not empty, so no bare
				// ": " appears.
				if (!EmptyVal(ZMIANY_INNE_KEY7))
				{
					render.Write(": "+GetString(ZMIANY_INNE_KEY7));
				}
				render.NewLine();
			}

			// Each section writes three spaces, calls SetMargin and ends with ResetMargin, so its
			// lines stay indented under the heading.
			render.ResetMargin();

			render.Font(Render.DefaultBoldFont);
			render.Write("Sutek prawy");
			render.Font(Render.DefaultFont);
			render.NewLine();
			render.Write("   ");
			render.SetMargin();
			zmiany = base.GetInt(ZMIANY8);
			render = (this [BUDOWA_PRAWY_KEY] as AbstractDataModule).FillRender(render);

			if (zmiany==3)
			{
				render.Write("Liczne torbiele proste");
				if (!EmptyVal(ZMIANY_INNE_KEY8))
				{
					render.Write(": "+GetString(ZMIANY_INNE_KEY8));
				}
				render.NewLine();
			}
			render.ResetMargin();

			// The duct section for a side is skipped entirely when that side's structure module
			// marks the breast as removed.
			if (!budowa_lewy_sutek_usuniety)
			{
				render.Font(Render.DefaultBoldFont);
				render.Write("Przewody mlekowe - sutek lewy");
				render.NewLine();
				render.Font(Render.DefaultFont);
				render.Write("   ");
				render.SetMargin();
				render = (this [SUTEK_LEWY_KEY] as AbstractDataModule).FillRender(render);
				render.ResetMargin();
			}

			if (!budowa_prawy_sutek_usuniety)
			{
				render.Font(Render.DefaultBoldFont);
				render.Write("Przewody mlekowe - sutek prawy");
				render.NewLine();
				render.Font(Render.DefaultFont);
				render.Write("   ");
				render.SetMargin();
				render = (this [SUTEK_PRAWY_KEY] as AbstractDataModule).FillRender(render);
				render.ResetMargin();
			}
			render.Font(Render.DefaultBoldFont);
			render.Write("Doły pachowe - lewy");
			render.NewLine();
			render.Font(Render.DefaultFont);
			render.Write("   ");
			render.SetMargin();
			render = (this [DOL_PACHOWY_L_KEY] as AbstractDataModule).FillRender(render);
			render.ResetMargin();
			render.Font(Render.DefaultBoldFont);
			render.Write("Doły pachowe - prawy");
			render.NewLine();
			render.Font(Render.DefaultFont);
			render.Write("   ");
			render.SetMargin();
			render = (this [DOL_PACHOWY_P_KEY] as AbstractDataModule).FillRender(render);
			render.ResetMargin();


			render.Font(Render.DefaultBoldFont);
			render.Write("Skóra nad sutkami ");
			render.Font(Render.DefaultFont);
			// Any value other than 1 is underlined. Value 4 prints the free text from
			// INNA_SKORA_KEY instead of the Strings table entry.
			int skora = base.GetInt(SKORA_NAD_SUTKAMI_KEY);
			if (skora != 1)
			{
				render.Font(Render.DefaultUnderlineFont);
			}
			if (skora != 4)
			{
				render.Write(Strings.GetString(base.GetInt(SKORA_NAD_SUTKAMI_KEY), Strings.Piersi.SKORA));
			}
			else
			{
				render.Write(base.GetString(INNA_SKORA_KEY));
			}
			render.Font(Render.DefaultFont);
			render.NewLine();
			
			// The stored value is one higher than the printed category: stored 1 prints "0 - " and
			// stored 7 prints "6 - ". Only category 1 leaves its label un-underlined, and a value
			// outside 1–7 prints just the heading.
			int birads = base.GetInt(BIRADS);
			render.Font(Render.DefaultBoldFont);
			render.Write("Skala BI-RADS: ");
			render.Font(Render.DefaultFont);
			if (birads == 1)
			{
				render.Write("0 - ");
				render.Font(Render.DefaultUnderlineFont);
				render.Write("ocena końcowa niekompletna");
				render.Font(Render.DefaultFontMin);
				render.Write("(wymaga dodatkowych badań obrazowych, ryzyko złośliwości w tym stopniu jest niepewne i trudne do oceny)");
			}
			if (birads == 2)
			{
				render.Write("1 - ");
				render.Write("norma");
				render.Font(Render.DefaultFontMin);
				render.Write("(oznacza obraz całkowicie prawidłowy, ryzyko złośliwości 0%, nie wymaga dalszej diagnostyki)");
			}
			if (birads == 3)
			{
				render.Write("2 - ");
				render.Font(Render.DefaultUnderlineFont);
				render.Write("zmiana łagodna");
				render.Font(Render.DefaultFontMin);
				render.Write("(oznacza obecność zmian z pewnością łagodnych, ryzyko złośliwości 0%, nie wymaga dalszej diagnostyki)");
			}
			if (birads == 4)
			{
				render.Write("3 - ");
				render.Font(Render.DefaultUnderlineFont);
				render.Write("zmiana prawdopodobnie łagodna");
				render.Font(Render.DefaultFontMin);
				render.Write("(ryzyko złośliwości <2%, wskazana kontrola za 6 miesięcy, możliwe badania dodatkowe USG)");
			}
			if (birads == 5)
			{
				render.Write("4 - ");
				render.Font(Render.DefaultUnderlineFont);
				render.Write("zmiana podejrzana");
				render.Font(Render.DefaultFontMin);
				render.Write("(ryzyko złośliwości od 2% do 95%, konieczna weryfikacja zmiany)");
			}
			if (birads == 6)
			{
				render.Write("5 - ");
				render.Font(Render.DefaultUnderlineFont);
				render.Write("zmiana o wysokim prawdopodobieństwie złośliwości");
				render.Font(Render.DefaultFontMin);
				render.Write("(ryzyko złośliwości >95%, konieczna weryfikacja zmiany i dalsze leczenie)");
			}
			if (birads == 7)
			{
				render.Write("6 - ");
				render.Font(Render.DefaultUnderlineFont);
				render.Write("rak potwierdzony");
				render.Font(Render.DefaultFontMin);
				render.Write("(zmiana wcześniej zweryfikowana jako złośliwa)");
			}
			render.Font(Render.DefaultFont);
			render.NewLine();

			// The value is a bit set. Puncture (4), biopsy (8) and emptying (0x40) are each
			// removed from this local copy when present and get their own text with per-lesion
			// lists. For example, 5 (4|1) gives the puncture text separately and leaves 1 for the
			// general combination.
			int wskazania = GetInt(WSKAZANIA_KEY);

			int punkcja = 4;
			int biopsja = 8;
			string punkcjaStr = "";
			// When no lesion on either side is flagged, the puncture text is only the flag text
			// and a trailing space.
			if ((wskazania & punkcja) == punkcja)
            {
                wskazania &= ~punkcja; // zdjecie punkcji
                punkcjaStr = Strings.GetCombination(punkcja, Strings.Piersi.WSKAZANIA_2) + " ";
                DataList listaL = (DataList) ((AbstractDataModule) this[BUDOWA_LEWY_KEY])[BudowaDataModule.ZMIANY_OGNISKOWE_KEY];
                string str = "";
                GetListString(listaL, ZmianyOgniskoweDataModule.BIOPSJA_OB, ref str);
                if(str != "")
                {
                    punkcjaStr += " ze zmiany w sutku lewym: "+str;
                }
                DataList listaP = (DataList)((AbstractDataModule)this[BUDOWA_PRAWY_KEY])[BudowaDataModule.ZMIANY_OGNISKOWE_KEY];
                string strP = "";
                GetListString(listaP, ZmianyOgniskoweDataModule.BIOPSJA_OB, ref strP);
                if (strP != "")
                {
                    // The comma between the sides is added only when the left side produced a
                    // list.
                    if(str != "")
                    {
                        punkcjaStr += ",";
                    }
                    punkcjaStr += " ze zmiany w sutku prawym: " + strP;
                }
            }
			string biopsjaStr = "";
			if ((wskazania & biopsja) == biopsja)
			{
				wskazania &= ~biopsja; // zdjecie biopsja
				biopsjaStr = Strings.GetCombination(biopsja, Strings.Piersi.WSKAZANIA_2) + " ";
				DataList listaL = (DataList)((AbstractDataModule)this[BUDOWA_LEWY_KEY])[BudowaDataModule.ZMIANY_OGNISKOWE_KEY];
				string str = "";
				GetListString(listaL, ZmianyOgniskoweDataModule.BIOPSJA_G_OB, ref str);
				if (str != "")
				{
					biopsjaStr += " ze zmiany w sutku lewym: " + str;
				}
				DataList listaP = (DataList)((AbstractDataModule)this[BUDOWA_PRAWY_KEY])[BudowaDataModule.ZMIANY_OGNISKOWE_KEY];
				string strP = "";
				GetListString(listaP, ZmianyOgniskoweDataModule.BIOPSJA_G_OB, ref strP);
				if (strP != "")
				{
					if (str != "")
					{
						biopsjaStr += ",";
					}
					biopsjaStr += " ze zmiany w sutku prawym: " + strP;
				}
			}

			// Emptying lists lesions through OPROZNIENIE_OB, for which GetListString keeps only
			// type 5 entries.
			int opr = 0x40;
			string oprStr = "";
			if ((wskazania & opr) == opr)
			{
				wskazania &= ~opr; // zdjecie oproznienie
                oprStr = Strings.GetCombination(opr, Strings.Piersi.WSKAZANIA_2) + " ";
                DataList listaL = (DataList)((AbstractDataModule)this[BUDOWA_LEWY_KEY])[BudowaDataModule.ZMIANY_OGNISKOWE_KEY];
                string str = "";
                GetListString(listaL, ZmianyOgniskoweDataModule.OPROZNIENIE_OB, ref str);
                if (str != "")
                {
                    oprStr += " ze zmiany w sutku lewym: " + str;
                }
                DataList listaP = (DataList)((AbstractDataModule)this[BUDOWA_PRAWY_KEY])[BudowaDataModule.ZMIANY_OGNISKOWE_KEY];
                string strP = "";
                GetListString(listaP, ZmianyOgniskoweDataModule.OPROZNIENIE_OB, ref strP);
                if (strP != "")
                {
                    if (str != "")
                    {
                        oprStr += ",";
                    }
                    oprStr += " ze zmiany w sutku prawym: " + strP;
                }
			}
			// The remaining flags come first, then puncture, biopsy and emptying, each joined with
			// ", ". The "Wskazania" line is written only if the result is not empty.
			string wskazaniaComb = Strings.GetCombination(wskazania, Strings.Piersi.WSKAZANIA_2);
			if (punkcjaStr != "")
			{
                if(wskazaniaComb != "")
                {
                    wskazaniaComb += ", ";
                }
				wskazaniaComb += punkcjaStr;
			}
			if (biopsjaStr != "")
			{
				if (wskazaniaComb != "")
				{
					wskazaniaComb += ", ";
				}
				wskazaniaComb += biopsjaStr;
			}
			if (oprStr != "")
			{
				if (wskazaniaComb != "")
				{
					wskazaniaComb += ", ";
				}
				wskazaniaComb += oprStr;
			}
			if (wskazaniaComb != "")
			{
				render.Font(Render.DefaultBoldFont);
				render.Write("Wskazania: ");
				render.Font(Render.DefaultFont);
				render.Write(wskazaniaComb);
				render.NewLine();
			}

			// The extra indications are printed on their own line, without a heading, only when
			// not empty.
			string inne_wskazania = base.GetString(INNE_WSKAZANIA_KEY);
			if (!Empty(inne_wskazania))
			{
				render.Write(inne_wskazania);
				render.NewLine();
			}

			// The five closing text fields are passed in this order to FunHelp.lastPagePrint,
			// which returns the render used from here on.
			render = FunHelp.lastPagePrint(render, base.GetString(INNEMATERIALY), base.GetString(LEKARZEKONS), base.GetString(WNIOSKI), 
				base.GetString(INNE), base.GetString(LEKARZEKIER));
			render.NewLine();

			// The signer comes from BADANIE_KEY, which defaults to the current user's Podpis and
			// can be changed on Page6.
			render.Write("Badanie wykonał: ");
			render.SetMargin();
			render.Write(base.GetString(BADANIE_KEY));
			render.ResetMargin();

			return render;
		}
	}
}
