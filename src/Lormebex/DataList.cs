using System.Collections.Generic;

namespace Lormebex
{
	// lista modulow danych numerowana od 1
	public class DataList : List<AbstractDataModule>
	{
		/// <summary>
		/// list[1] is the first element. Code that holds this as a List&lt;AbstractDataModule&gt;
		/// still gets 0-based indexing.
		/// </summary>
		public new AbstractDataModule this[int index]
		{
			get { return base[index - 1]; }
		}
	}
}
