/*
 * Holds one node of a property list as a type tag plus an untyped value, and can load a whole list
 * from a file by trying the binary format and then XML. Dictionaries hold BType children, arrays
 * hold object arrays whose items may be BType nodes, and ToDeepString walks these recursively to
 * print the tree. Data values that are themselves binary property lists are parsed and printed as
 * nested trees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Zallarex.iPhoneBE.Data
{
	public class BType
	{
		public static readonly string BTYPE_STRING = "string";
		public static readonly string BTYPE_USTRING = "ustring";
		public static readonly string BTYPE_BOOL = "bool";
		public static readonly string BTYPE_DICT = "dict";
		public static readonly string BTYPE_ARRAY = "array";
		public static readonly string BTYPE_DATE = "date";
		public static readonly string BTYPE_DATA = "data";
		public static readonly string BTYPE_REAL = "real";
		public static readonly string BTYPE_INT = "int";
		public static readonly string BTYPE_UID = "uid";
		public static readonly string BTYPE_TRUE = "true";
		public static readonly string BTYPE_FALSE = "false";
		public static readonly string BTYPE_KEY = "key";

		/// <summary>
		/// One of the BTYPE_ strings; ToDeepString compares against them to pick how Value is
		/// printed.
		/// </summary>
		public string Type;
		/// <summary>
		/// A Dictionary&lt;string, BType&gt; for dict, an object[] for array, a byte[] for data;
		/// other types hold their scalar.
		/// </summary>
		public object Value;

		public BType(string type, object value)
		{
			this.Type = type;
			this.Value = value;
		}

		/// <summary>
		/// The binary check runs before the XML check, so data matching both is read as binary;
		/// data matching neither throws InvalidPListException.
		/// </summary>
		public static BType Load(string filename)
		{
			byte[] data;

			data = File.ReadAllBytes(filename);

			if (BTypeBinaryLoader.IsPListBinary(data))
			{
				return BTypeBinaryLoader.Load(data);
			}
			else if (BTypeXmlLoader.IsPListXml(data))
			{
				return BTypeXmlLoader.Load(data);
			}


			throw new InvalidPListException("The input data isn't recognised as being in any property list format.");
		}

		/// <summary>
		/// Throws InvalidCastException if Value is not a Dictionary&lt;string, BType&gt;.
		/// </summary>
		public Dictionary<string, BType> ValueAsDict()
		{
			return (Dictionary<string, BType>)this.Value;
		}

		public override string ToString()
		{
			return this.Type + ": " + Value;
		}

		/// <summary>
		/// Arrays print one tab-indented line per item without a type header; dictionaries print a
		/// header then one line per entry.
		/// </summary>
		public string ToDeepString()
		{
			if (this.Type == BTYPE_ARRAY)
			{
				StringBuilder newString = new StringBuilder();

				object[] valueArray = ((object[])this.Value);

				for (int i = 0; i < valueArray.Length; i++)
				{
					object thisInner = valueArray[i];

					// Exact type match, so only BType items recurse; anything else prints through
					// its own ToString.
					if (thisInner.GetType() == typeof(BType))
						newString.Append('\t').Append(((BType)thisInner).ToDeepString()).Append('\n');
					else
						newString.Append('\t').Append(thisInner).Append('\n');
				}

				return newString.ToString();

			} else if (this.Type == BTYPE_DICT)
			{
				StringBuilder newString = new StringBuilder();

				newString.Append(this.Type).Append(":\n");

				Dictionary<string, BType> valueDict = (Dictionary<string, BType>)this.Value;

				foreach (string key in valueDict.Keys)
				{
					// Dictionary entries that are nodes print with a "Key: " prefix and the key.
					if (valueDict[key].GetType() == typeof(BType))
						newString.Append("Key: ").Append(key).Append(' ').Append(valueDict[key].ToDeepString()).Append('\n');
					else newString.Append('\t').Append(valueDict[key]).Append('\n');
				}

				return newString.ToString();
			} else if (this.Type == BTYPE_DATA)
			{
				// A data blob that is itself a binary property list is loaded and printed below
				// its raw value.
				if (BTypeBinaryLoader.IsPListBinary((byte[])Value))
				{ // So further processing!
					return Type + ": " + this.Value + "\n" + BTypeBinaryLoader.Load((byte[])Value).ToDeepString();
				} 
			}

			// Scalars, and data that is not a binary property list, print as "type: value".
			return Type + ": " + this.Value;
		}
	}
}
