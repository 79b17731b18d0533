namespace Zallarex.iPhoneBE.SQL.Contacts {
	/// <summary>An e-mail address.</summary>
	public class Email {
		/// <summary>
		/// User-recognisable name.
		/// </summary>
		public string Name;

		/// <summary>
		/// Address.
		/// </summary>
		public string Address;

		public Email(string name, string address) {
			Name = name;
			Address = address;
		}
	}
}
