/*
 * Binds data keys to controls and copies values in either direction, Get into the module and Set
 * back, walking entries in registration order. The registered Type picks the form: string copies
 * Text, RadioButton a 1-based choice, CheckBox a bit mask over the group's boxes, and any other
 * type hands the control to the nested module stored under the key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Lormebex
{
	// powiazanie kluczy modulu danych z kontrolkami
	public class DataMap
	{
		private readonly AbstractDataModule data;
		private readonly List<Tuple<string, Control, Type>> entries = new List<Tuple<string, Control, Type>>();

		public DataMap(AbstractDataModule data)
		{
			this.data = data;
		}

		public void Register(string key, Control control, Type type)
		{
			entries.Add(Tuple.Create(key, control, type));
		}

		public void Get()
		{
			foreach (var entry in entries)
			{
				if (entry.Item3 == typeof(string))
					data[entry.Item1] = entry.Item2.Text;
				else if (entry.Item3 == typeof(RadioButton))
					data[entry.Item1] = data.GetRadioData(entry.Item2);
				else if (entry.Item3 == typeof(CheckBox))
					data[entry.Item1] = CheckBoxes(entry.Item2).Select((box, i) => box.Checked ? 1 << i : 0).Sum();
				else
					((AbstractDataModule) data[entry.Item1]).GetData(entry.Item2);
			}
		}

		public void Set()
		{
			foreach (var entry in entries)
			{
				if (entry.Item3 == typeof(string))
					entry.Item2.Text = data.GetString(entry.Item1);
				else if (entry.Item3 == typeof(RadioButton))
					data.SetRadioData(entry.Item1, entry.Item2);
				else if (entry.Item3 == typeof(CheckBox))
				{
					// Bit i sets the i-th CheckBox, the reverse of Get's sum of 1 << i; e.g. mask
					// 5 checks the first and third boxes.
					int mask = data.GetInt(entry.Item1), bit = 1;
					foreach (CheckBox box in CheckBoxes(entry.Item2))
					{
						box.Checked = (mask & bit) != 0;
						bit <<= 1;
					}
				}
				else
					((AbstractDataModule) data[entry.Item1]).SetData(entry.Item2);
			}
		}

		private static IEnumerable<CheckBox> CheckBoxes(Control group)
		{
			return group.Controls.OfType<CheckBox>();
		}
	}
}
