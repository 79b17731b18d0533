/*
 * Reads location rows from a SQLite database file through AppleSqliteHelper.QuickQuery, turns them
 * into Location records, and renders those records as CSV or XML text. The three reader methods
 * share one shape: run a single query, parse column 0 as a date and columns 1 and 2 as latitude
 * and longitude, and absorb a SQLite error only when its inner message contains a given text.
 * GetLocations chains two of those readers. ToCsv and ToKml accept any Location array, such as
 * that result, and keep no state between calls.
 */
namespace Zallarex.iPhoneBE.SQL {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Mutable record that the readers fill completely, with 0 in any coordinate that failed to
    /// parse.
    /// </summary>
    public class Location {
        public DateTime Timestamp;
        public decimal Latitude;
        public decimal Longitude;
    }

    public static class LocationSerialiser {
        /// <summary>
        /// Each row the query returns must have at least three columns: date, latitude, longitude.
        /// </summary>
        public static Location[] GetLocationsUS(string db) {
            List<Location> locations = new List<Location>();

            try {
                // Rows are taken from the dictionary's Values, so the int keys play no part in the
                // result.
                Dictionary<int, string[]> queryResults = AppleSqliteHelper.QuickQuery(db, StringEncryption.StringDecoder.Decode(54236));
                foreach (string[] row in queryResults.Values) {
                    string sLat = row[1];
                    decimal latitude;
                    // On failure TryParse leaves 0, so "" or "n/a" yields latitude 0 and the row
                    // is still added; parsing follows the current culture.
                    decimal.TryParse(sLat, out latitude); // Ignore any parse errors.

                    string sLong = row[2];
                    decimal longitude;
                    decimal.TryParse(sLong, out longitude); // Ignore any parse errors.

                    // The timestamp comes from AppleSqliteHelper.ParseDate on column 0, which runs
                    // after both coordinates have been parsed.
                    locations.Add(new Location {
                        Timestamp = AppleSqliteHelper.ParseDate(row[0], true),
                        Latitude = latitude,
                        Longitude = longitude
                    });
                }
            } catch (UnderlyingSqliteException e) {
                // A SQLite error is absorbed only if it has an inner exception whose message
                // contains the decoded text; every other case rethrows.
                if (e.InnerException != null) {
                    if (e.InnerException.Message.IndexOf(StringEncryption.StringDecoder.Decode(54358)) == -1) {
                        throw e;
                    }
                } else {
                    throw e;
                }
            } catch (Mono.Data.Sqlite.SqliteException e) {
                if (e.InnerException != null) {
                    if (e.InnerException.Message.IndexOf(StringEncryption.StringDecoder.Decode(54388)) == -1) {
                        throw e;
                    }
                } else {
                    throw e;
                }
            }
            // When an error is absorbed, this returns whatever rows were added before it, possibly
            // none.
            return locations.ToArray();
        }

        /// <summary>
        /// Works exactly like GetLocationsUS, differing only in the query text and the error texts
        /// it tolerates.
        /// </summary>
        public static Location[] GetLocationsIntl(string db) {
            List<Location> locations = new List<Location>();

            try {
                Dictionary<int, string[]> queryResults = AppleSqliteHelper.QuickQuery(db, StringEncryption.StringDecoder.Decode(54418));

                foreach (string[] row in queryResults.Values) {
                    string sLat = row[1];
                    decimal latitude;
                    decimal.TryParse(sLat, out latitude); // Ignore any parse errors.

                    string sLong = row[2];
                    decimal longitude;
                    decimal.TryParse(sLong, out longitude); // Ignore any parse errors.

                    locations.Add(new Location {
                        Timestamp = AppleSqliteHelper.ParseDate(row[0], true),
                        Latitude = latitude,
                        Longitude = longitude
                    });
                }
            } catch (UnderlyingSqliteException e) {
                if (e.InnerException != null) {
                    if (e.InnerException.Message.IndexOf(StringEncryption.StringDecoder.Decode(54532)) == -1) {
                        throw e;
                    }
                } else {
                    throw e;
                }
            } catch (Mono.Data.Sqlite.SqliteException e) {
                if (e.InnerException != null) {
                    if (e.InnerException.Message.IndexOf(StringEncryption.StringDecoder.Decode(54562)) == -1) {
                        throw e;
                    }
                } else {
                    throw e;
                }
            }
            return locations.ToArray();
        }

