/*
 * Starts the Windows Forms application and holds its licensing state. Main installs exception
 * handlers, builds the character set used for file names, creates the main form and calls
 * LoadRegistration before running the message loop. A registration counts as valid when an RSA
 * signature stored in the registry verifies against a hash of the uppercased stored name, prefixed
 * by a hardware-derived machine ID (GetMachineId, HashKey, ExtractSignature, HexToBytes,
 * VerifySignature). CheckLicence checks a DNS host, a DNS TXT record and a version URL in turn,
 * and can clear the stored registration and close the application. Unhandled exceptions are posted
 * to a report URL tagged with the version and machine ID, then shown to the user.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using PelroBex.Util;
using PelroBex.Licensing;
using Mono.Data;
using Zallarex.iPhoneBE.Forms;
using Heijden.DNS;
using fXd5Kh80G2MWN7xp2C;

namespace iPhoneBackupExtractor
{
    static class Program
    {     
        private const string NoticeText = "LNoPthanksCi lPihcoennisxe key ID Reinc";
        private const string NoticeTextLong = "LNPoPothrantksaCib llPiehcsoePnniissxes kmeye IoD fRefin.c";
        
        public const string WebsiteHost = "www.vendor.example";

        /// <summary>
        /// Cache for GetMachineId: null until the first call, then reused for the rest of the
        /// process so the hardware is queried only once.
        /// </summary>
        private static string machineId;

        /// <summary>
        /// Set only by LoadRegistration in this class, and also sent in the request header that
        /// CheckLicence builds.
        /// </summary>
        public static bool IsRegistered;
        public static string RegisteredName;

        /// <summary>
        /// Compared with the trimmed reply from VersionCheckUri in CheckLicence; a match clears the
        /// registration and exits.
        /// </summary>
        public static readonly string DisabledResponse;
        public static readonly string RevokedResponse;
        public static readonly byte[] ReservedBytes;
        public static readonly Uri VersionCheckUri;
        public static readonly string VersionedTitle;
        public static readonly string VersionedCaption;
        public static readonly int MinimumCount;
        public static readonly int PreviewCount;
        public static readonly int UnlimitedCount;

        public static string PreviewLimitMessage;
        public static readonly string ErrorReportUrl;

        public static char[] InvalidFileNameChars;
        /// <summary>
        /// Must be assigned before LoadRegistration runs, because that method writes the form's
        /// title and button.
        /// </summary>
        private static FormMain mainForm;

        public static string SessionText;
        public static byte[] SessionData;
        
        public static Zallarex.iPhoneBE.SQL.Call[] Calls;
        public static Zallarex.iPhoneBE.SQL.Sms[] Messages;
        public static Zallarex.iPhoneBE.SQL.Contact[] Contacts;
        public static string PlistViewerXml;

        private static readonly Regex blockedAddressPattern;
        private static readonly string hostsFilePath;

        /// <summary>
        /// Runs before Main, so every readonly value below is fixed before any form exists.
        /// </summary>
        static Program()
        {
            IsRegistered = false;
            RegisteredName = "";
            DisabledResponse = eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(53080);
            RevokedResponse = eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(53090);
            ReservedBytes = new byte[0];
            // The Uri constructor throws when the setting is absent, which makes the static
            // initialisation of this class fail.
            VersionCheckUri = new Uri(System.Configuration.ConfigurationManager.AppSettings["VersionCheckUri"]);
            VersionedTitle = eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(53210) + Application.ProductVersion;
            VersionedCaption = eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(53392) + Application.ProductVersion;
            MinimumCount = 2;
            PreviewCount = 4;
            UnlimitedCount = 99999999;
            // The format placeholder is filled with PreviewCount, so with the value 4 the stored
            // message mentions 4.
            PreviewLimitMessage = String.Format(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(53550), PreviewCount);
            ErrorReportUrl = eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(53878);
            InvalidFileNameChars = new char[0];
            SessionText = null;
            SessionData = null;
            blockedAddressPattern = new Regex(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(53980));
            // Full path built from the system directory, a separator and a looked-up relative
            // name; CheckLicence reads and may rewrite this file.
            hostsFilePath = String.Concat(Environment.SystemDirectory, Path.DirectorySeparatorChar, eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(54196));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetMachineId()
        {
            if (machineId == null)
            {
                // Components are appended without separators in a fixed order: machine name, every
                // CPU id, motherboard manufacturer, motherboard SKU, Windows serial.
                StringBuilder StringBuilder = new StringBuilder();
                StringBuilder.Append(Environment.MachineName);

                // Each source has its own try block so one failing query does not drop the others;
                // a fixed placeholder is appended instead, keeping the ID computable. Exception
                // types other than the three caught ones still escape.
                try
                {
                    foreach (string CPU in MachineIdentifiers.GetCpuIds())
                    {
                        StringBuilder.Append(CPU);
                    }
                }
                catch (COMException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46380));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46404));
                }
                catch (ManagementException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46468));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46492));
                }
                catch (NotImplementedException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46570));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46592));
                }

                try
                {
                    StringBuilder.Append(MachineIdentifiers.GetMotherboardManufacturer());
                }
                catch (COMException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46678));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46716));
                }
                catch (ManagementException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46814));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46852));
                }
                catch (NotImplementedException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(46964));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47000));
                }

                try
                {
                    StringBuilder.Append(MachineIdentifiers.GetMotherboardSKU());
                }
                catch (COMException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47120));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47156));
                }
                catch (ManagementException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47236));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47272));
                }
                catch (NotImplementedException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47366));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47400));
                }

                try
                {
                    StringBuilder.Append(MachineIdentifiers.GetWindowsSerialNumber());
                }
                catch (COMException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47502));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47546));
                }
                catch (ManagementException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47636));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47680));
                }
                catch (NotImplementedException)
                {
                    StringBuilder.Append(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47784));
                    Trace.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47826));
                }

                // HMAC-SHA1 with a fixed key; ASCII encoding turns any non-ASCII character in the
                // machine name into '?', so such names still hash the same on every run.
                var HMAC = new HMACSHA1();
                HMAC.Key = UTF8Encoding.ASCII.GetBytes(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(47938));
                HMAC.ComputeHash(UTF8Encoding.ASCII.GetBytes(StringBuilder.ToString()));

                // The 20-byte HMAC is turned into a hex string and passed to
                // StringHelper.RotateReduceHexString with a length of 20 before it is cached.
                machineId = StringHelper.RotateReduceHexString(StringHelper.DecToHex(HMAC.Hash), 20);
            }

            return machineId;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String HashKey(Object prefix, Object key, String salt = "")
        {
            // The salt is wrapped between two looked-up strings only when it is non-empty;
            // LoadRegistration passes "", so its key is only trimmed and rewritten below.
            if (salt != "")
            {
                key = ((String)key) + eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48020) + salt + eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48028);
            }

            // The key must be a string; the cast throws for any other type.
            key = ((String)key).Trim();

            // The loop runs only while the searched string occurs after the first character; each
            // pass replaces every occurrence of the second looked-up string with the third.
            while (((String)key).IndexOf(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48048)) > 0)
            {
                key = ((String)key).Replace(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48034), eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48042));
            }

            //HEX STRING
            SHA1Managed SHA1Managed = new SHA1Managed();
            // SHA-1 always yields 20 bytes, and each is formatted and appended to the prefix.
            // LoadRegistration passes the machine ID as the prefix, so the result is that ID
            // followed by 20 formatted bytes.
            byte[] BytArr = SHA1Managed.ComputeHash(UTF8Encoding.UTF8.GetBytes((String)key));

            for (int i = 0; i < BytArr.Length; i++ )
            {
                prefix = (String)prefix + BytArr[i].ToString(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48056));
            }
            return ((String)prefix);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String ExtractSignature(Object text, Object header)
            {
                var Message = "";
                var c = ' ';
                var Joined = "";
                var Output = "";

                var Input = (string)text;

                // Every whitespace character becomes a newline, so any run of spaces, tabs or line
                // breaks separates words after the split.
                for (var i = 0; i < Input.Length; i++)
                {
                    c = Input[i];

                    if (!Char.IsWhiteSpace(c))
                        Message += c;
                    else
                        Message += '\n';
                }

                var Message_ = Message.Split('\n');

                for (var i = 0; i < Message_.Length; i++)
                {
                    // Empty words, words with one looked-up prefix and three exact looked-up words
                    // are dropped before the shape checks.
                    var word = Message_[i].Trim();

                    if (word.Length == 0)
                        continue;

                    if (word.StartsWith(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48064)))
                        continue;

                    if (word == eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48072))
                        continue;

                    if (word == eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48090))
                        continue;

                    if (word == eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48106))
                        continue;

                    // Output keeps the remaining words on separate lines for the caller, while
                    // Joined concatenates them with no separators for the checks below.
                    Output = Output + word + Environment.NewLine;
                    Joined += word;
                }

                Output = Output.TrimEnd();

                // Joined must start with the header, end with a looked-up suffix, and the part
                // after the header must have a length divisible by 4. Example: a 3-character
                // header with Joined of length 15 leaves 12, accepted; length 14 leaves 11,
                // rejected.
                if (Joined.StartsWith((String)header))
                {
                    if (Joined.EndsWith(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48118)))
                    {
                        if (((Joined.Length - ((String)header).Length)) % 4 == 0)
                        {
                            return Output;
                        }
                    }
                }

                // Any failed check yields "", which VerifySignature treats as too short.
                return "";
            }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] HexToBytes(Object hex)
        {
            // Two hex digits per byte; an odd trailing digit is ignored, so "0a1" gives the single
            // byte 0x0A. A non-hex pair makes Convert.ToByte throw.
            byte[] Bytes = new byte[((String)hex).Length / 2];
            for (int i = 0; i < ((String)hex).Length - 1; i = i + 2)
            {
                Bytes[i / 2] = Convert.ToByte(((String)hex).Substring(i, 2), 16);
            }
            return Bytes;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool VerifySignature(Object header, Object signedText, Object expectedHex)
        {
            signedText = ExtractSignature(signedText, header);

            // An empty extraction is shorter than any non-empty header, so a text of the wrong
            // shape returns false without touching RSA.
            if (((String)signedText).Length >= ((String)header).Length)
            {
                RSAParameters RSAParameters = new RSAParameters();

                RSAParameters.Exponent = Convert.FromBase64String(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48126));
                RSAParameters.Modulus = Convert.FromBase64String(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48138));

                // ImportParameters replaces the key created for the 1280 size, so verification
                // uses only the exponent and modulus set above.
                RSACryptoServiceProvider RSACryptoServiceProvider = new RSACryptoServiceProvider(1280);
                RSACryptoServiceProvider.ImportParameters(RSAParameters);

                // The text after the header is decoded as base64; Convert.FromBase64String skips
                // the newlines that ExtractSignature left in, and throws FormatException on
                // malformed input, which is not caught here.
                byte[] EncryptedBytes = Convert.FromBase64String(((String)signedText).Substring(((String)header).Length));
                byte[] Bytes = HexToBytes(expectedHex);

                // Hashes the expected bytes with the named algorithm and checks the decoded
                // signature against them with the public key.
                return RSACryptoServiceProvider.VerifyData(Bytes, eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48574), EncryptedBytes);
            }

            return false;

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main(string[] args)
        {
            // Hooked before anything else so failures later in Main and in the message loop reach
            // the report handlers.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
            Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);

            List<char> invalidChars;
            invalidChars = new List<char>();

            // List.Remove drops one occurrence per call, and both arrays can contain the same
            // character, so the loops below repeat until none is left. Keeping both slashes out
            // lets callers still use them as path separators.
            invalidChars.AddRange(Path.GetInvalidFileNameChars());
            invalidChars.AddRange(Path.GetInvalidPathChars());
            
            while (invalidChars.IndexOf('\\') > -1)
            {
                invalidChars.Remove('\\');
            }
            while (invalidChars.IndexOf('/') > -1)
            {
                invalidChars.Remove('/');
            }

            InvalidFileNameChars = invalidChars.ToArray();

            // Windows Forms requires both calls before the first window is created, so they must
            // stay ahead of new FormMain().
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            FormMain form;
            try
            {
                form = new FormMain();
            }
            catch (TypeInitializationException exception)
            {
                // Only a failed type initialisation is caught here; the exception text picks which
                // console message is printed before exiting.
                if (exception.ToString().IndexOf(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48586)) > -1)
                {
                    Console.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(48610));
                }
                else
                {
                    Console.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49082));
                    Console.WriteLine(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49472));
                    Console.WriteLine(exception.ToString());
                }

                Application.Exit();
                return;
            }
            // Assigned before LoadRegistration because that method writes to mainForm.
            mainForm = form;

            LoadRegistration();

            Application.Run(form);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void LoadRegistration()
        {
            RegistryHelper RegistryHelper;
            RegistryHelper = new RegistryHelper(Application.ProductName);

            String name;
            String signature;

            name = StringHelper.NoNull(RegistryHelper.Read(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49526)));
            signature = StringHelper.NoNull(RegistryHelper.Read(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49538)));

            // The name is uppercased before hashing, so the stored name's case does not matter;
            // the machine ID prefix means a signature made for one machine fails on another.
            if (VerifySignature(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49556), signature, HashKey(GetMachineId(), name.ToUpper(), "")))
            {
                RegisteredName = name;
                IsRegistered = true;
            }
            else if (name.Length > 0 || signature.Length > 0)
            {
                ClearRegistration();
                IsRegistered = false;
            }

            // The title shows the registered name or a looked-up placeholder between two fixed
            // strings.
            mainForm.Text = eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49570) + (IsRegistered ? RegisteredName : eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49624)) + eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49652);

            if (IsRegistered)
            {
                mainForm.btnRegister.Hide();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void ClearRegistration()
        {
            RegistryHelper RegistryHelper;

            RegistryHelper = new RegistryHelper(Application.ProductName);
            // Deletes two values under the product's registry key; the next LoadRegistration then
            // finds nothing to verify.
            RegistryHelper.Delete(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49658));
            RegistryHelper.Delete(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49670));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CheckLicence()
        {
            bool hostResolved;

            hostResolved = false;

            // First stage: resolve a looked-up host; hostResolved becomes true as soon as one
            // address is returned.
            try
            {
                foreach (IPAddress address in Dns.GetHostEntry(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49688)).AddressList)
                {
                    hostResolved = true;

                    // An address matching blockedAddressPattern clears the registration and
                    // triggers a rewrite of the hosts file.
                    if (blockedAddressPattern.Match(address.ToString()).Length > 0)
                    {
                        ClearRegistration();

                        // Hosts-file errors, such as missing write access, are swallowed so the
                        // message and exit still happen.
                        try
                        {
                            string hosts = File.ReadAllText(hostsFilePath);

                            Regex regex = new Regex(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49750), RegexOptions.IgnoreCase);

                            if (regex.Match(hosts).Length > 0)
                            {
                                hosts = regex.Replace(hosts, eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49812));

                                File.WriteAllText(hostsFilePath, hosts);
                            }
                        }
                        catch { }

                        MessageBox.Show(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(49874));
                        // Application.Exit returns to the caller, so the loop and the stages below
                        // keep running afterwards.
                        Application.Exit();
                    }
                }
            }
            catch { }

            // Any failure in the first stage, including a lookup error, is swallowed and leaves
            // hostResolved false, which skips the second stage.
            bool licenceConfirmed;

            licenceConfirmed = false;

            try
            {
                // Second stage: a TXT query that succeeds when the response error text equals a
                // looked-up value or any TXT record equals another.
                if (hostResolved)
                {
                    Response dnsResponse = new Heijden.DNS.Resolver().Query(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(50172), QType.TXT, QClass.IN);

                    if (dnsResponse.Error == eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(50234))
                    {
                        licenceConfirmed = true;
                    }

                    foreach (RecordTXT record in dnsResponse.RecordsTXT)
                    {
                        if (record.TXT == eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(50264))
                        {
                            licenceConfirmed = true;
                            break;
                        }
                    }

                    // Without either match the registration is cleared and the application exits;
                    // an exception during the query is swallowed instead and changes nothing.
                    if (!licenceConfirmed)
                    {
                        ClearRegistration();
                        MessageBox.Show(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(50278));
                        Application.Exit();
                    }
                }
            }
            catch { }

            try
            {
                // Third stage runs whatever the DNS stages found.
                WebClient WebClient;
                WebClient = new WebClient();
                // The request header carries the product version, machine ID, registration flag
                // and the IsUnix result.
                WebClient.Headers.Add(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(50554), eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(50578) + Application.ProductVersion + eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(50590) + GetMachineId() + eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(50596) + IsRegistered + eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(50602) + Zallarex.iPhoneBE.Rehomed.PlatformHelper.IsUnix());

                string reply;
                // The trimmed reply is either one of two control responses or a version string.
                reply = StringHelper.NoNull(WebClient.DownloadString(VersionCheckUri)).Trim();

                if (reply == DisabledResponse)
                {
                    ClearRegistration();
                    Application.Exit();
                }

                // Unlike the disabled reply, a revoked reply also shows a message before exiting.
                if (reply == RevokedResponse)
                {
                    ClearRegistration();
                    MessageBox.Show(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(50608));
                    Application.Exit();
                }

                // Any reply naming a newer version produces a notice with the reply and the
                // current version filled in.
                if (VersionHelper.OtherVersionIsNewer(Application.ProductVersion, reply))
                {
                    MessageBox.Show(String.Format(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(50944), reply, Application.ProductVersion));
                }
            }
            catch (WebException)
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnThreadException(object sender, object args)
        {
            // Nothing is reported or shown when the event carries no exception.
            if (((ThreadExceptionEventArgs)args).Exception != null)
            {
                System.Object[] parts;
                String details;
                
                details = ((ThreadExceptionEventArgs)args).Exception.ToString();

                // The exact-type check excludes subclasses of NotImplementedException; a match
                // whose text contains a looked-up marker shows a fixed message and exits without
                // sending a report.
                if (((ThreadExceptionEventArgs)args).Exception.GetType() == typeof(NotImplementedException) && details.IndexOf(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(51312)) > -1)
                {
                    MessageBox.Show(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(51442));
                    Application.Exit();
                    return;
                }

                // The report is sent before the message box, so it goes out even if the user never
                // closes the box.
                SendErrorReport(details);

                parts = new System.Object[4];
                parts[0] = eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(52074);
                parts[1] = Application.ProductVersion;
                parts[2] = eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(52184);
                parts[3] = ((ThreadExceptionEventArgs)args).Exception;

                // String.Concat calls ToString on each part, so the box shows fixed text, the
                // version and the full exception text.
                MessageBox.Show(String.Concat(parts), eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(52506), MessageBoxButtons.OK);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnUnhandledException(object sender, object args)
        {
            // Same flow as OnThreadException without the special case: report first, then a
            // message box.
            if (((UnhandledExceptionEventArgs)args).ExceptionObject != null)
            {
                SendErrorReport(((UnhandledExceptionEventArgs)args).ExceptionObject.ToString());

                System.Object[] parts;

                parts = new System.Object[4];
                parts[0] = eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(52556);
                parts[1] = Application.ProductVersion;
                parts[2] = eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(52666);
                parts[3] = ((UnhandledExceptionEventArgs)args).ExceptionObject;

                MessageBox.Show(String.Concat(parts), eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(52988), MessageBoxButtons.OK);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ReportError(object error)
        {
            // error must not be null, because ToString is called on it before SendErrorReport.
            SendErrorReport(error.ToString());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SendErrorReport(object error)
        {
            String report = "";

            try
            {
                // A non-string argument makes this cast throw, which the outer catch swallows, so
                // nothing is sent.
                report = (String)error;

                System.Collections.Specialized.NameValueCollection values = new System.Collections.Specialized.NameValueCollection();

                values.Add(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(53038), report);

                WebClient client;
                // The URL joins ErrorReportUrl, the version and the machine ID with looked-up
                // strings; the inner and outer catches together mean this method never throws.
                try
                {
                    client = new WebClient();
                    client.UploadValues(ErrorReportUrl + Application.ProductVersion + eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(53056) + GetMachineId() + eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(53062), eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(53068), values);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception) { }
        }
    }
}
