/*
 * Static helpers for text, file paths, hex and byte arrays. GetUniquePath repeatedly calls
 * IncrementPathElement, which uses ExtractExtensionFromFilename to split off an extension before
 * bumping a dash-number suffix. Escape builds on NoNull. DecToHex and RotateReduceHexString share
 * the HexSource digit table. Most format and pattern strings are fetched by number through
 * FXeYcXjvGd.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using fXd5Kh80G2MWN7xp2C;

namespace PelroBex.Util
{
    public static class StringHelper
    {
		/// <summary>
		/// Uppercase digits, indexed by nibble value (0–15); HexIndexOf uses it in reverse, so
		/// lowercase letters map to -1.
		/// </summary>
		private const string HexSource = "0123456789ABCDEF";
		public static readonly Encoding ISO88591;
		public static readonly Encoding UTF8;
		static StringHelper()
		{
			ISO88591 = Encoding.GetEncoding("ISO-8859-1");
			UTF8 = new UTF8Encoding();
		}

        /// <summary>
        /// Loops until neither a file nor a directory has the name, so the result can be the input
        /// unchanged; nothing is reserved, so another process may create that path before the
        /// caller does.
        /// </summary>
        public static string GetUniquePath(string path)
		{
			while (File.Exists(path) || Directory.Exists(path))
			{
				path = IncrementPathElement(path);
			}
			return path;
		}

        public static string IncrementPathElement(string element)
		{
			// The extension is cut off first (for "a.txt", "txt" plus its dot, leaving "a") so the
			// number lands before it, then it is re-attached with a looked-up prefix.
			string extension = ExtractExtensionFromFilename(element.ToCharArray());
			if (extension == null)
			{
				extension = "";
			}
			int extensionLength = extension.Length;
			if (extensionLength > 0)
			{
				element = element.Substring(0, checked(element.Length - extensionLength - 1));
				extension = eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56664) + extension;
			}
			int dashIndex = element.LastIndexOf('-');
			if (dashIndex == checked(element.Length - 1))
			{
				return string.Format(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56670), element, eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56692), extension);
			}
			if (dashIndex == -1)
			{
				return string.Format(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56698), element, eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56720), extension);
			}
			int number;
			// Only an integer after the last dash is bumped (…-3 gives 4); any other text after a
			// dash is handled like a name with no dash.
			if (int.TryParse(element.Substring(checked(dashIndex + 1)), out number))
			{
				return string.Format(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56728), element.Substring(0, checked(dashIndex + 1)), number = checked(number + 1), extension);
			}
			return string.Format(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56698), element, eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56720), extension);
		}

        public static string Slugify(string phrase, int maxLength = 50)
		{
			string result = RemoveAccents(phrase);
			result = Regex.Replace(result, eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56750), "");
			result = Regex.Replace(result, eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56786), eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56796)).Trim();
			// Trimming after the cut means the result can be shorter than maxLength.
			result = result.Substring(0, (result.Length <= maxLength) ? result.Length : maxLength).Trim();
			return result;
		}

        public static string RemoveAccents(string txt)
		{
			return Encoding.ASCII.GetString(Encoding.GetEncoding("ISO-8859-6").GetBytes(txt));
		}

        public static string MakeSafeFilename(string filename)
		{
			char[] invalidChars = Path.GetInvalidFileNameChars();
			for (int i = 0; i < invalidChars.Length; i++)
			{
				char c = invalidChars[i];
				// The invalid set comes from the running platform, so the same input can yield
				// different names on different systems.
				filename = filename.Replace(c, '_');
			}
			return filename;
		}

        public static string NoNull(object obj)
		{
			if (obj == null)
			{
				return "";
			}
			string text = obj.ToString();
			// Covers ToString overrides that return null, so callers always get a string.
			if (text == null)
			{
				return "";
			}
			return text;
		}

        public static string Escape(string text)
		{
			// Escapes a vCard text value: backslash, comma and line breaks. ';' is left alone,
			// because callers join the parts of structured values with it before escaping.
			return NoNull(text).Replace("\\", "\\\\").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\r", "\\n").Replace("\n", "\\n");
		}

        public static byte[] GetBytes(byte[] source, int start, int length)
		{
			// The checked cast throws OverflowException for a negative start instead of wrapping
			// to a huge offset.
			return GetBytes(source, checked((uint)start), length);
		}

        public static byte[] GetBytes(byte[] source, uint start, int length)
		{
			byte[] array = new byte[length];
			Array.Copy(source, (long)start, array, 0L, (long)length);
			return array;
		}

        public static string Join(string[] toJoin, string joiner)
		{
			// Every element is followed by the joiner, and the final one is cut off by taking the
			// length minus joiner.Length; empty input returns early because there is no trailing
			// joiner to remove.
			StringBuilder stringBuilder = new StringBuilder(checked(toJoin.Length * 3));
			if (toJoin.Length == 0)
			{
				return "";
			}
			foreach (string text in toJoin)
			{
				stringBuilder.Append(text).Append(joiner);
			}
			return stringBuilder.ToString(0, checked(stringBuilder.Length - joiner.Length));
		}

        public static string RotateReduceHexString(string input, int length)
		{
			if (input.Length < length)
			{
				throw new ArgumentException(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(56830));
			}
			char[] array = new char[length];
			int position = 0;
			string text = input;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				// Slots start as '\0', which HexIndexOf returns as -1, and Convert.ToString writes
				// lowercase, which is also -1 when folded again; for input "AB12" with length 2
				// the slots go '9','a' and then 'a','1', giving "A1".
				int value = checked(HexIndexOf(array[position]) + HexIndexOf(c));
				while (value > 15)
				{
					value = checked(value - 15);
				}
				array[position] = Convert.ToString(value, 16)[0];
				position = checked(position + 1);
				if (position == length)
				{
					position = 0;
				}
			}
			return new string(array).ToUpper();
		}

		private static int HexIndexOf(char e) => HexSource.IndexOf(e);

        public static string DecToHex(byte data)
		{
			byte[] array = new byte[1];
			array[0] = data;
			return DecToHex(array);
		}

        public static string DecToHex(byte[] data)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < data.Length; i = checked(i + 1))
			{
				// High nibble then low nibble, so 0x3C becomes "3C".
				stringBuilder.Append(HexSource[data[i] >> 4]).Append(HexSource[data[i] & 0xF]);
			}
			return stringBuilder.ToString();
		}

        public static string NicelyFormatNumber(long number)
		{
			// The "#,#" custom format renders zero as an empty string, so zero needs its own case.
			if (number == 0L)
			{
				return "0";
			}
			return string.Format("{0:#,#}", number);
		}

        public static string ExtractExtensionFromFilename(string filename)
		{
			return ExtractExtensionFromFilename(filename.ToCharArray());
		}

        public static string ExtractExtensionFromFilename(char[] filename)
		{
			// Only '/' counts as a separator; a dot in an earlier folder (e.g. "dir.v2/file")
			// yields null, while a trailing dot yields an empty extension.
			int slashIndex = Array.LastIndexOf(filename, '/');
			if (slashIndex == -1)
			{
				slashIndex = 0;
			}
			int extensionStart = checked(Array.LastIndexOf(filename, '.') + 1);
			if (extensionStart == 0)
			{
				return null;
			}
			if (slashIndex > extensionStart)
			{
				return null;
			}
			return new string(filename).Substring(extensionStart, checked(filename.Length - extensionStart));
		}

        public static int ArrayIndexInArray(byte[] toSearch, byte[] toFind)
		{
			return ArrayIndexInArray(toSearch, toFind, 0);
		}

        public static int ArrayIndexInArray(byte[] toSearch, byte[] toFind, int startPos)
		{
			while (startPos < toSearch.Length)
			{
				// toFind must be non-empty, since its first byte is read; each candidate start is
				// found by that byte, then the rest is compared.
				startPos = Array.IndexOf(toSearch, toFind[0], startPos);
				if (startPos == -1)
				{
					return -1;
				}
				// Stops once too few bytes remain for a full match.
				if (checked(toSearch.Length - startPos) < toFind.Length)
				{
					return -1;
				}
				bool match = true;
				for (int i = 1; i < toFind.Length; i = checked(i + 1))
				{
					if (toSearch[checked(startPos + i)] != toFind[i])
					{
						match = false;
						break;
					}
				}
				if (match)
				{
					return startPos;
				}
				startPos = checked(startPos + 1);
			}
			return -1;
		}
	}
}
