/*
 * Turns an XML property list held in bytes into a tree of BType values. Load checks the byte
 * signature, parses the bytes into an XML node and passes its first child to ReadNode. ReadNode
 * maps each element name to a BType kind, recursing directly for arrays and through ReadDict for
 * dictionaries. Bad structure or unknown element names raise InvalidPListException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using PelroBex.Util;

namespace Zallarex.iPhoneBE.Data
{
	/// <summary>
	/// A loader for XML property lists
	/// </summary>
	public class BTypeXmlLoader
	{
		static readonly byte[] XmlHeader = ASCIIEncoding.ASCII.GetBytes("<?xml");
		static readonly byte[] PlistXmlTag = ASCIIEncoding.ASCII.GetBytes("<plist");

		/// <summary>
		/// Loads an XML property list from a byte array.
		/// </summary>
		/// <param name="data">The plist (xml) to read.</param>
		public static BType Load(byte[] data)
		{
			if (!IsPListXml(data))
			{
				throw new InvalidPListException("This file is not a plist xml file.");
			}

			XmlNode root;

			try
			{
				root = XmlHelper.ToXmlNode(data);
			}
			catch (XmlException ex)
			{
				throw new InvalidPListException("Unable to parse the plist xml.", ex);
			}

			return ReadNode(root.ChildNodes[0]);
		}

		public static bool IsPListXml(byte[] data)
		{
			// The XML declaration must start at the first byte, but the plist tag may appear
			// anywhere.
			return StringHelper.ArrayIndexInArray(data, XmlHeader, 0) == 0
				&& StringHelper.ArrayIndexInArray(data, PlistXmlTag, 0) > -1;
		}

		protected static BType ReadNode(XmlNode node)
		{
			if (node.Name == BType.BTYPE_DICT)
			{
				return new BType(BType.BTYPE_DICT, ReadDict(node));
			}
			if (node.Name == BType.BTYPE_TRUE)
			{
				return new BType(BType.BTYPE_BOOL, true);
			}
			if (node.Name == BType.BTYPE_FALSE)
			{
				return new BType(BType.BTYPE_BOOL, false);
			}
			if (node.Name == BType.BTYPE_DATA)
			{
				// Line breaks are removed before decoding, and invalid Base64 makes Convert throw
				// FormatException.
				byte[] b = Convert.FromBase64String(node.InnerText.Trim().Replace("\n", "").Replace("\r", ""));

				return new BType(BType.BTYPE_DATA, b);
			}
			if (node.Name == BType.BTYPE_STRING)
			{
				return new BType(BType.BTYPE_STRING, node.InnerText);
			}
			if (node.Name == "integer")
			{
				return new BType(BType.BTYPE_INT, long.Parse(node.InnerText));
			}
			if (node.Name == BType.BTYPE_DATE)
			{
				return new BType(BType.BTYPE_DATE, DateTime.Parse(node.InnerText));
			}
			if (node.Name == BType.BTYPE_ARRAY)
			{
				List<BType> array = new List<BType>();

				foreach (XmlNode child in node.ChildNodes)
				{
					array.Add(ReadNode(child));
				}

				return new BType(BType.BTYPE_ARRAY, array.ToArray());
			}
			if (node.Name == BType.BTYPE_REAL)
			{
				// The invariant culture keeps "." as the decimal separator whatever the machine's
				// locale.
				return new BType(BType.BTYPE_REAL, Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture));
			}

			throw new InvalidPListException("Unrecognised Node Type: " + node.Name);
		}

		protected static Dictionary<string, BType> ReadDict(XmlNode node)
		{
			// Keys and values alternate, so a well-formed dict has an even number of children.
			if (node.ChildNodes.Count % 2 != 0)
			{
				throw new InvalidPListException("Odd number of dictionary entries");
			}

			Dictionary<string, BType> dict = new Dictionary<string, BType>();

			// With four children, i takes the values 0 and 2, so keys come from children 0 and 2
			// and values from 1 and 3.
			for (int i = 0; i < node.ChildNodes.Count; i += 2)
			{
				if (node.ChildNodes[i].Name != BType.BTYPE_KEY)
				{
					throw new InvalidPListException("Non-key encountered amongst dictionary pairs");
				}

				string key = node.ChildNodes[i].InnerText.Trim();
				BType val = ReadNode(node.ChildNodes[i + 1]);

				// A repeated key makes Dictionary.Add throw ArgumentException.
				dict.Add(key, val);
			}

			return dict;
		}
	}
}
