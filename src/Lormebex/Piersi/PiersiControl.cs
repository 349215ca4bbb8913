/*
 * Tab control holding the breast-exam pages, each docked to fill its tab. Page6, which lists the
 * lesions entered on Page7 and Page8, is added after them at index 6, so it comes later than its
 * field order suggests.
 */
using System.Windows.Forms;

namespace Lormebex.Piersi
{
	public class PiersiControl : TabControl
	{
		public Page1 Page1 = new Page1();
		public Page2 Page2 = new Page2();
		public Page3 Page3 = new Page3();
		public Page4 Page4 = new Page4();
		public Page7 Page7 = new Page7();
		public Page8 Page8 = new Page8();
		public Page6 Page6 = new Page6();
		public PageSuma PageSuma = new PageSuma();

		public PiersiControl()
		{
			AddPage("Dane", Page1);
			AddPage("Budowa", Page2);
			AddPage("Przewody mlekowe", Page3);
			AddPage("Doły pachowe", Page4);
			AddPage("Zmiany - sutek lewy", Page7);
			AddPage("Zmiany - sutek prawy", Page8);
			AddPage("Skóra, BI-RADS, wskazania", Page6);
			AddPage("Podsumowanie", PageSuma);
		}

		private void AddPage(string title, Control page)
		{
			TabPage tab = new TabPage(title);
			page.Dock = DockStyle.Fill;
			tab.Controls.Add(page);
			TabPages.Add(tab);
		}
	}
}
