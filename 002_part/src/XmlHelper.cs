/*
 * Converts between objects and XML with XmlSerializer. SerializeObject writes an object to a
 * string and loads that into an XmlDocument. DeserializeObject turns a string into UTF-8 bytes and
 * reads an object back with a serializer the caller supplies.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class XmlHelper : MonoBehaviour
{
	public static XmlDocument SerializeObject(object pObject)
	{
		XmlDocument xmlDoc	= null;
		// A null pObject throws here, because its runtime type chooses the serializer.
		XmlSerializer xs	= new XmlSerializer(pObject.GetType());
		TextWriter writer	= new StringWriter();
		xs.Serialize(writer, pObject);
		xmlDoc				= new XmlDocument();
		xmlDoc.LoadXml(writer.ToString());
		return xmlDoc;
	}

	public static System.Object DeserializeObject(string pXmlizedString, XmlSerializer xs)
	{
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		return xs.Deserialize(memoryStream);
	}

	public static byte[] StringToUTF8ByteArray(string pXmlString)
	{
		UTF8Encoding encoding	= new UTF8Encoding();
		byte[] byteArray		= encoding.GetBytes(pXmlString);
		return byteArray;
	}
}
