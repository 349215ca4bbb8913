/*
 * Builds the breast-exam pages as scrolling single-column panels. AddGroup puts a label and one
 * button per option directly in a wrapping panel, the shape that GetRadioData, SetRadioData and
 * DataMap's CheckBox handling read, so the option order in the Strings arrays is the stored number
 * or bit. Boxes named with PiersiDataModule keys can be found by name, and the public fields
 * expose the groups and grids.
 */
using System.Drawing;
using System.Windows.Forms;
using Lormebex.Common;

namespace Lormebex.Piersi
{
	// strona modulu: pola jedno pod drugim
	public class PiersiPage : FlowLayoutPanel
	{
		public PiersiPage()
		{
			// One column, with a scrollbar when the fields overflow the tab.
			FlowDirection = FlowDirection.TopDown;
			WrapContents = false;
			AutoScroll = true;
		}

		// grupa z etykieta i przyciskami (RadioButton albo CheckBox) jako bezposrednimi dziecmi
		protected FlowLayoutPanel AddGroup<T>(string title, string[] items) where T : ButtonBase, new()
		{
			// Height 0 leaves the height free, so only the width is capped and long option lists
			// wrap.
			FlowLayoutPanel group = new FlowLayoutPanel { AutoSize = true, MaximumSize = new Size(850, 0) };
			// The label comes first but is not counted, since the readers filter children by
			// button type.
			group.Controls.Add(new Label { Text = title, AutoSize = true });
			foreach (string item in items)
				group.Controls.Add(new T { Text = item, AutoSize = true });
			Controls.Add(group);
			return group;
		}

		protected T AddField<T>(string title, T field) where T : Control
		{
			Controls.Add(new Label { Text = title, AutoSize = true });
			Controls.Add(field);
			return field;
		}

		protected TextBox AddText(string title)
		{
			return AddField(title, new TextBox { Width = 600 });
		}
	}

	public class Page1 : PiersiPage
	{
		public Page1()
		{
			// Named with its data key, like the boxes on PageSuma.
			AddText("Lekarz kierujący:").Name = PiersiDataModule.LEKARZEKIER;
		}
	}

	public class Page2 : PiersiPage
	{
		public FlowLayoutPanel LewyBudowa;
		public FlowLayoutPanel PrawyBudowa;

		public Page2()
		{
			LewyBudowa = AddGroup<RadioButton>("Sutek lewy - budowa:", Strings.Piersi.BUDOWA);
			// The CheckBox sits in the radio group so one DataMap covers both keys; it is bit 0 of
			// the removed mask.
			LewyBudowa.Controls.Add(new CheckBox { Text = "sutek usunięty", AutoSize = true });
			PrawyBudowa = AddGroup<RadioButton>("Sutek prawy - budowa:", Strings.Piersi.BUDOWA);
			PrawyBudowa.Controls.Add(new CheckBox { Text = "sutek usunięty", AutoSize = true });
		}
	}

	public class Page3 : PiersiPage
	{
		public FlowLayoutPanel SutekLewy;
		public FlowLayoutPanel SutekPrawy;

		public Page3()
		{
			SutekLewy = AddGroup<RadioButton>("Przewody mlekowe - sutek lewy:", Strings.Piersi.SUTEK);
			SutekPrawy = AddGroup<RadioButton>("Przewody mlekowe - sutek prawy:", Strings.Piersi.SUTEK);
		}
	}

	public class Page4 : PiersiPage
	{
		public FlowLayoutPanel DolyPachoweLewe;
		public FlowLayoutPanel DolyPachowePrawe;

		public Page4()
		{
			DolyPachoweLewe = AddGroup<RadioButton>("Dół pachowy lewy:", Strings.Piersi.DOLY_PACHOWE);
			DolyPachowePrawe = AddGroup<RadioButton>("Dół pachowy prawy:", Strings.Piersi.DOLY_PACHOWE);
		}
	}

	// zmiany ogniskowe jednego sutka
	public class PageZmiany : PiersiPage
	{
		public FlowLayoutPanel ZmianyOgniskoweGroup;
		public TextBox textBoxInneTorbieleKOm;
		public DataGridView ZmianyGrid;

