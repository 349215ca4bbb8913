/*
 * Ties the report's page control to its data: the constructor pairs a new PiersiControl with an
 * initialized PiersiDataModule. GetData and SetData pass the control's pages to the data module as
 * one array, with Page6 placed after Page7 and Page8.
 */
namespace Lormebex.Piersi
{
	public class PiersiModule : AbstractModule
	{
		public PiersiModule()
		{
			this.Control = new PiersiControl();
			this.Data = new PiersiDataModule();
			this.Data.Initialize();
		}

		public override void GetData()
		{
			PiersiControl control = (PiersiControl) this.control;
			this.data.GetData(new System.Windows.Forms.Control[] {
				control.Page1,
				control.Page2,
				control.Page3,
				control.Page4,
				control.Page7,
				control.Page8,
				control.Page6,
				control.PageSuma
			});
		}

		public override void SetData()
		{
			PiersiControl control = (PiersiControl) this.control;
			this.data.SetData(new System.Windows.Forms.Control[] {
				control.Page1,
				control.Page2,
				control.Page3,
				control.Page4,
				control.Page7,
				control.Page8,
				control.Page6,
				control.PageSuma });
		}

		public override string ToString()
		{
			return "Sonomammografia";
		}

		/// <summary>
		/// The first child control is disposed and the data dropped; base.Dispose runs in finally
		/// even if that fails.
		/// </summary>
		public override void Dispose(bool disposing)
		{
			try
			{
				if(this.control.Controls != null && this.control.Controls.Count > 0)
				{
					this.control.Controls[0].Dispose();
				}
				this.data = null;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
