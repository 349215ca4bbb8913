/*
 * Single-choice modules: the 1-based position of the checked RadioButton in a group is stored
 * under one key and printed as the matching text from the list the subclass passes in.
 */
using System.Windows.Forms;
using Lormebex.Common;
using Lormebex.Printing;

namespace Lormebex.Piersi
{
	// jeden wybor z grupy przyciskow, drukowany tekstem z listy
	public abstract class WyborDataModule : AbstractDataModule
	{
		public static readonly string WYBOR_KEY = "wybor";
		private readonly string[] strings;

		protected WyborDataModule(string[] strings)
		{
			this.strings = strings;
		}

		/// <summary>
		/// Defaults to the first option, which SetData then checks.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			base[WYBOR_KEY] = 1;
		}

		public override void GetData(Control control)
		{
			// With no button checked this stores 0, which prints an empty line.
			base[WYBOR_KEY] = GetRadioData(control);
		}

		public override void SetData(Control control)
		{
			SetRadioData(WYBOR_KEY, control);
		}

		public override Render FillRender(Render render)
		{
			render.Write(Strings.GetString(GetInt(WYBOR_KEY), strings));
			render.NewLine();
			return render;
		}
	}

	// przewody mlekowe jednego sutka
	public class SutekDataModule : WyborDataModule
	{
		public SutekDataModule() : base(Strings.Piersi.SUTEK)
		{
		}
	}

	public class DolyPachoweDataModule : WyborDataModule
	{
		public DolyPachoweDataModule() : base(Strings.Piersi.DOLY_PACHOWE)
		{
		}
	}
}
