using System;

namespace Zallarex.iPhoneBE.SQL.Contacts {
	/// <summary>An URL.</summary>
	public class Url {
		/// <summary>
		/// User-recognisable name.
		/// </summary>
		public string Name;

		/// <summary>
		/// URI.
		/// </summary>
		public string Uri;

		public Url(string name, string uri) {
			Name = name;
			Uri = uri;
		}
	}
}
