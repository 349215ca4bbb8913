/*
 * Shows a module's control above a preview button. The constructor fills the controls from the
 * data, and when the control is a TabControl, each tab change reads all pages back and refills
 * them, so a page built from another page's data stays current. Preview reads the controls, then
 * renders the data into a new window; closing the form disposes the module.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lormebex.Printing;

namespace Lormebex
{
	public class MainForm : Form
	{
		private readonly AbstractModule module;

		public MainForm(AbstractModule module)
		{
			this.module = module;
			Text = module.ToString();
			Size = new Size(900, 700);
			module.Control.Dock = DockStyle.Fill;
			Controls.Add(module.Control);
			Button podglad = new Button { Text = "Podgląd", Dock = DockStyle.Bottom };
			podglad.Click += (sender, e) => Podglad();
			Controls.Add(podglad);
			module.SetData();
			TabControl tabs = module.Control as TabControl;
			if (tabs != null)
				tabs.SelectedIndexChanged += (sender, e) =>
				{
					module.GetData();
					module.SetData();
				};
		}

		private void Podglad()
		{
			module.GetData();
			Render render = module.Data.FillRender(new Render());
			render.RichTextBox.Dock = DockStyle.Fill;
			// Clears the selection left on the last appended run and puts the caret at the start.
			render.RichTextBox.Select(0, 0);
			Form preview = new Form { Text = module.Data.NazwaBadania(), Size = new Size(700, 600) };
			preview.Controls.Add(render.RichTextBox);
			preview.Show(this);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			module.Dispose();
			base.OnFormClosed(e);
		}

		// pola tekstowe strony nazwane kluczami danych
		public static void GetDodDane(AbstractDataModule data, Control page)
		{
			foreach (TextBox box in page.Controls.OfType<TextBox>())
				data[box.Name] = box.Text;
		}

		public static void SetDodDane(AbstractDataModule data, Control page)
		{
			foreach (TextBox box in page.Controls.OfType<TextBox>())
				box.Text = data.GetString(box.Name);
		}
	}
}
