/*
 * Keeps one module's values in a string-keyed store that subclasses fill with defaults in
 * Initialize, copy to and from controls in GetData and SetData, and turn into report text in
 * FillRender. The array overloads call the per-control virtuals in array order. The radio helpers
 * number a group's RadioButton children from 1, with 0 meaning none is checked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lormebex.Printing;

namespace Lormebex
{
	public abstract class AbstractDataModule
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();
		protected string name;

		/// <summary>
		/// Reading a key that was never set throws KeyNotFoundException; setting a key overwrites
		/// its value.
		/// </summary>
		public object this[string key]
		{
			get { return values[key]; }
			set { values[key] = value; }
		}

		public virtual void Initialize()
		{
			values.Clear();
		}

		public virtual DataMap GetDataMap(Control control)
		{
			return new DataMap(this);
		}

		public virtual void GetData(Control control)
		{
		}

		public virtual void SetData(Control control)
		{
		}

		public void GetData(Control[] controls)
		{
			foreach (Control control in controls)
				GetData(control);
		}

		public void SetData(Control[] controls)
		{
			foreach (Control control in controls)
				SetData(control);
		}

		public virtual Render FillRender(Render render)
		{
			return render;
		}

		public string GetString(string key)
		{
			return (string) this[key];
		}

		public int GetInt(string key)
		{
			return (int) this[key];
		}

		public bool Empty(string value)
		{
			return string.IsNullOrWhiteSpace(value);
		}

		public bool EmptyVal(string key)
		{
			return Empty(GetString(key));
		}

		// numer (od 1) zaznaczonego przycisku w grupie, 0 gdy zaden
		public int GetRadioData(Control group)
		{
			return group.Controls.OfType<RadioButton>().ToList().FindIndex(radio => radio.Checked) + 1;
		}

		/// <summary>
		/// Checks only the button whose 1-based position equals the stored number, e.g. 2 checks
		/// the second; 0, or a number past the last button, clears them all.
		/// </summary>
		public void SetRadioData(string key, Control group)
		{
			int number = 0;
			foreach (RadioButton radio in group.Controls.OfType<RadioButton>())
				radio.Checked = ++number == GetInt(key);
		}
	}
}
