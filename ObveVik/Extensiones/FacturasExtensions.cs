/*
 * Serializes a Facturas instance to an XML string, with XmlSerializer writing through an XmlWriter
 * into a StringWriter whose contents are returned. The result is an empty string only if nothing
 * is written.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ObveVik.Extensiones
{
    public static class FacturasExtensions
    {
        public static string ToXml(this Facturas instance)
        {
            string serializedXMLObject = "";
            XmlSerializer serializer = new XmlSerializer(typeof(Facturas));
            using (var sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    serializer.Serialize(writer, instance);
                    serializedXMLObject = sw.ToString();
                }
            }
            return serializedXMLObject;
        }
    }
}
