namespace Zallarex.iPhoneBE.SQL.Contacts {
	/// <summary>A tag.</summary>
	public class Tag {
		/// <summary>
		/// User-recognisable name.
		/// </summary>
		public string Name;

		/// <summary>Contact's data.</summary>
		public string Data;

		public Tag(string name, string data) {
			Name = name;
			Data = data;
		}
	}
}
