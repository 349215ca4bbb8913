/*
 * Holds one breast: a build choice, a removed flag and a DataList of lesion modules, moved to and
 * from three kinds of page. On a PageZmiany the grid rebuilds the list row by row; on Page6 only
 * the three flags of each lesion go through a check grid; any other control goes through the
 * DataMap. Row Tags carry the lesion modules between pages, so flags ticked on Page6 survive a
 * rebuild while their row stays.
 */
using System;
using System.Windows.Forms;
using Lormebex.Common;
using Lormebex.Printing;

namespace Lormebex.Piersi
{
	// budowa i zmiany ogniskowe jednego sutka
	public class BudowaDataModule : AbstractDataModule
	{
		public static readonly string BUDOWA_KEY = "budowa";
		public static readonly string USUNIECIE_KEY = "usuniecie";
		public static readonly string ZMIANY_OGNISKOWE_KEY = "zmiany";
		// kolumny 1-3 tabeli zmian na Page6
		private static readonly string[] FLAGI = { ZmianyOgniskoweDataModule.BIOPSJA_OB, ZmianyOgniskoweDataModule.BIOPSJA_G_OB, ZmianyOgniskoweDataModule.OPROZNIENIE_OB };

		public override void Initialize()
		{
			base.Initialize();
			base[BUDOWA_KEY] = 1;
			base[USUNIECIE_KEY] = 0;
			base[ZMIANY_OGNISKOWE_KEY] = new DataList();
		}

		/// <summary>
		/// Both keys bind the same group: its RadioButtons give the build and its CheckBox gives
		/// the removed mask.
		/// </summary>
		public override DataMap GetDataMap(Control control)
		{
			DataMap map = new DataMap(this);
			map.Register(BUDOWA_KEY, control, typeof(RadioButton));
			map.Register(USUNIECIE_KEY, control, typeof(CheckBox));
			return map;
		}

		public override void GetData(Control control)
		{
			DataList list = (DataList) this[ZMIANY_OGNISKOWE_KEY];
			if (control is PageZmiany)
			{
				DataGridView grid = ((PageZmiany) control).ZmianyGrid;
				grid.EndEdit();
				list.Clear();
				foreach (DataGridViewRow row in grid.Rows)
				{
					if (row.IsNewRow)
						continue;
					// wiersz pokazany wczesniej niesie swoja zmiane razem z zaznaczeniami z Page6
					AbstractDataModule zmiana = row.Tag as AbstractDataModule;
					if (zmiana == null)
					{
						zmiana = new ZmianyOgniskoweDataModule();
						zmiana.Initialize();
					}
					// Unknown or empty cell text gives IndexOf -1, so typ 0 keeps the earlier
					// type; e.g. 'torbiel' is index 4, stored as 5.
					int typ = Array.IndexOf(Strings.Piersi.TYP_ZMIANY, row.Cells[0].Value) + 1;
					if (typ > 0)
						zmiana[ZmianyOgniskoweDataModule.ZMIANA_KEY] = typ;
					// An empty description cell is null and is stored as an empty string.
					zmiana[ZmianyOgniskoweDataModule.OPIS_KEY] = (string) row.Cells[1].Value ?? "";
					list.Add(zmiana);
				}
			}
			else if (control is Page6)
			{
				DataGridView grid = Grid((Page6) control);
				grid.EndEdit();
				// Columns 1 to 3 map to FLAGI in order; an untouched cell is null and stores
				// false.
				foreach (DataGridViewRow row in grid.Rows)
					for (int i = 0; i < FLAGI.Length; i++)
						((AbstractDataModule) row.Tag)[FLAGI[i]] = true.Equals(row.Cells[i + 1].Value);
			}
			else
				GetDataMap(control).Get();
		}

		public override void SetData(Control control)
		{
			DataList list = (DataList) this[ZMIANY_OGNISKOWE_KEY];
			if (control is PageZmiany)
			{
				DataGridView grid = ((PageZmiany) control).ZmianyGrid;
				grid.Rows.Clear();
				foreach (AbstractDataModule zmiana in list)
					grid.Rows[grid.Rows.Add(Strings.GetString(zmiana.GetInt(ZmianyOgniskoweDataModule.ZMIANA_KEY), Strings.Piersi.TYP_ZMIANY), zmiana[ZmianyOgniskoweDataModule.OPIS_KEY])].Tag = zmiana;
			}
			else if (control is Page6)
			{
				DataGridView grid = Grid((Page6) control);
				grid.Rows.Clear();
				// DataList counts from 1, so i is both the label number and the index, e.g.
				// 'zmiana 2 (zmiana lita)'.
				for (int i = 1; i <= list.Count; i++)
				{
					DataGridViewRow row = grid.Rows[grid.Rows.Add("zmiana " + i + " (" + Strings.GetString(list[i].GetInt(ZmianyOgniskoweDataModule.ZMIANA_KEY), Strings.Piersi.TYP_ZMIANY) + ")")];
					row.Tag = list[i];
					for (int f = 0; f < FLAGI.Length; f++)
						row.Cells[f + 1].Value = list[i][FLAGI[f]];
				}
			}
			else
				GetDataMap(control).Set();
		}

		// Tag strony wybiera sutek: "L" lewy, "P" prawy
		private static DataGridView Grid(Page6 page)
		{
			return "L".Equals(page.Tag) ? page.ZmianyLewyGrid : page.ZmianyPrawyGrid;
		}

		public override Render FillRender(Render render)
		{
			// A ticked removed box prints only the note, without the build or the lesions.
			if (GetInt(USUNIECIE_KEY) != 0)
			{
				render.Write("sutek usunięty");
				render.NewLine();
				return render;
			}
			render.Write("Budowa " + Strings.GetString(GetInt(BUDOWA_KEY), Strings.Piersi.BUDOWA));
			render.NewLine();
			DataList list = (DataList) this[ZMIANY_OGNISKOWE_KEY];
			for (int i = 1; i <= list.Count; i++)
			{
				render.Write("Zmiana " + i + ": ");
				render = list[i].FillRender(render);
			}
			return render;
		}
	}
}
