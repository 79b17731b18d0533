/*
 * Loads a SQLite ADO.NET provider by reflection, Mono.Data.Sqlite on Unix and System.Data.SQLite
 * otherwise, and runs read-only queries whose rows come back as string arrays keyed by row order.
 * GetSqliteConnectionType serves both the availability check and QuickQuery; the BackupFile
 * overload first writes the backup's contents to a temporary file and queries that. Provider
 * errors are told apart by exception type name, since the provider is not referenced at compile
 * time. The rest are CSV field writers and a converter from Apple timestamps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using System.Globalization;
using Zallarex.iPhoneBE.Data;

namespace Zallarex.iPhoneBE.SQL
{
	public static class AppleSqliteHelper
	{
		/// <summary>
		/// Stands for the phone's owner in the sender or recipient column.
		/// </summary>
		public const string OMITTED_ADDRESS_TEXT = "Me";

		public static string GetPertinentDll()
		{
			if (Zallarex.iPhoneBE.Rehomed.PlatformHelper.IsUnix())
				return "Mono.Data.Sqlite.dll";
			else
				return "System.Data.SQLite.dll";
		}

		private static string GetPertinentAssembly()
		{
			if (Zallarex.iPhoneBE.Rehomed.PlatformHelper.IsUnix())
				return "Mono.Data.Sqlite";
			else
				return "System.Data.SQLite";
		}

		private static Type GetSqliteConnectionType()
		{
			Assembly sqliteAssembly = null;

			try
			{
				// Tries the DLL beside the running assembly first; on any failure it loads by
				// assembly name, and returns null if that fails too.
				sqliteAssembly = Assembly.LoadFrom(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + GetPertinentDll());
			} catch (Exception)
			{
				try { sqliteAssembly = Assembly.Load(GetPertinentAssembly()); } catch (Exception) { return null; }
			}

			try
			{
				// Returns null if the type name is absent from the assembly; the catch also maps
				// exceptions to null.
				return sqliteAssembly.GetType(
					(Zallarex.iPhoneBE.Rehomed.PlatformHelper.IsUnix())
					? "Mono.Data.Sqlite.SqliteConnection"
					: "System.Data.SQLite.SQLiteConnection");
			} catch (Exception)
			{
				return null;
			}
		}

		public static bool IsPertinentDllAvailable()
		{
			return (GetSqliteConnectionType() != null);
		}

		public static Dictionary<int, string[]> QuickQuery(BackupFile plist, string query)
		{
			// A fresh GUID name keeps calls apart; the finally deletes the file even when the
			// query throws.
			string filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".plist");

			plist.WriteContents(filename);

			try
			{
				return QuickQuery(filename, query);
			}
			finally
			{
				File.Delete(filename);
			}
		}

		public static Dictionary<int, string[]> QuickQuery(string db, string query)
		{
			// Keys run 0, 1, 2, … in the order the reader returns rows.
			Dictionary<int, string[]> rows = new Dictionary<int, string[]>();
			int rowIndex = 0;

			Type theType = GetSqliteConnectionType();

			if (theType == null)
				throw new UnderlyingSqliteException("Plugin not loaded");

			// CreateInstance calls the provider's constructor that takes a connection string; the
			// connection is opened read-only.
			using (System.Data.IDbConnection conn = (System.Data.IDbConnection)theType.InvokeMember("",
				BindingFlags.CreateInstance,
				null, null, new object[] { "Data Source=" + db + ";Read Only=True;"}))
			{
				try
				{
					conn.Open();

				}
				catch (Exception ex)
				{
					// Only the provider's SQLiteException is wrapped; other exceptions rethrow
					// unchanged.
					if (string.Equals(ex.GetType().Name, "SQLiteException", StringComparison.OrdinalIgnoreCase))
						throw new UnderlyingSqliteException("Error opening file. File could be corrupt.", ex);
					else
						throw;
				}

				System.Data.IDbCommand comm = conn.CreateCommand();
				comm.CommandText = query;

				try
				{
					using (System.Data.IDataReader reader = comm.ExecuteReader())
					{
						while (reader.Read())
						{
							List<string> row = new List<string>();

							for (int i = 0; i < reader.FieldCount; i++)
							{ 
								// Each field is tried as GetValue().ToString(), then on
								// FormatException as GetInt32, and a field whose type name is
								// "null" becomes an empty string; anything else rethrows the cast
								// error.
								try
								{
									row.Add(reader.GetValue(i).ToString());
								} catch (FormatException)
								{
									try
									{
										row.Add(reader.GetInt32(i).ToString());

									}
									catch (InvalidCastException)
									{
										if (reader.GetDataTypeName(i) == "null")
											row.Add("");
										else
										{
											throw;
										}
									}
								}
							}

							rows.Add(rowIndex++, row.ToArray());
						}
					}
				} catch (Exception ex)
				{
					if (string.Equals(ex.GetType().Name, "SQLiteException", StringComparison.OrdinalIgnoreCase))
						throw new UnderlyingSqliteException("Error parsing sqlite query. Maybe the table doesn't exist.", ex);
					else
						throw;
				} finally
				{
					comm.Dispose();
				}

				// Close runs only on success; otherwise the using block disposes the connection.
				conn.Close();
			}

			return rows;
		}

		/// <summary>
		/// Each WriteCsvItem overload appends one double-quoted field followed by a comma, so every
		/// field, the last included, ends with a comma.
		/// </summary>
		public static void WriteCsvItem(StringBuilder builder, TimeSpan span)
		{
			builder.Append('\"').Append(span.ToString()).Append('\"').Append(',');
		}

		public static void WriteCsvItem(StringBuilder builder, bool flag)
		{
			builder.Append('\"').Append(flag ? "yes" : "no").Append('\"').Append(',');
		}

		public static void WriteCsvItem(StringBuilder builder, DateTime date)
		{
			// Both parts follow the current culture, so output varies by locale.
			builder.Append('\"').Append(date.ToLongDateString()).Append(' ').Append(date.ToShortTimeString()).Append('\"').Append(',');
		}

		public static void WriteCsvItem(StringBuilder builder, string item)
		{
			// Embedded quotes are doubled per CSV: say "hi" becomes "say ""hi""",.
			builder.Append('\"').Append(
				PelroBex.Util.StringHelper.NoNull(item).Replace("\"", "\"\"")
				 ).Append('\"').Append(',');
		}

		/// <summary>
		/// Reads seconds since 2001-01-01 when start2001 is set, else since 1970-01-01; e.g.
		/// "86400" with start2001 gives 2001-01-02 00:00. Float style accepts fractions and
		/// exponents, and any parse or range failure returns DateTime.MinValue.
		/// </summary>
		public static DateTime ParseDate(string appleDate, bool start2001)
		{
			try
			{
				decimal dateSeconds = decimal.Parse(appleDate, NumberStyles.Float);
				DateTime baseDate;

				if (start2001)
					baseDate = new DateTime(2001, 1, 1, 0, 0, 0);
				else
					baseDate = new DateTime(1970, 1, 1, 0, 0, 0);

				// The decimal is cast to double because AddSeconds takes a double.
				return baseDate.AddSeconds((double)dateSeconds);
			}
			catch (Exception)
			{
				return DateTime.MinValue;
			}
		}
	}
}
