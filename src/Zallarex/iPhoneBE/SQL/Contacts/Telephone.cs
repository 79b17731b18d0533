namespace Zallarex.iPhoneBE.SQL.Contacts {
	/// <summary>A telephone number.</summary>
	public class Telephone {
		/// <summary>
		/// User-recognisable name.
		/// </summary>
		public string Name;

		/// <summary>
		/// Number.
		/// </summary>
		public string Number;

		public Telephone(string name, string number) {
			Name = name;
			Number = number;
		}
	}
}
