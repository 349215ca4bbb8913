/*
 * Turns stored choice numbers into text: single choices are 1-based positions with 0 for none, and
 * multi-choices are masks where bit i picks item i. The Piersi arrays are the option lists, and
 * their order fixes the stored numbers.
 */
using System.Linq;

namespace Lormebex.Common
{
	public static class Strings
	{
		// tekst wyboru numer value (od 1), "" gdy nic nie wybrano
		public static string GetString(int value, string[] strings)
		{
			return value == 0 ? "" : strings[value - 1];
		}

		// teksty, ktorych bit 1 << i jest ustawiony w masce
		public static string GetCombination(int mask, string[] strings)
		{
			// E.g. mask 0x4D (bits 0, 2, 3 and 6) on WSKAZANIA_2 joins items 1, 3, 4 and 7.
			return string.Join(", ", strings.Where((text, i) => (mask & 1 << i) != 0));
		}

		public static class Piersi
		{
			public static readonly string[] BUDOWA = { "tłuszczowa", "gruczołowo-tłuszczowa", "gruczołowa" };
			public static readonly string[] SUTEK = { "nieposzerzone", "poszerzone" };
			public static readonly string[] DOLY_PACHOWE = { "bez zmian", "powiększone węzły chłonne" };
			public static readonly string[] TYP_ZMIANY = { "zmiana lita", "zmiana lita o cechach podejrzanych", "zmiana torbielowato-lita", "torbiel złożona", "torbiel" };
			public static readonly string[] SKORA = { "prawidłowa", "pogrubiała", "zaciągnięta", "inna" };
			public static readonly string[] WSKAZANIA_2 = { "mammografia", "rezonans magnetyczny", "biopsja cienkoigłowa", "biopsja gruboigłowa", "konsultacja chirurgiczna", "kontrolne USG", "opróżnienie torbieli" };
		}
	}
}
