/*
 * xUnit tests that drive the breast-exam pages directly: they set controls, call GetData and
 * SetData on a PiersiModule as a tab change does, and check the stored data and the report text.
 * Fill enters a whole examination, then reads and shows the pages once so Page6 lists the lesions
 * before their flags are ticked. Report checks look for each expected part in order rather than
 * matching the whole text.
 */
using System.Linq;
using System.Windows.Forms;
using Lormebex;
using Lormebex.Piersi;
using Lormebex.Printing;
using Xunit;

namespace Lormebex.Tests
{
	public class PiersiTests
	{
		/// <summary>
		/// number is 1-based like a stored choice; Box takes a 0-based index like a mask bit.
		/// </summary>
		static void Radio(Control group, int number)
		{
			group.Controls.OfType<RadioButton>().ElementAt(number - 1).Checked = true;
		}

		static void Box(Control group, int index)
		{
			group.Controls.OfType<CheckBox>().ElementAt(index).Checked = true;
		}

		static string Report(AbstractModule module)
		{
			return module.Data.FillRender(new Render()).RichTextBox.Text;
		}

		/// <summary>
		/// The key picks one breast's module from the top-level data.
		/// </summary>
		static DataList Zmiany(AbstractModule module, string key)
		{
			return (DataList) ((AbstractDataModule) module.Data[key])[BudowaDataModule.ZMIANY_OGNISKOWE_KEY];
		}

		// strony pokazane jak na starcie, badanie wypelnione na kazdej; zaznaczenia na Page6 po przeczytaniu i pokazaniu stron
		static PiersiControl Fill(PiersiModule module)
		{
			PiersiControl c = (PiersiControl) module.Control;
			module.SetData();
			c.Page1.Controls[PiersiDataModule.LEKARZEKIER].Text = "dr Nowak";
			Radio(c.Page2.LewyBudowa, 2);
			Radio(c.Page2.PrawyBudowa, 3);
			Radio(c.Page3.SutekLewy, 2);
			Radio(c.Page4.DolyPachowePrawe, 2);
			Radio(c.Page7.ZmianyOgniskoweGroup, 3);
			c.Page7.textBoxInneTorbieleKOm.Text = "do 5 mm";
			c.Page7.ZmianyGrid.Rows.Add("torbiel", "8 mm");
			c.Page7.ZmianyGrid.Rows.Add("zmiana lita", "");
			c.Page8.ZmianyGrid.Rows.Add("torbiel złożona", "12 mm");
			Radio(c.Page6.Skuragroup, 4);
			c.Page6.Inne.Text = "zaczerwieniona";
			Radio(c.Page6.groupBoxBirads, 4);
			foreach (int index in new[] { 0, 2, 3, 6 })
				Box(c.Page6.WskazaniaGroup, index);
			c.Page6.InneWskazania.Text = "pilnie";
			c.Page6.BadanieWykonalCombo.Text = "dr Kowalska";
			c.PageSuma.Controls[PiersiDataModule.WNIOSKI].Text = "obraz łagodny";
			c.PageSuma.Controls[PiersiDataModule.INNE].Text = "kontrola za rok";
			// Reading and then showing the pages fills Page6's grids from the lesions just typed,
			// as a tab change would.
			module.GetData();
			module.SetData();
			// Left lesion 1 gets punkcja and opróżnienie, right lesion 1 gets biopsja gruboigłowa.
			c.Page6.ZmianyLewyGrid.Rows[0].Cells[1].Value = true;
			c.Page6.ZmianyLewyGrid.Rows[0].Cells[3].Value = true;
			c.Page6.ZmianyPrawyGrid.Rows[0].Cells[2].Value = true;
			// Stores the ticked flags into the lesion modules through the row Tags.
			module.GetData();
			return c;
		}

		[Fact]
		public void StartShowsDefaultsAndClosingDisposesTheModule()
		{
			PiersiModule module = new PiersiModule();
			PiersiControl c = (PiersiControl) module.Control;
			MainForm form = new MainForm(module);
			form.Show();
			// The title comes from module.ToString.
			Assert.Equal("Sonomammografia", form.Text);
			foreach (Control group in new Control[] { c.Page2.LewyBudowa, c.Page3.SutekPrawy, c.Page4.DolyPachoweLewe, c.Page7.ZmianyOgniskoweGroup, c.Page6.groupBoxBirads })
				Assert.True(group.Controls.OfType<RadioButton>().First().Checked);
			// The combo is expected to hold the current user's Podpis.
			Assert.Equal(User.Current.Podpis, c.Page6.BadanieWykonalCombo.Text);
			form.Close();
			// Closing the form disposes the module and, with it, the control.
			Assert.True(c.IsDisposed);
		}

		[Fact]
		public void FilledPagesEndInTheDataAndShowAgain()
		{
			PiersiModule module = new PiersiModule();
			Fill(module);
			Assert.Equal(2, Zmiany(module, PiersiDataModule.BUDOWA_LEWY_KEY).Count);
			// 'torbiel złożona' is item 4 of TYP_ZMIANY.
			Assert.Equal(4, Zmiany(module, PiersiDataModule.BUDOWA_PRAWY_KEY)[1].GetInt(ZmianyOgniskoweDataModule.ZMIANA_KEY));
			// Boxes 0, 2, 3 and 6 sum to 1 + 4 + 8 + 64 = 0x4D.
			Assert.Equal(0x4D, module.Data.GetInt(PiersiDataModule.WSKAZANIA_KEY));
			Assert.Equal("obraz łagodny", module.Data.GetString(PiersiDataModule.WNIOSKI));
			string report = Report(module);

			// A new module given the same data shows it and reads it back; an equal report shows
			// the round trip loses nothing.
			PiersiModule fresh = new PiersiModule();
			fresh.Data = module.Data;
			fresh.SetData();
			fresh.GetData();
			Assert.Equal(report, Report(fresh));
		}