        /// <summary>
        /// Works exactly like GetLocationsUS, differing only in the query text and the error texts
        /// it tolerates.
        /// </summary>
        public static Location[] GetLocationsWiFi(string db) {
            List<Location> locations = new List<Location>();

            try {
                Dictionary<int, string[]> queryResults = AppleSqliteHelper.QuickQuery(db, StringEncryption.StringDecoder.Decode(54592));

                foreach (string[] row in queryResults.Values) {
                    string sLat = row[1];
                    decimal latitude;
                    decimal.TryParse(sLat, out latitude); // Ignore any parse errors.

                    string sLong = row[2];
                    decimal longitude;
                    decimal.TryParse(sLong, out longitude); // Ignore any parse errors.

                    locations.Add(new Location {
                        Timestamp = AppleSqliteHelper.ParseDate(row[0], true),
                        Latitude = latitude,
                        Longitude = longitude
                    });
                }
            } catch (UnderlyingSqliteException e) {
                if (e.InnerException != null) {
                    if (e.InnerException.Message.IndexOf(StringEncryption.StringDecoder.Decode(54706)) == -1) {
                        throw e;
                    }
                } else {
                    throw e;
                }
            } catch (Mono.Data.Sqlite.SqliteException e) {
                if (e.InnerException != null) {
                    if (e.InnerException.Message.IndexOf(StringEncryption.StringDecoder.Decode(54736)) == -1) {
                        throw e;
                    }
                } else {
                    throw e;
                }
            }
            return locations.ToArray();
        }

        /// <summary>
        /// Both queries run against the same file, with Intl rows placed before US rows.
        /// GetLocationsWiFi results are not included. An error that either reader rethrows escapes
        /// here, and nothing is returned.
        /// </summary>
        public static Location[] GetLocations(string db) {
            List<Location> locations = new List<Location>();
            locations.AddRange(GetLocationsIntl(db));
            locations.AddRange(GetLocationsUS(db));

            return locations.ToArray();
        }

        public static string ToCsv(Location[] locations) {
            StringBuilder sb = new StringBuilder();
            // The header text is written once, before any rows, so an empty array yields only the
            // header.
            sb.Append(StringEncryption.StringDecoder.Decode(54766));

            foreach (Location location in locations) {
                // ToUniversalTime leaves Utc values unchanged and converts Local or Unspecified
                // ones from the machine's time zone.
                AppleSqliteHelper.WriteCsvItem(sb, location.Timestamp.ToUniversalTime());
                // Invariant formatting keeps '.' as the decimal mark, so 51.5m is written as
                // "51.5" even under a comma culture.
                AppleSqliteHelper.WriteCsvItem(sb, location.Latitude.ToString(CultureInfo.InvariantCulture));
                AppleSqliteHelper.WriteCsvItem(sb, location.Longitude.ToString(CultureInfo.InvariantCulture));
                // Replaces the last character written for this row with '\n', so each location
                // ends on its own line.
                if (sb.Length > 0) {
                    sb.Remove(sb.Length - 1, 1).Append('\n');
                }
            }

            return sb.ToString();
        }

        public static string ToKml(Location[] locations) {
            MemoryStream stream = new MemoryStream();
            // Encoding.UTF8 makes the writer emit a byte-order mark at the start of the stream.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, Encoding.UTF8);
            xmlTextWriter.Formatting = Formatting.Indented;
            xmlTextWriter.WriteStartDocument();
            // The second argument sets the namespace URI on the root element.
            xmlTextWriter.WriteStartElement(StringEncryption.StringDecoder.Decode(54840), StringEncryption.StringDecoder.Decode(54850));

            xmlTextWriter.WriteStartElement(StringEncryption.StringDecoder.Decode(54914));
            // Writes one element per location, in array order.
            for (int i = 0; i < locations.Length; ++i) {
                Location location = locations[i];
                xmlTextWriter.WriteStartElement(StringEncryption.StringDecoder.Decode(54934));
                {
                    xmlTextWriter.WriteElementString(StringEncryption.StringDecoder.Decode(54956), string.Format(StringEncryption.StringDecoder.Decode(54982), location.Timestamp));
                    xmlTextWriter.WriteStartElement(StringEncryption.StringDecoder.Decode(55032));
                    // Longitude is passed before latitude, and both use invariant formatting.
                    xmlTextWriter.WriteElementString(StringEncryption.StringDecoder.Decode(55046), string.Format(StringEncryption.StringDecoder.Decode(55072), location.Longitude.ToString(CultureInfo.InvariantCulture), location.Latitude.ToString(CultureInfo.InvariantCulture)));
                    xmlTextWriter.WriteEndElement();
                }
                xmlTextWriter.WriteEndElement();
            }
            // Closes the container element opened before the loop. The next WriteEndElement closes
            // the root element.
            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            // The writer buffers its output, so without Flush the stream could be empty or
            // incomplete when it is read back.
            xmlTextWriter.Flush();
            // Rewinds to the start; otherwise ReadToEnd would begin at the end and return an empty
            // string.
            stream.Position = 0;
            // A StreamReader created this way detects the UTF-8 byte-order mark and drops it from
            // the returned string.
            StreamReader streamReader = new StreamReader(stream);
            string returnString = streamReader.ReadToEnd();
            // The writer, stream and reader are closed only after the text has been copied into
            // returnString.
            xmlTextWriter.Close();
            stream.Close();
            streamReader.Close();

            return returnString;
        }
    }
}
