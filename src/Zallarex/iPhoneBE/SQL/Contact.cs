using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using PelroBex.Util;
using Zallarex.iPhoneBE.SQL.Contacts;

namespace Zallarex.iPhoneBE.SQL
{
	/// <summary>
	/// Represents a contact from the iPhone's address book.
	/// </summary>
	public class Contact
	{
		public const string TELEPHONE_WORK = "work";
		public const string TELEPHONE_HOME = "home";
		public const string TELEPHONE_PAGER = "pager";
		public const string TELEPHONE_MOBILE = "mobile";

		/// <summary>
		/// The contact's title (Mr. etc.)
		/// </summary>
		public string Title;

		/// <summary>
		/// The contact's forename
		/// </summary>
		public string Forename;

		/// <summary>
		/// The contact's middle name
		/// </summary>
		public string Middlename;

		/// <summary>
		/// The contact's surname
		/// </summary>
		public string Surname;

		/// <summary>
		/// The contact's suffix (Jr. etc.)
		/// </summary>
		public string Suffix;

		/// <summary>
		/// The contact's nickname
		/// </summary>
		public string Nickname;

		/// <summary>
		/// The company the contact works for.
		/// </summary>
		public string Company;

		/// <summary>
		/// The department the contact works in.
		/// </summary>
		public string Department;

		/// <summary>
		/// The job title the contact has.
		/// </summary>
		public string JobTitle;

		/// <summary>
		/// A note about the contact.
		/// </summary>
		public string Note;

		/// <summary>
		/// The contact's Emails.
		/// </summary>
		public List<Email> Emails;

		/// <summary>
		/// The contacts telephone numbers.
		/// </summary>
		public List<Telephone> Telephones;

		/// <summary>
		/// The contact's websites.
		/// </summary>
		public List<Url> Urls;

		/// <summary>
		/// The contact's addresses.
		/// </summary>
		public List<Address> Addresses;

		/// <summary>
		/// The contact's tags.
		/// </summary>
		public List<Tag> Tags;

		/// <summary>
		/// The birthday of the contact. NOTE: this is not actually a Date, possibly for support of approximate birthdays (Easter, the ides of March).
		/// </summary>
		public string Birthday;

		/// <summary>
		/// Makes a contact with no numbers, e-mails, websites, addresses or tags yet. The phonetic names are not kept.
		/// </summary>
		public Contact(string forename, string surname, string middlename, string title, string suffix, string nickname, string phoneticFirst, string phoneticLast, string phoneticMiddle, string company, string birthday)
		{
			Forename = forename;
			Surname = surname;
			Middlename = middlename;
			Title = title;
			Suffix = suffix;
			Nickname = nickname;
			Company = company;
			Birthday = birthday;
			Emails = new List<Email>();
			Telephones = new List<Telephone>();
			Urls = new List<Url>();
			Addresses = new List<Address>();
			Tags = new List<Tag>();
		}

		/// <summary>
		/// Renders a contact as a string.
		/// </summary>
		override public string ToString()
		{
			// A non-empty nickname takes priority; otherwise the parts are joined with no space
			// between Surname, Suffix and Company, and null parts appear as empty text.
			if (StringHelper.NoNull(Nickname).Length > 0)
				return Nickname;
			else
				return string.Format("{0} {1} {2}{3}{4}", Title, Forename, Surname, Suffix, Company);
		}

		/// <summary>
		/// Attempts to get a specified telephone number for the Contact. Possible keys can be found as static members in the Contact class.
		/// </summary>
		public string GetTelephoneIfPresent(string key)
		{
			// Returns the first telephone whose Name matches, case ignored (the labels are stored
			// lower-cased); returns null when none does.
			foreach (Telephone t in Telephones)
			{
				if (string.Equals(t.Name, key, StringComparison.OrdinalIgnoreCase))
				{
					return t.Number;
				}
			}

			return null;
		}

		public Address GetMostSignificantAddress()
		{
			// The first address in the list counts as the most significant; an empty list gives
			// null.
			if (Addresses.Count == 0)
				return null;

			return Addresses[0];
		}

		public bool HasNumber(string number)
		{
			// Both sides are compared in their cleaned form, so two numbers that differ only in
			// prefix or punctuation but share their last seven digits count as equal.
			number = CleanNumber(number);

			foreach (Telephone telephone in Telephones)
			{
				if (number.Equals(CleanNumber(telephone.Number)))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns a basic cleaned telephone number to assist in comparison of telephone numbers across serialisers.
		/// </summary>
		public static string CleanNumber(string number)
		{
			// Removes parentheses, hyphens, spaces and plus signs; other characters are kept.
			number = numberCleaningRegex.Replace(number, "");

			// "001" becomes "1"; for example "0014155551234" becomes "14155551234".
			if (number.StartsWith("001"))
			{
				number = "1" + number.Substring(3, number.Length - 3);
			}

			//If greater than 7 characters long, show the last seven characters.
			if (number.Length > 7)
			{
				// "14155551234" gives "5551234". Numbers of seven characters or fewer are returned
				// whole.
				return number.Substring(number.Length - 7, 7);
			}

			return number;
		}

		private static readonly Regex numberCleaningRegex = new Regex("[\\(\\)\\- \\+]*");
	}
}
