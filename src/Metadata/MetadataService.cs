/*
 * Converts metadata streams between XML and objects. It uses one serializer, built once for the
 * ONVIF schema namespace and shared by every instance.
 */
using System.IO;
using System.Xml.Serialization;

namespace Telvonex.RadarTracker.Metadata
{
    /// <summary>
    /// Reads and writes ONVIF metadata stream XML.
    /// </summary>
    public class MetadataService : IMetadataService
    {
        private const string OnvifSchemaNamespace = "http://www.onvif.org/ver10/schema";

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(MetadataStream), OnvifSchemaNamespace);

        public MetadataStream Read(Stream stream)
        {
            return (MetadataStream)serializer.Deserialize(stream);
        }

        public void Write(Stream stream, MetadataStream metadataStream)
        {
            var namespaces = new XmlSerializerNamespaces();
            // Binds the schema namespace to the tt prefix, so written elements appear qualified as
            // tt: elements.
            namespaces.Add("tt", OnvifSchemaNamespace);
            serializer.Serialize(stream, metadataStream, namespaces);
        }
    }
}
