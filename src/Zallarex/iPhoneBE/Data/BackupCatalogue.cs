/*
 * Turns one backup folder into a catalogue of its regular files, keyed by hash, and reads the
 * device details and key-bag values from the folder's plists. The constructor fills the public
 * fields, the mFiles map and its key array mFileHashes. Every later lookup relies on these. The
 * Has methods search that array for fixed hashes. The Get methods use the firmware tests to pick a
 * hash and fetch it through GetFileByHash. The count methods run one SQL count through
 * AppleSqliteHelper and cache the result. The Dump methods copy a database to a temporary file,
 * pass it to SqliteSerialisationHelper and delete it afterwards. Equality, hashing and ordering
 * all go by Directory.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Zallarex.iPhoneBE.Rehomed;
using Zallarex.iPhoneBE.SQL;
using PelroBex.Util;
using Mono.Data.Sqlite;

namespace Zallarex.iPhoneBE.Data
{
    /// <summary>
    /// Describes one backup folder. The constructor reads the device details, key bag and file map;
    /// media lists and per-category counts are loaded lazily on first request and then reused.
    /// </summary>
    public class BackupCatalogue : IComparable
    {
        /// <summary>
        /// These identify backup files by hash name.
        /// </summary>
        public static readonly string LOCATION_CALLS_1 = "2b2b0084a1bc3a5ac8c27afdf14afb42c61a19ca";
        public static readonly string LOCATION_CALENDAR_1 = "2041457d5fe04d39d0ab481178355df6781e6858";
        public static readonly string LOCATION_CONTACTS_1 = "31bb7ba8914766d4ba40d6dfb6113c8b614be442";
        public static readonly string LOCATION_SMS = "3d0d7e5fb2ce288813306e4d4636395e047a3d28";
        public static readonly string LOCATION_CONTACTS = "31bb7ba8914766d4ba40d6dfb6113c8b614be442";
        public static readonly string LOCATION_CALENDAR = "2041457d5fe04d39d0ab481178355df6781e6858";
        public static readonly string LOCATION_NOTES = "740b7eaf93d6ea5d305e88bb349c8e9643f48c3b";
        public static readonly string LOCATION_NOTES_4 = "ca3bc056d4da0bbf88b5fb3be254f3b7147e639c";
        public static readonly string LOCATION_CALLS = "ff1324e6b949111b2fb449ecddb50c89c3699a78";
        public static readonly string LOCATION_CALLS_4 = "2b2b0084a1bc3a5ac8c27afdf14afb42c61a19ca";
        public static readonly string LOCATION_LOCDATA_4 = "4096c9ec676f2847dc283405900e284a7c815836";
        
        public DateTime LastBackup;
        public string DeviceType;
        public string DeviceSerial;
        public string DeviceName;
        public string DeviceFirmware;
        public string DeviceIMEI;
        public string Directory;
        public bool Successful;
        public bool Encrypted;
        public byte[] AuthData;
        public byte[] Data;
        public byte[] AuthSignature;
        /// <summary>
        /// Salt, Wpky and IterationCount are set only by the key-bag loop in the constructor. They
        /// stay null or 0 when Manifest.plist has no BackupKeyBag.
        /// </summary>
        public byte[] Salt;
        public byte[] Wpky;
        public int IterationCount;
        public string AuthVersion;
        /// <summary>
        /// Keys of mFiles, copied once at the end of the constructor. The Has methods search this
        /// array linearly, and GetFileCount returns its length.
        /// </summary>
        protected string[] mFileHashes;
        /// <summary>
        /// Maps file hash to BackupFile. The constructor creates it, so GetFiles rebuilds it from
        /// .mddata plists only if it has been set back to null.
        /// </summary>
        protected Dictionary<string, BackupFile> mFiles;
        /// <summary>
        /// The media lists stay null until their Get method first runs. After that the same list
        /// instance is returned and is never refreshed.
        /// </summary>
        protected List<BackupFile> mPhotoHashes;
        protected List<BackupFile> mRecordingHashes;
        protected List<BackupFile> mVideoHashes;
        protected List<BackupFile> mVoicemailHashes;
        /// <summary>
        /// The counts start at -1, meaning not yet computed. All count methods except
        /// GetLocationsCount store a value only after a successful query, so a failed query returns
        /// 0 and is retried on the next call.
        /// </summary>
        protected int mNotesCount;
        protected int mSmsCount;
        protected int mContactsCount;
        protected int mHistoryCount;
        protected int mCalendarCount;
        protected int mLocationsCount;

        /// <summary>
        /// Reads a backup folder: the device details from Info.plist, the encryption state and key
        /// bag from Manifest.plist, the outcome from Status.plist and the regular files listed in
        /// Manifest.mbdb.
        /// </summary>
        public BackupCatalogue(string folder)
        {
            // Manifest.mbdb is read before any plist, so an unreadable manifest is reported before
            // Info.plist is parsed.
            byte[] mbdb;

            Directory = folder;
            mNotesCount = mSmsCount = mContactsCount = mHistoryCount = mCalendarCount = mLocationsCount = -1;

            try
            {
                mbdb = File.ReadAllBytes(System.IO.Path.Combine(folder, "Manifest.mbdb"));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // Only I/O and access errors are wrapped here. Any other exception from the read
                // propagates unchanged.
                throw new InvalidMbdbException("its Manifest.mbdb could not be read: " + e.Message);
            }

            Dictionary<string, BType> info = BType.Load(System.IO.Path.Combine(folder, "Info.plist")).ValueAsDict();
            // Unlike the fields below, this line indexes the dictionary directly, so a missing
            // "Last Backup Date" throws KeyNotFoundException instead of giving null.
            LastBackup = (DateTime)info["Last Backup Date"].Value;
            // PListValue returns null for a missing key, and the string cast keeps it null. A
            // missing "Product Version" therefore leaves DeviceFirmware null, and the firmware
            // tests read its Length.
            DeviceName = (string)PListValue(info, "Device Name");
            DeviceType = (string)PListValue(info, "Product Type");
            DeviceSerial = (string)PListValue(info, "Serial Number");
            DeviceFirmware = (string)PListValue(info, "Product Version");
            DeviceIMEI = (string)PListValue(info, "IMEI");

            Dictionary<string, BType> manifest = BType.Load(System.IO.Path.Combine(folder, "Manifest.plist")).ValueAsDict();
            // true.Equals(object) holds only for a boxed bool true. A missing key, a false value
            // or a value of any other type gives false.
            Encrypted = true.Equals(PListValue(manifest, "IsEncrypted"));

            // The key bag is a run of tag (4 ASCII bytes), big-endian length (4 bytes) and value
            // entries: the bag's own header first, then each class key from its UUID tag on.
            byte[] bag = (byte[])PListValue(manifest, "BackupKeyBag");
            // wrap holds the WRAP value of the class key currently being read. It is reset at each
            // UUID so that a previous key's WRAP does not carry over.
            int wrap = 0;
            // pos + 8 <= Length guarantees the tag and length fit. Example: a 4-byte value at pos
            // 0 moves the next entry to pos 12.
            for (int pos = 0; bag != null && pos + 8 <= bag.Length; pos += 8 + ReadBigEndian(bag, pos + 4, 4))
            {
                string tag = System.Text.Encoding.ASCII.GetString(bag, pos, 4);
                // A length running past the end of the bag makes Array.Copy throw
                // ArgumentException. This loop sits outside the try below, so that exception is
                // not turned into InvalidMbdbException.
                byte[] value = new byte[ReadBigEndian(bag, pos + 4, 4)];
                Array.Copy(bag, pos + 8, value, 0, value.Length);

                if (tag == "UUID")
                    wrap = 0;
                else if (tag == "WRAP")
                    wrap = ReadBigEndian(value, 0, value.Length);
                else if (tag == "SALT")
                    Salt = value;
                else if (tag == "ITER")
                    IterationCount = ReadBigEndian(value, 0, value.Length);
                else if (tag == "WPKY" && Wpky == null && (wrap & 2) != 0)
                    Wpky = value;
            }

            // Status.plist is optional. Without it, Successful stays false.
            string status = System.IO.Path.Combine(folder, "Status.plist");
            if (File.Exists(status))
                Successful = "finished".Equals(PListValue(BType.Load(status).ValueAsDict(), "SnapshotState"));

            // The header must be the ASCII bytes "mbdb" followed by 5 and 0. The check runs after
            // the plists, so plist errors surface first.
            if (mbdb.Length < 6 || mbdb[0] != 'm' || mbdb[1] != 'b' || mbdb[2] != 'd' || mbdb[3] != 'b' || mbdb[4] != 5 || mbdb[5] != 0)
                throw new InvalidMbdbException("its Manifest.mbdb is not in the expected format.");

            mFiles = new Dictionary<string, BackupFile>();
            try
            {
                // Each record: domain, path, link target, data hash and encryption key strings,
                // then mode (2 bytes), inode (8), user and group (4 each), three times (4 each),
                // size (8), protection class (1) and a property count (1) with that many
                // name/value string pairs.
                for (int pos = 6; pos < mbdb.Length; )
                {
                    string domain = ReadMbdbString(mbdb, ref pos);
                    string path = ReadMbdbString(mbdb, ref pos);
                    // The link target, data hash and encryption key are read only to advance pos
                    // past them.
                    ReadMbdbString(mbdb, ref pos);
                    ReadMbdbString(mbdb, ref pos);
                    ReadMbdbString(mbdb, ref pos);
                    int mode = ReadBigEndian(mbdb, pos, 2);
                    // Skips 39 bytes: mode 2, inode 8, user 4, group 4, times 12, size 8 and
                    // protection class 1, leaving pos on the property count.
                    pos += 2 + 8 + 4 + 4 + 12 + 8 + 1;
                    // The count is one byte, from 0 to 255. Each property is a name and a value
                    // string, so twice that many strings are skipped.
                    int properties = mbdb[pos++];
                    for (int i = 0; i < properties * 2; i++)
                        ReadMbdbString(mbdb, ref pos);

                    // The mask keeps the POSIX file-type bits. Example: mode 0x81A4 gives 0x8000,
                    // a regular file, and is kept; 0x41ED gives 0x4000, a directory, and is
                    // skipped.
                    if ((mode & 0xF000) == 0x8000)
                    {
                        BackupFile file = BackupFile.LoadFromMbdbEntry(Directory, path, domain, DeviceFirmware);
                        // A second record with the same hash overwrites the first.
                        mFiles[file.GetHash()] = file;
                    }
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException)
            {
                // A truncated record makes the reads run past the array. That raises
                // IndexOutOfRangeException from indexing, or ArgumentOutOfRangeException from
                // GetString, which derives from ArgumentException.
                throw new InvalidMbdbException("its Manifest.mbdb is cut short or damaged.");
            }

            // The array follows the dictionary's enumeration order and is not updated if mFiles
            // changes later.
            mFileHashes = new string[mFiles.Count];
            mFiles.Keys.CopyTo(mFileHashes, 0);
        }

        private static object PListValue(Dictionary<string, BType> dict, string key)
        {
            // Returning null instead of throwing lets optional plist keys be read without a try
            // block.
            return dict.ContainsKey(key) ? dict[key].Value : null;
        }

        private static int ReadBigEndian(byte[] data, int offset, int count)
        {
            // Each byte is shifted in from the right. Example: 0x01 0x02 gives 0x0102 = 258. With
            // count 4 and a first byte of 0x80 or more, the int result is negative.
            int value = 0;
            for (int i = 0; i < count; i++)
                value = (value << 8) | data[offset + i];
            return value;
        }

        /// <summary>
        /// An mbdb string is a big-endian 16-bit length and that many UTF-8 bytes; the length
        /// 0xFFFF stands for an empty string.
        /// </summary>
        private static string ReadMbdbString(byte[] data, ref int pos)
        {
            int length = ReadBigEndian(data, pos, 2);
            pos += 2;
            // The sentinel is tested before any text bytes are consumed, so pos advances by only
            // 2. A length of 0 also yields "", through GetString. Example: 00 03 'a' 'b' 'c' gives
            // "abc" and moves pos by 5.
            if (length == 0xFFFF)
                return "";
            string value = System.Text.Encoding.UTF8.GetString(data, pos, length);
            pos += length;
            return value;
        }
        public static string GetBackupCataloguesPath()
        {
            // Builds the ApplicationData path plus Apple/MobileSync/Backup, with a trailing
            // separator.
            string dir = (String.Format("{0}{1}Apple{1}MobileSync{1}Backup{1}", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), System.IO.Path.DirectorySeparatorChar));

            if (!System.IO.Directory.Exists(dir))
            {
                // The home-folder Library path is tried only when the first path is missing and
                // the platform is Unix. It is returned without checking that it exists.
                if (PlatformHelper.IsUnix())
                {
                    string macOS = (String.Format("{1}{0}Library{0}Application Support{0}MobileSync{0}Backup{0}", System.IO.Path.DirectorySeparatorChar, Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
                    dir = macOS;
                }
            }

			return dir;
        }

        public bool NewerThan202()
		{
            // Pads DeviceFirmware with the tail of "1.0.0" up to five characters. Example: "3"
            // becomes "3.0.0" and "2.0" becomes "2.0.0". Characters 0, 2 and 4 are then compared
            // as single digits.
            string OSVer = "1.0.0";
			if (DeviceFirmware.Length < OSVer.Length)
				OSVer = DeviceFirmware + OSVer.Substring(DeviceFirmware.Length);
			else
				OSVer = DeviceFirmware;

			if (OSVer[0] > '2')
                return true;
			if (OSVer[0] == '2' && OSVer[2] > '0')
                return true;
			// Example: "2.0.3" reaches this line with '3' > '2', giving true. "2.0.2" gives false.
			if (OSVer[0] == '2' && OSVer[2] == '0')
                return OSVer[4] > '2';
			return false;
		}
		
		public bool NewerThan400()
		{
			string OSVer = "1.0.0";
			if (DeviceFirmware.Length < OSVer.Length)
				OSVer = DeviceFirmware + OSVer.Substring(DeviceFirmware.Length);
			else
				OSVer = DeviceFirmware;
			
            // Only the first character is tested, so "4.0" itself counts. Example: "4.1" gives
            // true and "3.1.3" gives false.
            return OSVer[0] >= '4';
		}

        public bool NewerThan201()
        {
            string OSVer = "1.0.0";
            if (DeviceFirmware.Length < OSVer.Length)
                OSVer = DeviceFirmware + OSVer.Substring(DeviceFirmware.Length);
            else
                OSVer = DeviceFirmware;

            if (OSVer[0] > '2')
                return true;
            if (OSVer[0] == '2' && OSVer[2] > '0')
                return true;
            // This is the same test as NewerThan202 with a threshold of '1'. Example: "2.0.2"
            // gives true here but false in NewerThan202.
            if (OSVer[0] == '2' && OSVer[2] == '0')
                return OSVer[4] > '1';
            return false;
        }

        public bool IsAuthSignatureValid()
        {
			return (StringHelper.ArrayIndexInArray(AuthSignature, BackupFile.SHA1.ComputeHash(Data), 0) == 0);
        }

        //load file from folder
        public BackupFile GetFileByHash(string hash)
        {
            // The constructor always sets mFiles, so this branch runs only if it has been set back
            // to null.
            if (!GetFilesIsReady())
            {
                Console.WriteLine("Failed in GetFileByHash - reloading files");
                GetFiles();
            }

            if (mFiles.ContainsKey(hash))
            {
                return mFiles[hash];
            }

            // Count methods catch this exception and return 0. The Dump methods let it propagate.
            throw new MissingPListBackupContentsException(String.Format("Unable to find {0} in backup contents, recovery plist may be empty", hash));
        }

        private string BuildFilename(string Hash)
        {
            if (NewerThan201())
            {
                // Both branches give Directory, a separator, the hash and ".mddata".
                return (String.Format("{0}{1}{2}.mddata", Directory, System.IO.Path.DirectorySeparatorChar, Hash));
            }
            else
            {
                return (String.Format("{0}{1}{2}.mddata", Directory, System.IO.Path.DirectorySeparatorChar, Hash));
            }
        }

        //returns all files
        public string[] GetFileHashes()
        {
            // Returns the internal array itself. A caller that changes it changes what the Has
            // methods find.
            return mFileHashes;
        }

        public bool GetFilesIsReady()
        {
            return mFiles != null;
        }

        public Dictionary<string, BackupFile> GetFiles()
        {
            if (mFiles != null)
                return mFiles;

            // mFiles is assigned before the loop. If an uncaught exception stops the loop, the
            // partial map stays in place and later calls return it.
            mFiles = new Dictionary<string, BackupFile>();

            String Filename;
            foreach (String Hash in this.GetFileHashes())
            {
                Filename = this.BuildFilename(Hash);
                try
                {
                    // Only the listed exception types are logged and skipped. Any other exception
                    // from LoadFromPList propagates.
                    mFiles.Add(Hash, BackupFile.LoadFromPList(Filename));
                }
                catch (EncryptedPListException)
                {
                    Console.WriteLine("U skipped a file as it was encrypted: " + Filename + " - There is no support for \"Encrypted\" plist files with the a90e493f4fa1c1fd4622a6c14b3f649fedbac312 file");
                }
                catch (InvalidPListException)
                {
                    Console.WriteLine("U skipped a file as it was invalid: " + Filename + " - Reason: PlistException");
                }
                catch (InvalidPListBackupException)
                {
                    Console.WriteLine("U skipped a file as it was invalid: " + Filename + " - Reason: InvalidPListBackupException");
                }
                catch (FileNotFoundException)
                {
                    Console.WriteLine("I couldn't find a file : " + Filename + " - Possible Consequences: The apps contents will not be stored on the computer. - Fix: make sure it is downloaded to your computer, if it isnt you need to redownload the backup from iTunes - Ignoring file and continuing");
                }
                catch (DirectoryNotFoundException)
                {
                    Console.WriteLine("The directory \"" + Filename + "\" could not be found. Check it exists - Possible Consequences: App will function incompletely - Fix: Redownload the iTunes backup. - Ignoring directory and attempting to continue");
                }
                catch (IOException e)
                {
                    Console.WriteLine("There was an error loading: " + Filename + " - Error: " + e.Message + " - Ignoring file and continueing");
                }
            }

            return mFiles;
        }

        public int GetFileCount()
        {
            // Counts the regular files taken from Manifest.mbdb, whether or not they load.
            return mFileHashes.Length;
        }

        //Returns any files that match photo criteria

        public List<BackupFile> GetPhotos()
        {
            if (mPhotoHashes != null)
            {
                return mPhotoHashes;
            }

            List<BackupFile> temp = new List<BackupFile>();
            foreach (BackupFile testingFile in GetFiles().Values)
            {
                // Names are lower-cased first, so matching ignores case. A name must contain one
                // of the first three substrings and also one of "jpg" or "fba". Example:
                // "Media/DCIM/100APPLE/IMG_0001.JPG" matches; a name with only "png" does not.
                if (
                    testingFile.Filename.ToLower().IndexOf("appledoubleheader") > -1 ||
                    testingFile.Filename.ToLower().IndexOf("dcim") > -1 ||
                    testingFile.Filename.ToLower().IndexOf("png") > -1
                   )
                {
                    if (
                        testingFile.Filename.ToLower().IndexOf("jpg") > -1 ||
                        testingFile.Filename.ToLower().IndexOf("fba") > -1
                    )
                    {
                        temp.Add(testingFile);
                    }
                }
            }
            // The result is cached on the first call, so changes to the file map afterwards are
            // not reflected.
            mPhotoHashes = temp;
            return mPhotoHashes;
        }

        public int GetPhotosCount()
        {
            return GetPhotos().Count;
        }

        [Obsolete("Implement me")]
        public List<BackupFile> GetApps()
        {
            return null;
        }

        public List<BackupFile> GetRecordings()
        {
            if (mRecordingHashes != null)
            {
                return mRecordingHashes;
            }

            List<BackupFile> temp = new List<BackupFile>();
            foreach (BackupFile testingFile in GetFiles().Values)
            {
                // Both substrings must appear anywhere in the lower-cased name, in any order.
                if (
                    testingFile.Filename.ToLower().IndexOf("media") > -1 &&
                    testingFile.Filename.ToLower().IndexOf("m4reminders") > -1
                   )
                {
                    temp.Add(testingFile);
                }
            }
            mRecordingHashes = temp;
            return mRecordingHashes;
        }

        public int GetRecordingsCount()
        {
            return GetRecordings().Count;
        }

        public List<BackupFile> GetVoicemail()
        {
            if (mVoicemailHashes != null)
            {
                return mVoicemailHashes;
            }

            List<BackupFile> temp = new List<BackupFile>();
            foreach (BackupFile testingFile in GetFiles().Values)
            {
                // Both substrings must appear anywhere in the lower-cased name.
                if (
                    testingFile.Filename.ToLower().IndexOf("voicemail") > -1 &&
                    testingFile.Filename.ToLower().IndexOf("sqlitedb") > -1
                   )
                {
                    temp.Add(testingFile);
                }
            }
            mVoicemailHashes = temp;

            return mVoicemailHashes;
        }

        public int GetVoicemailCount()
        {
            return GetVoicemail().Count;
        }

        public List<BackupFile> GetVideo()
        {
            if (mVideoHashes != null)
            {
                return mVideoHashes;
            }

            List<BackupFile> temp = new List<BackupFile>();
            foreach (BackupFile testingFile in GetFiles().Values)
            {
                // The match is by substring only: any name containing "mobile", "dcim" and "mov"
                // counts, so the camera roll's photos beside the videos are left out.
                if (
                    testingFile.Filename.ToLower().IndexOf("mobile") > -1 &&
                    testingFile.Filename.ToLower().IndexOf("dcim") > -1 &&
                    testingFile.Filename.ToLower().IndexOf("mov") > -1
                   )
                {
                    temp.Add(testingFile);
                }
            }
            // Cached like the other media lists. Later calls return this list without filtering
            // again.
            mVideoHashes = temp;
            return mVideoHashes;
        }

        public int GetVideoCount()
        {
            return GetVideo().Count;
        }

        //Database specific

        public int GetHistoryCount()
        {	
				if (mHistoryCount > -1)
					return mHistoryCount;
				
        if (this.HasHistory())
        {
			try {
					// QuickQuery returns rows of cells. [0][0] is the single count cell, which is
					// parsed as an int and cached.
					mHistoryCount = int.Parse(AppleSqliteHelper.QuickQuery(GetHistory(), "SELECT count(ROWID) as ROWID FROM call")[0][0]);
        			return mHistoryCount;
        		}
				catch(Zallarex.iPhoneBE.SQL.UnderlyingSqliteException e) {
					// Returning here skips the cache, so the next call queries again.
					return 0;
				}
				catch(MissingPListBackupContentsException e) {
					return 0;
				}
				catch(System.IO.IOException e) {
					return 0;				
				}
            }
            else
            {
                return 0;
            }
        }

        public int GetSmsCount()
        {
				if (mSmsCount > -1)
					return mSmsCount;
				
			if (this.HasSms())
            {
        			try {
					// Only rows whose version is not '0' and whose service is 'SMS' are counted.
					mSmsCount = int.Parse(AppleSqliteHelper.QuickQuery(GetSms(), "SELECT COUNT(*) as count FROM message WHERE version != '0' and service = 'SMS'")[0][0]);
        			return mSmsCount;
        		}
				catch(System.IO.IOException e) {
					return 0;				
				}		
				catch(Zallarex.iPhoneBE.SQL.UnderlyingSqliteException e) {
					return 0;
				}
				catch(MissingPListBackupContentsException e) {
					return 0;
				}
			}
			else
				return 0;
        }

        public int GetContactsCount()
        {
				if (mContactsCount > -1)
					return mContactsCount;
				
			if (this.HasContacts())
            {
					try {
						mContactsCount = int.Parse(AppleSqliteHelper.QuickQuery(GetContacts(), "SELECT count(ROWID) as count FROM ABPhoneLastFour")[0][0]);
						return mContactsCount;
					}
					catch(Zallarex.iPhoneBE.SQL.UnderlyingSqliteException e) {
						return 0;
					}
					catch(MissingPListBackupContentsException e) {
						return 0;
					}	
					catch(System.IO.IOException e) {
						return 0;				
					}
				}
			else
				return 0;
        }

        public int GetCalendarCount()
        {
				if (mCalendarCount > -1)
					return mCalendarCount;
				
			if (this.HasCalendar())
            {
					try {
						mCalendarCount = int.Parse(AppleSqliteHelper.QuickQuery(GetCalendar(), "SELECT count(ROWID) as count FROM CalendarItem")[0][0]);
						return mCalendarCount;
					}
					catch(Zallarex.iPhoneBE.SQL.UnderlyingSqliteException e) {
						return 0;
					}
					catch(MissingPListBackupContentsException e) {
						return 0;
					}	
					catch(System.IO.IOException e) {
						return 0;				
					}
				}
				else
					return 0;
        }

        public int GetNotesCount()
        {
            if (mNotesCount > -1)
                return mNotesCount;

            if (this.HasNotes())
            {
					try {
						// DeviceFirmware[0] >= '4' is the same test as NewerThan400, which
						// GetNotes uses, so the query matches the file layout chosen. Example:
						// firmware "4.2" counts Z_PK in ZNOTE.
						mNotesCount = int.Parse(AppleSqliteHelper.QuickQuery(GetNotes(), (DeviceFirmware[0] >= '4') ? "SELECT count(Z_PK) as count FROM ZNOTE" : "SELECT count(ROWID) as count FROM note")[0][0]);
						return mNotesCount;
					}
					catch(Zallarex.iPhoneBE.SQL.UnderlyingSqliteException e) {
						return 0;
					}
					catch(MissingPListBackupContentsException e) {
						return 0;
					}	
					catch(System.IO.IOException e) {
						return 0;				
					}
            }
            else
                return 0;
        }

        public int GetLocationsCount()
        {
            // Both counts start at 0, so a failed query adds nothing to the total.
            int cellLocationCount = 0;
            int cdmaLocationCount = 0;

            if (mLocationsCount > -1)
                return mLocationsCount;

            if (this.HasLocationData())
            {
                try {
					// This counts the table name used by one schema. On a backup with the other
					// schema it fails and leaves cellLocationCount at 0.
					cellLocationCount = int.Parse(AppleSqliteHelper.QuickQuery(GetLocationData(), "SELECT count(ROWID) as count FROM CellLocationCDMA")[0][0]);
			}
			catch(Zallarex.iPhoneBE.SQL.UnderlyingSqliteException e) {}
			catch(MissingPListBackupContentsException e) {}	
			catch(System.IO.IOException e) {}
			catch(SqliteException e) {
				cellLocationCount = 0;
			}

                // This second query runs whether or not the first one failed.
                try {
					cdmaLocationCount = int.Parse(AppleSqliteHelper.QuickQuery(GetLocationData(), "SELECT count(ROWID) as count FROM CDMALocation")[0][0]);
			}
			catch(Zallarex.iPhoneBE.SQL.UnderlyingSqliteException e) {}
			catch(MissingPListBackupContentsException e) {}	
			catch(System.IO.IOException e) {}
			catch(SqliteException e) {
				cdmaLocationCount = 0;
			}
            }

            // Unlike the other counts, this one is cached even when both queries fail or there is
            // no location data, so a 0 sticks. checked makes a sum above int.MaxValue throw
            // OverflowException.
            mLocationsCount = checked(cellLocationCount + cdmaLocationCount);

            return mLocationsCount;
        }

        [Obsolete("Implement me")]
        public bool HasVoicemail()
        {
            return false;
        }

        [Obsolete("Implement me")]
        public bool HasVideos()
        {
            return false;
        }

        [Obsolete("Implement me")]
        public bool HasPhotos()
        {
            return false;
        }

        //Database specific

        public bool HasCalendar()
        {
            // Tests only that a hash was listed in Manifest.mbdb, not that the file loads. Either
            // constant is accepted here, while GetCalendar asks for just one of them by firmware.
            return (Array.IndexOf(mFileHashes, LOCATION_CALENDAR) > -1 ||
                    Array.IndexOf(mFileHashes, LOCATION_CALENDAR_1) > -1);
        }

        public bool HasNotes()
        {
            return (Array.IndexOf(mFileHashes, LOCATION_NOTES) > -1 ||
                    Array.IndexOf(mFileHashes, LOCATION_NOTES_4) > -1);
        }

        public bool HasContacts()
        {
            return (
                Array.IndexOf(mFileHashes, LOCATION_CONTACTS) > -1 ||
                Array.IndexOf(mFileHashes, LOCATION_CONTACTS_1) > -1
                );
        }

        public bool HasSms()
        {
            return (Array.IndexOf(mFileHashes, LOCATION_SMS) > -1);
        }

        public bool HasHistory()
        {
            return (Array.IndexOf(mFileHashes, LOCATION_CALLS) > -1 ||
                    Array.IndexOf(mFileHashes, LOCATION_CALLS_4) > -1 ||
                    Array.IndexOf(mFileHashes, LOCATION_CALLS_1) > -1);
        }

        public bool HasLocationData()
        {
            return (Array.IndexOf(mFileHashes, LOCATION_LOCDATA_4) > -1);
        }

        /// <summary>
        /// If the hash chosen by firmware is not in mFiles, GetFileByHash throws
        /// MissingPListBackupContentsException, even when HasCalendar returned true.
        /// </summary>
        public BackupFile GetCalendar()
        {
            // Example: firmware "3.1.3" passes NewerThan202, so LOCATION_CALENDAR is fetched.
            return GetFileByHash((NewerThan202()) ? LOCATION_CALENDAR : LOCATION_CALENDAR_1);
        }

        public BackupFile GetNotes()
        {
            return GetFileByHash((NewerThan400()) ? LOCATION_NOTES_4 : LOCATION_NOTES);
        }

        public BackupFile GetContacts()
        {
            return GetFileByHash((NewerThan202()) ? LOCATION_CONTACTS : LOCATION_CONTACTS_1);
        }

        public BackupFile GetSms()
        {
            return GetFileByHash(LOCATION_SMS);
        }

        public BackupFile GetHistory()
        {
            // Example: firmware "3.0" is padded to "3.0.0". It fails NewerThan400 but passes
            // NewerThan202, so LOCATION_CALLS is used.
            if (NewerThan400())
                return GetFileByHash(LOCATION_CALLS_4);
            else
            {
                if (NewerThan202())
                    return GetFileByHash(LOCATION_CALLS);
                else
                    return GetFileByHash(LOCATION_CALLS_1);
            }
        }

        public BackupFile GetLocationData()
        {
            return GetFileByHash(LOCATION_LOCDATA_4);
        }

        //Export methods

        public void DumpSmsToCsv(String csv, int limit)
        {
            // A fresh GUID gives each call its own temporary path. The finally block deletes the
            // file even when the lookup or export throws, and File.Delete does not throw for a
            // file that was never written. The other Dump methods below follow the same steps.
            string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");

            try
            {
                BackupFile smsData = GetSms();

                smsData.WriteContents(filepath);

                SqliteSerialisationHelper.DumpSmsToCsv(csv, filepath, limit);
            }
            finally
            {
                File.Delete(filepath);
            }
        }

        public void DumpCalendarToIcal(String csv, int limit)
        {
            string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");
            try
            {
                BackupFile cData = GetCalendar();

                cData.WriteContents(filepath);

                SqliteSerialisationHelper.DumpCalendarToIcal(csv, filepath, limit);
            }
            finally
            {
                File.Delete(filepath);
            }
        }

        public void DumpCalendarToCsv(String csv, int limit)
        {
            string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");

            try
            {
                BackupFile cData = GetCalendar();

                cData.WriteContents(filepath);

                SqliteSerialisationHelper.DumpCalendarToCsv(csv, filepath, limit);
            }
            finally
            {
                File.Delete(filepath);
            }
        }

        public void DumpLocationDataToCsv(String csv, int limit)
        {
            string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");

            try
            {
                BackupFile lData = GetLocationData();

                lData.WriteContents(filepath);

                SqliteSerialisationHelper.DumpLocationDataToCsv(csv, filepath, limit);
            }
            finally
            {
                File.Delete(filepath);
            }
        }

        public void DumpLocationDataToKml(String csv, int limit)
        {
            string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");

            try
            {
                BackupFile lData = GetLocationData();

                lData.WriteContents(filepath);

                SqliteSerialisationHelper.DumpLocationDataToKml(csv, filepath, limit);
            }
            finally
            {
                File.Delete(filepath);
            }
        }

        public void DumpNotesToFolder(String folder, int limit)
        {
            string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");

            try
            {
                BackupFile nData = GetNotes();

                nData.WriteContents(filepath);

                // Unlike the other exports, this one also hands DeviceFirmware to the helper.
                SqliteSerialisationHelper.DumpNotesToFolder(folder, filepath, DeviceFirmware, limit);
            }
            finally
            {
                File.Delete(filepath);
            }
        }

        public void DumpContactsToVCard(String csv, int limit)
        {
            string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");

            try
            {
                BackupFile cData = GetContacts();

                cData.WriteContents(filepath);

                SqliteSerialisationHelper.DumpContactsToVCard(csv, filepath, limit);
            }
            finally
            {
                File.Delete(filepath);
            }
        }

        public void DumpContactsToVCards(String csv, int limit)
        {
            string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");

            try
            {
                BackupFile cData = GetContacts();

                cData.WriteContents(filepath);

                SqliteSerialisationHelper.DumpContactsToVCards(csv, filepath, limit);
            }
            finally
            {
                File.Delete(filepath);
            }
        }

        public void DumpContactsToCsv(String csv, int limit)
        {
            string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");

            try
            {
                BackupFile cData = GetContacts();

                cData.WriteContents(filepath);

                SqliteSerialisationHelper.DumpContactsToCsv(csv, filepath, limit);
            }
            finally
            {
                File.Delete(filepath);
            }
        }

        public void DumpHistoryToCsv(String csv, int limit)
        {
            string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".db");

            try
            {
                BackupFile cData = GetHistory();

                cData.WriteContents(filepath);

                SqliteSerialisationHelper.DumpHistoryToCsv(csv, filepath, limit);
            }
            finally
            {
                File.Delete(filepath);
            }
        }

        //Compare methods

        public override String ToString()
        {
            // ToShortDateString follows the current culture, so the text varies by machine.
            return LastBackup.ToShortDateString() + " - " + DeviceName;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The type must match exactly, so an instance of a subclass is never equal to a
            // BackupCatalogue.
            if (obj.GetType() != typeof(BackupCatalogue)) return false;
            return Equals((BackupCatalogue)obj);
        }

        public int CompareTo(object obj)
        {
            // A null obj throws NullReferenceException here.
            if (obj.GetType() == typeof(BackupCatalogue))
            {
                // Compares the other catalogue's Directory to this one's, which gives descending
                // order. Example: this "A" and other "B" give 1, so this sorts after other.
                return (((BackupCatalogue)obj).Directory.CompareTo(this.Directory));
            }
            else
            {
                // Other objects are compared by their ToString text, in the same reversed order.
                return (obj.ToString().CompareTo(this.ToString()));
            }
        }

        public bool Equals(BackupCatalogue other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares the two strings with case-sensitive ordinal equality, which matches
            // GetHashCode's use of Directory.
            return Equals(other.Directory, Directory);
        }

        public override int GetHashCode()
        {
            return (Directory != null ? Directory.GetHashCode() : 0);
        }
    }
}
