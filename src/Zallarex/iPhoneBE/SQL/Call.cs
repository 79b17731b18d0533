using System;

namespace Zallarex.iPhoneBE.SQL
{
	/// <summary>
	/// A phone call made on the iPhone.
	/// </summary>
	public class Call
	{
		/// <summary>
		/// The person on the other end of the call.
		/// </summary>
		public String Actor;
		
		/// <summary>
		/// The date and time that the call started.
		/// </summary>
		public DateTime Start;
		
		/// <summary>
		/// The duration of the call.
		/// </summary>
		public TimeSpan Duration;
		
		/// <summary>
		/// Whether the call was incoming.
		/// </summary>
		public Boolean Incoming;
		
		/// <summary>
		/// Whether the call was connected (not rejected, no answer etc.).
		/// </summary>
		public Boolean Connected;
	}
}
