namespace Zallarex.iPhoneBE.Data
{
    using PelroBex.Util;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml;

    public static class BTypeXmlSerialiser
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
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
            return output.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteNode(object _writer, object _type)
        {
            XmlWriter writer = (XmlWriter) _writer;
            BType type = (BType) _type;
            // Element names come straight from the node's Type, so each branch writes Type as the
            // tag.
            if (type.Type != BType.BTYPE_DATA)
            {
                if (type.Type == BType.BTYPE_DICT)
                {
                    Dictionary<string, BType> value = type.ValueAsDict();
                    // Each key is written as a name element followed directly by its value node,
                    // pairs kept in key enumeration order.
                    writer.WriteStartElement(type.Type);
                    foreach (string str in value.Keys)
                    {
                        writer.WriteElementString("name", str);
                        WriteNode(writer, value[str]);
                    }
                    writer.WriteEndElement();
                }
                else if (type.Type == BType.BTYPE_ARRAY)
                {
                    // Arrays recurse into each element in order; an empty array yields an empty
                    // element.
                    BType[] typeArray = (BType[]) type.Value;
                    writer.WriteStartElement(type.Type);
                    foreach (BType type4 in typeArray)
                    {
                        WriteNode(writer, type4);
                    }
                    writer.WriteEndElement();
                }
                else
                {
                    writer.WriteStartElement(type.Type);
                    // Scalar values use their ToString text, so formatting follows the current
                    // culture for numbers.
                    writer.WriteString(type.Value.ToString());
                    writer.WriteEndElement();
                }
            }
            else
            {
                // Binary data is written as hex text from DecToHex.
                byte[] value = (byte[]) type.Value;
                writer.WriteStartElement(type.Type);
                writer.WriteString(PelroBex.Util.StringHelper.DecToHex(value));
                writer.WriteEndElement();
            }
        }
    }
}