		[Fact]
		public void ChangingTabListsLesionsOnPage6AndKeepsTheirFlags()
		{
			PiersiModule module = new PiersiModule();
			PiersiControl c = (PiersiControl) module.Control;
			MainForm form = new MainForm(module);
			form.Show();
			c.Page7.ZmianyGrid.Rows.Add("torbiel", "8 mm");
			c.Page7.ZmianyGrid.Rows.Add("zmiana lita", "");
			// Index 6 is Page6; the switch reads Page7's two rows into lesions and lists them.
			c.SelectedIndex = 6;
			DataGridView grid = c.Page6.ZmianyLewyGrid;
			Assert.Equal("zmiana 2 (zmiana lita)", grid.Rows[1].Cells[0].Value);
			grid.Rows[1].Cells[1].Value = true;
			// Removing the first row leaves the second, whose Tag still carries the ticked flag,
			// so switching back keeps it.
			c.Page7.ZmianyGrid.Rows.RemoveAt(0);
			c.SelectedIndex = 4;
			DataList lewy = Zmiany(module, PiersiDataModule.BUDOWA_LEWY_KEY);
			Assert.Single(lewy);
			// lewy[1] is the former lesion 2, since DataList counts from 1.
			Assert.True((bool) lewy[1][ZmianyOgniskoweDataModule.BIOPSJA_OB]);
			form.Close();
		}

		[Fact]
		public void ReportWritesEachSectionInOrder()
		{
			PiersiModule module = new PiersiModule();
			Fill(module);
			Render render = module.Data.FillRender(new Render());
			string text = render.RichTextBox.Text;
			int at = 0;
			foreach (string part in new[] {
				"Sonomammografia\n\nSutek lewy\n   Budowa gruczołowo-tłuszczowa\n   Zmiana 1: torbiel, 8 mm\n   Zmiana 2: zmiana lita\n   Liczne torbiele proste: do 5 mm\n",
				"Sutek prawy\n   Budowa gruczołowa\n   Zmiana 1: torbiel złożona, 12 mm\n",
				"Przewody mlekowe - sutek lewy\n   poszerzone\n", "Przewody mlekowe - sutek prawy\n   nieposzerzone\n",
				"Doły pachowe - lewy\n   bez zmian\n", "Doły pachowe - prawy\n   powiększone węzły chłonne\n",
				"Skóra nad sutkami zaczerwieniona\n", "Skala BI-RADS: 3 - zmiana prawdopodobnie łagodna(",
				"Wskazania: mammografia, biopsja cienkoigłowa  ze zmiany w sutku lewym: zmiana 1 (torbiel), biopsja gruboigłowa  ze zmiany w sutku prawym: zmiana 1 (torbiel złożona), opróżnienie torbieli  ze zmiany w sutku lewym: zmiana 1 (torbiel)\npilnie\n",
				"Wnioski: obraz łagodny\nWizyta kontrolna i inne uwagi: kontrola za rok\nLekarz kierujący: dr Nowak\n\nBadanie wykonał: dr Kowalska" })
			{
				// Each part is searched from where the previous one was found, so the order is
				// checked too.
				at = text.IndexOf(part, at);
				Assert.True(at >= 0, part);
			}
			// The first 15 characters are the bold examination name.
			render.RichTextBox.Select(0, 15);
			Assert.True(render.RichTextBox.SelectionFont.Bold);
		}

		[Fact]
		public void ReportLeavesOutRemovedBreastNonCystEmptyingAndEmptyFields()
		{
			PiersiModule module = new PiersiModule();
			PiersiControl c = (PiersiControl) module.Control;
			module.SetData();
			// Bit 0 of the right group's boxes marks that breast as removed.
			Box(c.Page2.PrawyBudowa, 0);
			c.Page7.ZmianyGrid.Rows.Add("zmiana lita", "");
			c.Page7.ZmianyGrid.Rows.Add("torbiel", "");
			module.GetData();
			module.SetData();
			Box(c.Page6.WskazaniaGroup, 6);
			// Opróżnienie is ticked on both left lesions, but the expected text names only lesion
			// 2, the torbiel.
			foreach (DataGridViewRow row in c.Page6.ZmianyLewyGrid.Rows)
				row.Cells[3].Value = true;
			module.GetData();
			string text = Report(module);
			Assert.Contains("Sutek prawy\n   sutek usunięty\nPrzewody mlekowe - sutek lewy\n   nieposzerzone\nDoły pachowe - lewy", text);
			Assert.Contains("\nWskazania: opróżnienie torbieli  ze zmiany w sutku lewym: zmiana 2 (torbiel)\n\nBadanie wykonał: ", text);
		}

		[Fact]
		public void RenderIndentsAfterSetMarginUntilResetMargin()
		{
			Render render = new Render();
			render.Write("A: ");
			// The margin taken here is 3, so 'c' is indented, and 'd', written after the reset, is
			// not.
			render.SetMargin();
			render.Write("b");
			render.NewLine();
			render.Write("c");
			render.NewLine();
			render.ResetMargin();
			render.Write("d");
			Assert.Equal("A: b\n   c\nd", render.RichTextBox.Text);
		}
	}
}
