// Stand-in for the sign-in that this program does not have: the current user is the system's user.
using System;

namespace Lormebex
{
	public class User
	{
		/// <summary>
		/// Read once, when the type is first used. Podpis never changes afterwards.
		/// </summary>
		public static readonly User Current = new User { Podpis = Environment.UserName };

		public string Podpis { get; private set; }
	}
}
