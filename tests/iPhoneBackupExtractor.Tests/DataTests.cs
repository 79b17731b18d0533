using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using BackupBuilder;
using Xunit;
using Zallarex.iPhoneBE.Data;
using Zallarex.iPhoneBE.Data.Crypt;

namespace iPhoneBackupExtractor.Tests
{
	/// <summary>Backup folders (jobs 2, 4, 5, 6, 13) and plist files (job 16).</summary>
	public class DataTests
	{
		static readonly string[][] Databases = {
			new[] { "HomeDomain", "Library/SMS/sms.db" },
			new[] { "HomeDomain", "Library/AddressBook/AddressBook.sqlitedb" },
			new[] { "HomeDomain", "Library/Calendar/Calendar.sqlitedb" },
			new[] { "HomeDomain", "Library/Notes/notes.sqlite" },
			new[] { "WirelessDomain", "Library/CallHistory/call_history.db" },
			new[] { "RootDomain", "Library/Caches/locationd/consolidated.db" },
		};

		// Jobs 2 and 4: a backup folder is listed by date and device name, loads its device
		// details, and each database of an iOS 6 backup is found and counted.
		[Fact]
		public void BackupLoadsWithDeviceDetailsAndCounts()
		{
			using (var t = new TestFolder())
			{
				var c = new BackupCatalogue(Backups.Build(t.Path));
				Assert.Equal(Backups.LastBackup.ToShortDateString() + " - " + Backups.DeviceName, c.ToString());
				Assert.Equal(new[] { Backups.ProductType, Backups.SerialNumber, Backups.Firmware, Backups.Imei },
					new[] { c.DeviceType, c.DeviceSerial, c.DeviceFirmware, c.DeviceIMEI });
				Assert.True(c.Successful);
				Assert.False(c.Encrypted);
				Assert.Equal(
					new[] { Backups.SmsCount, Backups.ContactsCount, Backups.CalendarCount, Backups.CallsCount, Backups.NotesCount, Backups.LocationsCount },
					new[] { c.GetSmsCount(), c.GetContactsCount(), c.GetCalendarCount(), c.GetHistoryCount(), c.GetNotesCount(), c.GetLocationsCount() });
			}
		}

		// Manifest.mbdb: each regular file is keyed by the SHA-1 of "domain-path"; folders are skipped.
		[Fact]
		public void MbdbKeysRegularFilesByHashAndSkipsFolders()
		{
			using (var t = new TestFolder())
			{
				var c = new BackupCatalogue(Backups.Build(t.Path));
				var expected = Databases.Concat(Backups.Media).Select(f => Backups.FileHash(f[0], f[1])).OrderBy(h => h);
				Assert.Equal(expected, c.GetFileHashes().OrderBy(h => h));
				Assert.Equal(expected, c.GetFiles().Keys.OrderBy(h => h));
			}
		}

		// A folder that is no backup: FormMain skips it by its InvalidMbdbException.
		[Theory]
		[InlineData(-1)]    // no Manifest.mbdb
		[InlineData(4)]     // shorter than its header
		[InlineData(60)]    // cut short inside a record
		public void FolderWithoutReadableMbdbThrowsInvalidMbdb(int keepBytes)
		{
			using (var t = new TestFolder())
			{
				string mbdb = Path.Combine(Backups.Build(t.Path), "Manifest.mbdb");
				if (keepBytes < 0)
					File.Delete(mbdb);
				else
					File.WriteAllBytes(mbdb, File.ReadAllBytes(mbdb).Take(keepBytes).ToArray());
				Assert.Throws<InvalidMbdbException>(() => new BackupCatalogue(Path.GetDirectoryName(mbdb)));
			}
		}

		// Jobs 5 and 6: an encrypted backup shows as encrypted; its password verifies, another does not.
		[Theory]
		[InlineData(Backups.Password, true)]
		[InlineData("not the password", false)]
		public void EncryptedBackupVerifiesOnlyItsPassword(string password, bool verifies)
		{
			using (var t = new TestFolder())
			{
				var c = new BackupCatalogue(Backups.Build(t.Path, Backups.Password));
				Assert.True(c.Encrypted);
				Assert.Equal(verifies, VerifyiPhoneBackupPassword.Verify(c, password));
			}
		}

