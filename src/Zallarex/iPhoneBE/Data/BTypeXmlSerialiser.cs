/*
 * Turns a BType tree into Apple property-list XML text. ToXml sets up a tab-indented writer over a
 * StringBuilder and writes the plist doctype and root element. It then hands the root node to
 * WriteNode, which recurses through dictionaries and arrays and writes each scalar, date, boolean
 * or data leaf as one element.
 */
namespace Zallarex.iPhoneBE.Data
{
    using PelroBex.Util;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Xml;

    public static class BTypeXmlSerialiser
    {
        public static string ToXml(BType type)
        {
            StringBuilder output = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings {
                Indent = true,
                IndentChars = "\t",
                Encoding = Encoding.UTF8
            };
            using (XmlWriter writer = XmlWriter.Create(output, settings))
            {
                writer.WriteStartDocument();
                writer.WriteDocType("plist", "-//Apple//DTD PLIST 1.0//EN", "http://www.apple.com/DTDs/PropertyList-1.0.dtd", null);
                writer.WriteStartElement("plist");
                writer.WriteAttributeString("version", "1.0");
                WriteNode(writer, type);
                writer.WriteEndElement();
                writer.Flush();
            }
            // The StringBuilder holds the full text only after the writer has flushed or been
            // disposed, so ToString runs after the using block.
            return output.ToString();
        }

        private static void WriteNode(XmlWriter writer, BType type)
        {
            // Element names come from the node's Type, but for the plist's own names: integer,
            // string, key and the empty true and false elements.
            if (type.Type != BType.BTYPE_DATA)
            {
                if (type.Type == BType.BTYPE_DICT)
                {
                    Dictionary<string, BType> value = type.ValueAsDict();
                    // Each key is written as a key element followed directly by its value node,
                    // pairs kept in key enumeration order.
                    writer.WriteStartElement(type.Type);
                    foreach (string str in value.Keys)
                    {
                        writer.WriteElementString(BType.BTYPE_KEY, str);
                        // Recursion writes the value's whole subtree before the next key, so each
                        // key element stays right next to its value.
                        WriteNode(writer, value[str]);
                    }
                    writer.WriteEndElement();
                }
                else if (type.Type == BType.BTYPE_ARRAY)
                {
                    // Array nodes are expected to carry a BType[] in Value; any other value makes
                    // this cast throw InvalidCastException.
                    BType[] typeArray = (BType[]) type.Value;
                    writer.WriteStartElement(type.Type);
                    foreach (BType item in typeArray)
                    {
                        WriteNode(writer, item);
                    }
                    writer.WriteEndElement();
                }
                else if (type.Value is bool)
                {
                    // Booleans are matched by the runtime type of Value, not by Type, and become
                    // empty true or false elements.
                    writer.WriteStartElement((bool) type.Value ? BType.BTYPE_TRUE : BType.BTYPE_FALSE);
                    writer.WriteEndElement();
                }
                else
                {
                    // An int node is written as integer and a ustring node as string; other nodes
                    // use their own Type as the element name.
                    writer.WriteStartElement(type.Type == BType.BTYPE_INT ? "integer" : type.Type == BType.BTYPE_USTRING ? BType.BTYPE_STRING : type.Type);
                    // Scalar values are written in the invariant culture, dates in the plist's
                    // UTC form.
                    if (type.Value is DateTime)
                    {
                        DateTime date = (DateTime) type.Value;
                        // Local times are converted to UTC first; Utc and Unspecified times are
                        // written unchanged but still get the Z suffix.
                        writer.WriteString((date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : date).ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        // Using the invariant culture keeps numbers culture-neutral, so 1.5 is
                        // written as 1.5 and never as 1,5.
                        writer.WriteString(Convert.ToString(type.Value, CultureInfo.InvariantCulture));
                    }
                    writer.WriteEndElement();
                }
            }
            else
            {
                // Binary data is written as Base64 text, as the plist format has it.
                byte[] value = (byte[]) type.Value;
                writer.WriteStartElement(type.Type);
                // Every three bytes become four Base64 characters, so a 5-byte array is written as
                // 8 characters ending in one padding sign.
                writer.WriteString(Convert.ToBase64String(value));
                writer.WriteEndElement();
            }
        }
    }
}