		public PageZmiany()
		{
			ZmianyOgniskoweGroup = AddGroup<RadioButton>("Zmiany:", new[] { "brak", "zmiany ogniskowe", "liczne torbiele proste" });
			textBoxInneTorbieleKOm = AddText("Liczne torbiele proste - komentarz:");
			ZmianyGrid = AddField("Zmiany ogniskowe:", new DataGridView { Width = 800 });
			// The items are the TYP_ZMIANY texts, so BudowaDataModule finds the type again with
			// Array.IndexOf.
			DataGridViewComboBoxColumn typ = new DataGridViewComboBoxColumn { HeaderText = "Typ zmiany", Width = 250 };
			typ.Items.AddRange(Strings.Piersi.TYP_ZMIANY);
			ZmianyGrid.Columns.Add(typ);
			ZmianyGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Opis", Width = 450 });
		}
	}

	/// <summary>
	/// Same layout as PageZmiany; a separate type gives the left-breast tab its own field.
	/// </summary>
	public class Page7 : PageZmiany
	{
	}

	public class Page8 : PageZmiany
	{
	}

	public class Page6 : PiersiPage
	{
		public FlowLayoutPanel Skuragroup;
		public TextBox Inne;
		public FlowLayoutPanel groupBoxBirads;
		public FlowLayoutPanel WskazaniaGroup;
		public DataGridView ZmianyLewyGrid;
		public DataGridView ZmianyPrawyGrid;
		public FlowLayoutPanel OproznieniePanel;
		public TextBox InneWskazania;
		public ComboBox BadanieWykonalCombo;

		public Page6()
		{
			Skuragroup = AddGroup<RadioButton>("Skóra nad sutkami:", Strings.Piersi.SKORA);
			Inne = AddText("Skóra - inna:");
			// Stored choice n stands for label n-1, e.g. 4 for '3'.
			groupBoxBirads = AddGroup<RadioButton>("BI-RADS:", new[] { "0", "1", "2", "3", "4", "5", "6" });
			WskazaniaGroup = AddGroup<CheckBox>("Wskazania:", Strings.Piersi.WSKAZANIA_2);
			ZmianyLewyGrid = AddField("Zmiany - sutek lewy:", ZmianyGrid());
			ZmianyPrawyGrid = AddField("Zmiany - sutek prawy:", ZmianyGrid());
			// A single box, so the stored mask is 0 or 1.
			OproznieniePanel = AddGroup<CheckBox>("Opróżnienie torbieli:", new[] { "wykonano" });
			InneWskazania = AddText("Inne wskazania:");
			BadanieWykonalCombo = AddField("Badanie wykonał:", new ComboBox { Width = 300 });
		}

		// zmiany jednego sutka do zaznaczenia: punkcja, biopsja gruboiglowa, oproznienie
		private static DataGridView ZmianyGrid()
		{
			// Users cannot add rows: rows come from BudowaDataModule.SetData, one tagged row per
			// lesion.
			DataGridView grid = new DataGridView { Width = 800, Height = 120, AllowUserToAddRows = false };
			// Column 0 is the label; check columns 1 to 3 follow the order of FLAGI.
			grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Zmiana", ReadOnly = true, Width = 300 });
			foreach (string flag in new[] { "punkcja", "biopsja gruboigłowa", "opróżnienie" })
				grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = flag, Width = 150 });
			return grid;
		}
	}

	public class PageSuma : PiersiPage
	{
		public PageSuma()
		{
			// Each box is named with its data key, so a lookup by name reaches it.
			AddText("Wnioski:").Name = PiersiDataModule.WNIOSKI;
			AddText("Badania dodatkowe:").Name = PiersiDataModule.INNEMATERIALY;
			AddText("Wizyta kontrolna i inne uwagi:").Name = PiersiDataModule.INNE;
			AddText("Lekarz konsultujący:").Name = PiersiDataModule.LEKARZEKONS;
		}
	}
}
