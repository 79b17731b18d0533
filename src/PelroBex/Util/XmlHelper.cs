/*
 * Parses a byte array into an XmlDocument and returns its root element.
 */
using System.IO;
using System.Text;
using System.Xml;
using fXd5Kh80G2MWN7xp2C;

namespace PelroBex.Util
{
    public static class XmlHelper
    {
        public static XmlNode ToXmlNode(byte[] xml)
		{
			if (xml == null || xml.Length == 0)
			{
				throw new XmlException(eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(57002));
			}
			XmlDocument xmlDocument = new XmlDocument();
			// External resources such as DTDs are not fetched.
			xmlDocument.XmlResolver = null;
			try
			{
				xmlDocument.Load(new MemoryStream(xml));
			}
			catch (XmlException innerException)
			{
				// On a parse error the whole input, decoded as UTF-8, is added to the message.
				throw new XmlException(innerException.Message + eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(57060) + Encoding.UTF8.GetString(xml) + eHyvMNvdMsUZA7pnfS.FXeYcXjvGd(57072), innerException);
			}
			return xmlDocument.DocumentElement;
		}
	}
}
