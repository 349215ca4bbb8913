/*
 * Pairs a UI control with a MainDataModule; subclasses implement GetData and SetData to copy
 * between them, and Dispose disposes the control, which must be set by then.
 */
using System;
using System.Windows.Forms;

namespace Lormebex
{
	public abstract class AbstractModule : IDisposable
	{
		protected Control control;
		protected MainDataModule data;

		public Control Control
		{
			get { return control; }
			set { control = value; }
		}

		public MainDataModule Data
		{
			get { return data; }
			set { data = value; }
		}

		public abstract void GetData();

		public abstract void SetData();

		public void Dispose()
		{
			Dispose(true);
		}

		public virtual void Dispose(bool disposing)
		{
			control.Dispose();
		}
	}
}
