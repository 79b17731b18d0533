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
	}
}