		// Job 13 behind the licence, and the media name rules: each list picks its one file of
		// Backups.Media, and RestorationHelper writes it under the chosen folder at its backup path.
		[Theory]
		[InlineData(0)]   // photos
		[InlineData(1)]   // videos
		[InlineData(2)]   // voice memos
		[InlineData(3)]   // voicemail
		public void MediaListPicksItsFileAndRestoreWritesItUnderTheFolder(int media)
		{
			var lists = new Func<BackupCatalogue, List<BackupFile>>[] { c => c.GetPhotos(), c => c.GetVideo(), c => c.GetRecordings(), c => c.GetVoicemail() };
			using (var t = new TestFolder())
			{
				var catalogue = new BackupCatalogue(Backups.Build(t.Path));
				BackupFile file = Assert.Single(lists[media](catalogue));
				Assert.Equal(Backups.Media[media][1], file.Filename);
				string restore = t.Sub("restored");
				Directory.CreateDirectory(restore);
				RestorationHelper.RestoreFile(file, restore);
				Assert.Equal(Backups.MediaContent, File.ReadAllBytes(Path.Combine(restore, Backups.Media[media][1])));
			}
		}

		// Restore refuses a path that leaves the folder and never overwrites an existing file.
		[Theory]
		[InlineData("../outside.jpg", false)]
		[InlineData("Media/DCIM/100APPLE/IMG_0001.JPG", true)]
		public void RestoreRefusesPathsOutsideTheFolderAndExistingFiles(string name, bool exists)
		{
			using (var t = new TestFolder())
			{
				string dir = Backups.Build(t.Path), restore = t.Sub("restored");
				File.WriteAllBytes(Path.Combine(dir, Backups.FileHash("CameraRollDomain", name)), Backups.MediaContent);
				string target = Path.GetFullPath(Path.Combine(restore, name));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				Directory.CreateDirectory(restore);
				if (exists)
					File.WriteAllText(target, "kept");
				BackupFile file = BackupFile.LoadFromMbdbEntry(dir, name, "CameraRollDomain", Backups.Firmware);
				Assert.Throws<RestorationException>(() => RestorationHelper.RestoreFile(file, restore));
				if (exists)
					Assert.Equal("kept", File.ReadAllText(target));
				else
					Assert.False(File.Exists(target));
			}
		}

		// Job 16: binary and XML plists load and show as XML in the viewer, written on a machine
		// whose numbers take a decimal comma; that XML is a plist that loads back the same. An
		// integer object that two keys share reads the same for both.
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void PlistLoadsAndShowsAsXmlThatLoadsBack(bool binary)
		{
			using (var t = new TestFolder())
			{
				string file = t.Sub("test.plist");
				if (binary)
					Backups.WriteBinaryPlist(file);
				else
					Backups.WriteXmlPlist(file);
				BType plist = BType.Load(file);
				Dictionary<string, BType> dict = plist.ValueAsDict();
				CultureInfo culture = Thread.CurrentThread.CurrentCulture;
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				string xml;
				try { xml = BTypeXmlSerialiser.ToXml(plist); }
				finally { Thread.CurrentThread.CurrentCulture = culture; }
				Assert.Equal(Backups.PlistEntries.Length + (binary ? Backups.PlistSharedIntegerKeys.Length : Backups.PlistTypedEntries.Count), dict.Count);
				foreach (string[] e in Backups.PlistEntries)
				{
					Assert.Equal(e[1], dict[e[0]].Value);
					Assert.Contains(">" + e[0] + "<", xml);
					Assert.Contains(">" + e[1] + "<", xml);
				}
				if (binary)
					Assert.All(Backups.PlistSharedIntegerKeys, k => Assert.Equal((ulong)Backups.PlistSharedInteger, dict[k].Value));
				Func<object, string> text = v => v is byte[] ? Convert.ToBase64String((byte[])v) : Convert.ToString(v, CultureInfo.InvariantCulture);
				Dictionary<string, BType> back = BTypeXmlLoader.Load(Encoding.UTF8.GetBytes(xml.Replace("utf-16", "utf-8"))).ValueAsDict();
				Assert.Equal(dict.Keys.Select(k => k + "=" + text(dict[k].Value)), back.Keys.Select(k => k + "=" + text(back[k].Value)));
			}
		}

		// The date helper's midnight: today's date with no time left, down to the tick.
		[Fact]
		public void NowNoTimeComponentIsTodaysMidnight()
		{
			Assert.Equal(DateTime.Today, PelroBex.Util.DateHelper.NowNoTimeComponent());
		}

		// Job 16's error path: a file that is no plist gives the InvalidPListException FormMain catches.
		[Theory]
		[InlineData("just some text")]
		[InlineData("<?xml version=\"1.0\"?><plist version=\"1.0\"><dict><key>a</key>")]
		[InlineData("<?xml version=\"1.0\"?><plist version=\"1.0\"><dict><key>a</key></dict></plist>")]
		[InlineData("<?xml version=\"1.0\"?><plist version=\"1.0\"><dict><key>a</key><widget/></dict></plist>")]
		public void NonPlistThrowsInvalidPList(string content)
		{
			using (var t = new TestFolder())
			{
				string file = t.Sub("bad.plist");
				File.WriteAllText(file, content);
				Assert.Throws<InvalidPListException>(() => BType.Load(file));
			}
		}
	}
}
