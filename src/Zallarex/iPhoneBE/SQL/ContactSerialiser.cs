/*
 * Reads contacts from an address-book SQLite database and writes them out as CSV or vCard 3.0
 * text. GetContacts reads each person row, then runs one more query per person for its
 * multi-valued entries (phones, e-mails, addresses, tags, URLs). For each address entry it calls
 * GetAddress, which runs one further query. The resulting Contact array is the input to ToCsv,
 * which writes a header and one fixed-column row per contact, and to ToVCard, which writes one
 * BEGIN/END block per contact. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using PelroBex.Util;
using Zallarex.iPhoneBE.SQL.Contacts;

namespace Zallarex.iPhoneBE.SQL
{
    public static class ContactSerialiser
    {
        /// <summary>
        /// Builds one Contact per abperson row, in the order people.Values enumerates them. A
        /// person with no multi-value rows still comes back, with empty lists.
        /// </summary>
        public static Contact[] GetContacts(string db)
        {
            List<Contact> contacts = new List<Contact>();
            // The selected columns are read by position below: 0 rowid, 1-3 first/last/middle, 4
            // prefix, 5 suffix, 6 nickname, 7-9 phonetic names, 10 organization, 13 birthday.
            Dictionary<int, string[]> people = AppleSqliteHelper.QuickQuery(db, "select rowid, first, last, middle, prefix, suffix, nickname, firstphonetic, lastphonetic, middlephonetic, organization, department, note, birthday from abperson");

            foreach (string[] row in people.Values)
            {
                // The rowid becomes the record_id used to fetch this person's multi-values.
                // int.Parse throws if it is not a number, which ends the whole read.
                int identifier = int.Parse(row[0]);
                string forename = row[1];
                string surname = row[2];
                string middlename = row[3];
                string title = row[4];
                string suffix = row[5];
                string nickname = row[6];
                string phonetic_first = row[7];
                string phonetic_last = row[8];
                string phonetic_middle = row[9];
                string company = row[10];
                // An empty or null birthday column stays empty. Otherwise the date from ParseDate
                // is stored as its ToString text rather than as a date.
                string birthday = StringHelper.NoNull(row[13]).Length != 0 ? AppleSqliteHelper.ParseDate(row[13], true).ToString() : "";

                Contact contact = new Contact(
                    forename, surname, middlename, title, suffix, nickname,
                    phonetic_first, phonetic_last, phonetic_middle, company,
                    birthday);

                // One query per person joins each multi-value to its label row. Its columns are 0
                // value, 1 label text, 2 property code, 3 record_id and 4 identifier.
                Dictionary<int, string[]> results = AppleSqliteHelper.QuickQuery(db, "SELECT ab.value, abl.value, abl.property, "
                    + "abl.record_id, abl.identifier FROM ABMultiValue ab JOIN ABMultiValueLabel "
                    + "abl ON ab.label_id = abl.rowid WHERE record_id = " + identifier);
                string label = null;

                foreach (string[] row1 in results.Values)
                {
                    // Angle brackets are stripped and the label is lower-cased, so "<Home>" is
                    // stored as "home". ToVCard later upper-cases this label to use it as a TYPE.
                    label = row1[1].Replace("<", "").Replace(">", "").ToLower();
                    // The property code picks the list: 3 phone, 4 email, 5 address, 46 tag, 23
                    // URL.
                    switch (row1[2])
                    {
                        case "3":
                            contact.Telephones.Add(new Telephone(label, row1[0]));
                            break;
                        case "4":
                            contact.Emails.Add(new Email(label, row1[0]));
                            break;
                        case "5":
                            // An address row with an empty fourth column is dropped. Otherwise
                            // that column is parsed as the parent id for GetAddress's entry
                            // lookup.
                            if (StringHelper.NoNull(row1[3]).Length > 0)
                            {
                                int k = int.Parse(row1[3]);
                                contact.Addresses.Add(GetAddress(label, k, db));
                            }
                            break;
                        case "46":
                            contact.Tags.Add(new Tag(label, row1[0]));
                            break;
                        case "23":
                            contact.Urls.Add(new Url(label, row1[0]));
                            break;
                        // Codes not listed above are printed to the console and kept as tags, so
                        // the value still ends up on the contact.
                        default:
                            Console.WriteLine(string.Format("Unhandled property {0} ({1}): {2}", row1[2], label, row1[0]));
                            contact.Tags.Add(new Tag(label, row1[0]));
                            break;
                    }
                }
                contacts.Add(contact);
            }
            return contacts.ToArray();
        }

        /// <summary>
        /// Gathers the key/value entries under one address parent id. Entries whose value is the
        /// literal text '(null)' are filtered out in SQL. Keys are compared in lower case, unknown
        /// keys are ignored, and a repeated key keeps the last value read. With no rows the address
        /// still comes back, with only Name set.
        /// </summary>
        private static Address GetAddress(string label, int parentId, string db)
        {
            Address address = new Address();
            address.Name = label;
            Dictionary<int, string[]> results = AppleSqliteHelper.QuickQuery(db, "SELECT ab.value, abk.value FROM ABMultiValueEntry ab JOIN ABMultiValueEntryKey abk ON ab.key = abk.rowid WHERE parent_id = " + parentId + " AND ab.value != '(null)'");

            foreach (string[] row in results.Values)
            {
                switch (row[1].ToLower())
                {
                    case "street":
                        address.Street = row[0];
                        break;

                    case "city":
                        address.City = row[0];
                        break;

                    case "state":
                        address.State = row[0];
                        break;

                    case "zip":
                        address.Zip = row[0];
                        break;

                    case "country":
                        address.Country = row[0];
                        break;

                    case "countrycode":
                        address.CountryCode = row[0];
                        break;
                }
            }
            return address;
        }

        /// <summary>
        /// Writes a header row, then one row per contact. The 28 values written per contact follow
        /// the header's column order, so a new column needs both a header entry and a WriteCsvItem
        /// call at the same position.
        /// </summary>
        public static string ToCsv(Contact[] contacts)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Title,First Name,Middle Name,Last Name,Suffix,Nickname,Company,Department,Job Title,Notes,Birthday,");
            sb.Append("iPhone,Telephone,Home Fax,Work Fax,Work Pager,Work Mobile,Mobile,Pager,Web Page,Tags,E-mail Address,");
            sb.Append("Street,City,State,Postal Code,Country,Country Code\n");

            foreach (Contact contact in contacts)
            {
                AppleSqliteHelper.WriteCsvItem(sb, contact.Title);
                AppleSqliteHelper.WriteCsvItem(sb, contact.Forename);
                AppleSqliteHelper.WriteCsvItem(sb, contact.Middlename);
                AppleSqliteHelper.WriteCsvItem(sb, contact.Surname);
                AppleSqliteHelper.WriteCsvItem(sb, contact.Suffix);
                AppleSqliteHelper.WriteCsvItem(sb, contact.Nickname);
                AppleSqliteHelper.WriteCsvItem(sb, contact.Company);
                AppleSqliteHelper.WriteCsvItem(sb, contact.Department);
                AppleSqliteHelper.WriteCsvItem(sb, contact.JobTitle);
                AppleSqliteHelper.WriteCsvItem(sb, contact.Note);
                AppleSqliteHelper.WriteCsvItem(sb, contact.Birthday);
                // Only telephones looked up under these eight names reach the CSV; numbers under
                // other labels are left out.
                AppleSqliteHelper.WriteCsvItem(sb, contact.GetTelephoneIfPresent("iPhone"));
                AppleSqliteHelper.WriteCsvItem(sb, contact.GetTelephoneIfPresent("Telephone"));
                AppleSqliteHelper.WriteCsvItem(sb, contact.GetTelephoneIfPresent("HomeFAX"));
                AppleSqliteHelper.WriteCsvItem(sb, contact.GetTelephoneIfPresent("WorkFAX"));
                AppleSqliteHelper.WriteCsvItem(sb, contact.GetTelephoneIfPresent("WorkPager"));
                AppleSqliteHelper.WriteCsvItem(sb, contact.GetTelephoneIfPresent("WorkMobile"));
                AppleSqliteHelper.WriteCsvItem(sb, contact.GetTelephoneIfPresent("Mobile"));
                AppleSqliteHelper.WriteCsvItem(sb, contact.GetTelephoneIfPresent("Pager"));
                // Only the first URL, and below it the first e-mail, fill their single columns; an
                // empty list writes null.
                AppleSqliteHelper.WriteCsvItem(sb, contact.Urls.Count == 0 ? null : contact.Urls[0].Uri);
                // All tags, including the unknown properties GetContacts turned into tags, are
                // joined with ';' into one cell. For example, tags "a" and "b" give "a;b".
                string[] tags = new string[contact.Tags.Count];
                int i = 0;

                foreach (Tag tag in contact.Tags)
                {
                    tags[i++] = tag.Data;
                }
                AppleSqliteHelper.WriteCsvItem(sb, StringHelper.Join(tags, ";"));
                AppleSqliteHelper.WriteCsvItem(sb, contact.Emails.Count == 0 ? null : contact.Emails[0].Address);
                // Each row carries one address. When GetMostSignificantAddress returns null, all
                // six address columns are written as null.
                Address address = contact.GetMostSignificantAddress();
                AppleSqliteHelper.WriteCsvItem(sb, address == null ? null : address.Street);
                AppleSqliteHelper.WriteCsvItem(sb, address == null ? null : address.City);
                AppleSqliteHelper.WriteCsvItem(sb, address == null ? null : address.State);
                AppleSqliteHelper.WriteCsvItem(sb, address == null ? null : address.Zip);
                AppleSqliteHelper.WriteCsvItem(sb, address == null ? null : address.Country);
                AppleSqliteHelper.WriteCsvItem(sb, address == null ? null : address.CountryCode);
                // Swaps the row's last character for a newline so the row ends the way the header
                // does. The header alone keeps the builder non-empty here.
                if (sb.Length > 0)
                {
                    sb.Remove(sb.Length - 1, 1).Append('\n');
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gives the same output as the array form called with one element.
        /// </summary>
        public static string ToVCard(Contact contact)
        {
            return ToVCard(new[] { contact });
        }

        /// <summary>
        /// Concatenates one vCard 3.0 block per contact. Each property line is prefixed with CRLF,
        /// and each block is closed by END:VCARD and CRLF. An empty array gives an empty string.
        /// </summary>
        public static string ToVCard(Contact[] contacts)
        {
            StringBuilder sb = new StringBuilder();

            foreach (Contact contact in contacts)
            {
                sb.Append("BEGIN:VCARD\r\nVERSION:3.0");
                // NICKNAME, N and TITLE lines are written even when their values are empty.
                sb.AppendFormat("\r\nNICKNAME;CHARSET=UTF-8:{0}", StringHelper.Escape(contact.Nickname));
                // The five name parts are formatted with ';' first and escaped as one string;
                // Escape leaves ';' alone, so the separators stay as they are.
                sb.AppendFormat("\r\nN;CHARSET=UTF-8:{0}", StringHelper.Escape(string.Format("{0};{1};{2};{3};{4}", contact.Surname, contact.Forename, contact.Middlename, contact.Title, contact.Suffix)));
                sb.AppendFormat("\r\nTITLE;CHARSET=UTF-8:{0}", StringHelper.Escape(contact.JobTitle));
                if (StringHelper.NoNull(contact.Birthday).Length > 0)
                {
                    // The stored birthday is the date text GetContacts made; BDAY takes it as an
                    // ISO 8601 date.
                    sb.AppendFormat("\r\nBDAY:{0}", DateTime.Parse(contact.Birthday).ToString("yyyy-MM-dd"));
                }

                foreach (Address address in contact.Addresses)
                {
                    // The address type is the stored label upper-cased, e.g. "home" gives
                    // TYPE=HOME. Street, city, state and zip are escaped together, as on the N
                    // line, after two empty leading components. Country and CountryCode are not
                    // written.
                    sb.AppendFormat("\r\nADR;TYPE={0};CHARSET=UTF-8:;;{1};;",
                        StringHelper.NoNull(address.Name).ToUpper(),
                        StringHelper.Escape(string.Format("{0};{1};{2};{3}", address.Street, address.City, address.State, address.Zip)));
                }

                foreach (Email email in contact.Emails)
                {
                    // A named e-mail gets its upper-cased label as a second TYPE after INTERNET. A
                    // null or empty name gives INTERNET alone.
                    if (StringHelper.NoNull(email.Name).Length != 0)
                    {
                        sb.AppendFormat("\r\nEMAIL;TYPE=INTERNET;TYPE={0}:{1}", StringHelper.NoNull(email.Name).ToUpper(), email.Address);
                    }
                    else
                    {
                        sb.AppendFormat("\r\nEMAIL;TYPE=INTERNET:{0}", email.Address);
                    }
                }

                // Tracks whether this card already has a CELL line; it is reset for each contact.
                bool have_cell = false;

                foreach (Telephone phone in contact.Telephones)
                {
                    string param = StringHelper.NoNull(phone.Name).ToUpper();
                    // Any label containing MOBILE counts as CELL, and only the first CELL number
                    // keeps that type. For example, labels "mobile" then "workmobile" give
                    // TYPE=CELL then TYPE=WORK.
                    if (param.IndexOf("MOBILE") >= 0)
                    {
                        param = "CELL";
                    }
                    if (param == "CELL")
                    {
                        if (!have_cell)
                            have_cell = true;
                        else
                            param = "WORK";
                    }

                    sb.AppendFormat("\r\nTEL;TYPE={0}:{1}", param, phone.Number);
                }

                foreach (Url url in contact.Urls)
                {
                    sb.AppendFormat("\r\nURL:{0}", url.Uri);
                }

                // ORG and NOTE are always written, after the phones and URLs, even when empty.
                sb.AppendFormat("\r\nORG;CHARSET=UTF-8:{0}", StringHelper.Escape(contact.Company));
                sb.AppendFormat("\r\nNOTE;CHARSET=UTF-8:{0}", StringHelper.Escape(contact.Note));
                sb.Append("\r\nEND:VCARD\r\n");
            }

            return sb.ToString();
        }
    }
}
