/*
 * Represents one file entry in a phone backup, built either from a plist file or from an mbdb
 * entry. A plist entry may wrap a second binary plist held as bytes, which is parsed recursively.
 * An mbdb entry points to a data file named by a SHA-1 hash inside the backup folder. An entry's
 * data is held in memory when the plist carried it, and otherwise read from the Source path on
 * disk. The constructor may prefix Filename according to the domain but keeps the raw name, which
 * GetHash re-hashes and checks against Source's file name. All hashing goes through one shared
 * static SHA1 instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using System.Security.Cryptography;
using PelroBex.Util;

namespace Zallarex.iPhoneBE.Data
{
    public struct BackupFile
    {
        /// <summary>
        /// A single hashing instance shared by every Hash call, across all entries.
        /// </summary>
        public static readonly SHA1Managed SHA1 = new SHA1Managed();

        /// <summary>
        /// The filename exactly as passed to the constructor, before any domain-based prefix is
        /// added; GetHash hashes this value, not Filename.
        /// </summary>
        private string originalFilename;

        /// <summary>
        /// The filename after the constructor has applied any domain-dependent prefix.
        /// </summary>
        public string Filename;

        // File contents
        private byte[] Contents;

        /// <summary>
        /// Read from the plist when its key is present; false when the key is absent and for every
        /// mbdb entry.
        /// </summary>
        public bool Greylist;

        public string Version;

        public string Domain;

        /// <summary>
        /// Null for mbdb entries and when the plist lacks the key.
        /// </summary>
        public string StorageVersion;

        /// <summary>
        /// The original file in the backup folder it was taken from.
        /// </summary>
        public string Source;

        /// <summary>
        /// Load from file in a plist
        /// </summary>
        /// <param name="plistFilename"></param>
        /// <returns></returns>
        public static BackupFile LoadFromPList(string plistFilename)
        {
            // The plist path also becomes Source, so GetHash later checks this path's file name
            // against the computed hash.
            return BackupFile.FromBTypeWithError(BType.Load(plistFilename), plistFilename);
        }

        public static BackupFile LoadFromMbdbEntry(string folder, string filename, string domain, string version)
        {
            // Here contents is a suffix for the data file's name, not file data; it is kept only
            // when version equals a second fixed string.
            string contents = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44658);

            if (version != fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44676))
            {
                contents = "";
            }

            // The path is the folder, the platform separator, the lowercase hex hash, then the
            // suffix, which may be empty.
            String hashed = string.Format("{0}{1}{2}{3}", folder, Path.DirectorySeparatorChar, BackupFile.Hash(domain, filename), contents);

            // No in-memory contents, so GetContents and WriteContents read the data file at the
            // hashed path stored as Source.
            return new BackupFile(filename, null, false, version, domain, null, hashed);
        }

        /// <summary>
        /// Returns the lowercase hex SHA-1 of UTF-8 bytes; for one fixed domain only the filename
        /// is hashed, otherwise "domain-filename", so domain "D" and file "f" hash the text "D-f".
        /// </summary>
        private static string Hash(string domain, string filename) {
            // Full path (plist backups)
            if (domain == fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44708)) {
                // Lowercased so the result can be compared directly with on-disk names in GetHash.
                return PelroBex.Util.StringHelper.DecToHex(SHA1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(filename))).ToLower();

            // Partial path (mbdb)
            } else {
                return PelroBex.Util.StringHelper.DecToHex(SHA1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(string.Format("{0}-{1}", domain, filename)))).ToLower();
            }
        }

        /// <summary>
        /// Load a plist backup from a BType
        /// </summary>
        /// <param name="plist"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        private static BackupFile FromBTypeWithError(BType plist, string source)
        {
            // The root must have a fixed type name, and its Value is then treated as a
            // key-to-BType dictionary. A required filename key is read, while the optional keys
            // fall back to defaults: null data, a fixed domain, false greylist and null versions.
            Dictionary<string, BType> rootProperties;
            byte[] plistBytes;

            bool passcodeProtected;

            byte[] plainDataContent;

            string externalVersion;

            string iPhoneBackupFilename;

            string domainName;

            bool greylist;

            string storageVersionNumber;

            if (plist.Type != fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44756))
            {
                // Any root that is not of the expected type is rejected before its Value is cast.
                throw new InvalidPListBackupException(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44768));
            }

            rootProperties = (Dictionary<string, BType>)plist.Value;

            if (rootProperties.ContainsKey(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44852)))
            {
                plistBytes = (byte[])rootProperties[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44872)].Value;
                passcodeProtected = false;

                if (rootProperties.ContainsKey(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44892)))
                {
                    passcodeProtected = (bool)rootProperties[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44918)].Value;
                }

                // A wrapped plist marked as passcode protected is refused instead of parsed;
                // without the flag key it is treated as unprotected.
                if (passcodeProtected)
                {
                    throw new EncryptedPListException(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44944));
                }

                // The embedded bytes are parsed as a binary plist and handled by this same method,
                // keeping the outer path as Source.
                return FromBTypeWithError(BTypeBinaryLoader.Load(plistBytes), source);
            }

            if (rootProperties.ContainsKey(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44982)))
            {
                plainDataContent = (byte[])rootProperties[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(44994)].Value;
            } else {
                // Null data means the contents will be read from the Source file on disk.
                plainDataContent = null;
            }

            if (!rootProperties.ContainsKey(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45006)))
            {
                // The filename key is the only required field; without it no entry is built.
                throw new InvalidPListBackupException(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45030));
            }

            iPhoneBackupFilename = (string)rootProperties[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45018)].Value;

            if (rootProperties.ContainsKey(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45086)))
            {
                domainName = (string)rootProperties[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45102)].Value;
            } else {
                domainName = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45118);
            }

            if (rootProperties.ContainsKey(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45148)))
            {
                greylist = (bool)rootProperties[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45168)].Value;
            } else {
                greylist = false;
            }

            // Now read the versions
            if (rootProperties.ContainsKey(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45188)))
            {
                externalVersion = (string)rootProperties[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45206)].Value;
            } else {
                externalVersion = null;
            }

            if (rootProperties.ContainsKey(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45224)))
            {
                storageVersionNumber = (string)rootProperties[fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45256)].Value;
            } else {
                storageVersionNumber = null;
            }

            return new BackupFile(iPhoneBackupFilename, plainDataContent, greylist, externalVersion, domainName, storageVersionNumber, source);
        }

        private BackupFile(string filename, byte[] contents, bool greylist, string version, string domain, string storageVersion, string source)
        {
            this.originalFilename = filename;

            // Three domain cases rewrite filename; in the first, the prefix is added only when the
            // text before the first '/' ends with a fixed string. A null domain skips this case
            // and then throws at StartsWith.
            if (domain == fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45288))
            {
                if (filename != null && filename.Split(new char[] { '/' })[0].EndsWith(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45318)))
                {
                    filename = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45330) + filename;
                }
            }
            else if (domain.StartsWith(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45358)))
            {
                // The domain with a fixed substring removed is embedded between two fixed strings
                // ahead of the filename.
                filename = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45382) + domain.Replace(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45410), "") + fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45434) + filename;
            }
            else if (domain == fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45440))
            {
                filename = fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45466) + filename;
            }

            // Only Filename carries the prefix; originalFilename keeps the raw name for hashing.
            this.Filename = filename;

            this.Domain = domain;
            this.Version = version;
            this.StorageVersion = storageVersion;
            this.Source = source;
            this.Greylist = greylist;

            this.Contents = contents;
        }

        public string GetHash()
        {
            // Discard the extension before doing the hash
            string logicalFilename;
            int index;
            int lastSquareBracket;
            string hash;

            // The name of Source is trimmed at its last '.' and then at its last '[', so
            // "ab12[1].plist" becomes "ab12".
            logicalFilename = new FileInfo(this.Source).Name;

            index = logicalFilename.LastIndexOf('.');

            if (index > -1)
            {
                logicalFilename = logicalFilename.Substring(0, index);
            }

            lastSquareBracket = logicalFilename.LastIndexOf('[');

            if (lastSquareBracket > -1)
            {
                logicalFilename = logicalFilename.Substring(0, lastSquareBracket);
            }

            // Hashes originalFilename, since a prefix added by the constructor is not part of the
            // backup's naming scheme.
            hash = Hash(this.Domain, this.originalFilename);

            if (hash != logicalFilename)
            {
                // A mismatch means Source is not the file this entry's domain and filename hash
                // to.
                throw new InvalidPListBackupException(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45482));
            }

            return hash;
        }

        private bool HasContents() {
            return !(Contents == null);
        }

        /// <summary>
        /// Get the file contents for viewing
        /// </summary>
        /// <returns></returns>
        public Stream GetContents()
        {
            string sourceFile;

            if (HasContents()) {
                // Each call wraps the array in a new stream; the caller disposes it.
                return new MemoryStream(Contents);
            }

            // Must come after the HasContents check, because GetSourcePath throws when in-memory
            // contents exist.
            sourceFile = GetSourcePath();

            if (!File.Exists(sourceFile)) {
                throw new MissingPListBackupContentsException(string.Format(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45554), sourceFile));
            }

            // A read-only stream over the data file that other readers may share; the caller owns
            // and disposes it.
            return new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// Write out the file contents to a file. Ensure it is not marked read-only, because
        /// the file might have originally been.
        /// </summary>
        /// <param name="filename"></param>
        public void WriteContents(string filename)
        {
            FileInfo file;

            if (HasContents()) {
                // The in-memory branch writes through the stream helper and returns before the
                // read-only flag handling below.
                PelroBex.Util.StreamHelper.WriteStreamToFile(this.GetContents(), filename);
                return;
            }

            file = new FileInfo(GetSourcePath());

            if (!file.Exists) {
                throw new MissingPListBackupContentsException(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45612) + filename + fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45634));
            }

            // Passing true overwrites any existing file at the target.
            file.CopyTo(filename, true);

            // The copy keeps the source file's attributes, so a read-only data file would
            // otherwise give a read-only output.
            new FileInfo(filename).IsReadOnly = false;
        }

        private string GetSourcePath() {
            if (HasContents()) {
                // Only valid for entries whose data lives on disk.
                throw new InvalidPListBackupException(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45722));
            }

            // When Source contains a fixed substring, it is replaced with another fixed string to
            // locate the data file; otherwise Source itself is used.
            if (Source.IndexOf(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45794)) > -1)
            {
                return Source.Replace(fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45812), fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45830));
            } else {
                return Source;
            }
        }

        public override string ToString()
        {
            // The size part is the formatted byte count of in-memory contents, or fixed text when
            // the data is on disk.
            return string.Concat(
                fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45848), this.Filename, fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45898), (!this.HasContents() ? fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45940) : PelroBex.Util.StringHelper.NicelyFormatNumber(this.Contents.Length)), fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45964), this.Greylist, fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(45992), this.Version, fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46018), this.Domain, fXd5Kh80G2MWN7xp2C.eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46042), this.StorageVersion);
        }
    }
}
