using System;

namespace Zallarex.iPhoneBE.SQL
{
	/// <summary>
	/// An appointment entry on the iPhone or iPod.
	/// </summary>
	public class Appointment
	{
		/// <summary>
		/// The appointment's description.
		/// </summary>
		public String Description;
		
		/// <summary>
		/// The appointment's location.
		/// </summary>
		public String Location;

		/// <summary>
		/// The appointment's summary.
		/// </summary>
		public String Summary;
		
		/// <summary>
		/// The appointment's start date.
		/// </summary>
		public DateTime Start;
		
		/// <summary>
		/// The appointment's end date.
		/// </summary>
		public DateTime End;
	}
}
