/*
 * Plain holder of address parts; every field is a string, null until set.
 */
namespace Zallarex.iPhoneBE.SQL
{
	public class Address
	{
		public string Name;
		public string Street;
		public string State;
		public string City;
		public string Country;
		public string CountryCode;
		public string Zip;
	}
}
