/*
 * Declares reading a metadata stream from a Stream and writing one back.
 */
using System.IO;

namespace Telvonex.RadarTracker.Metadata
{
    public interface IMetadataService
    {
        MetadataStream Read(Stream stream);

        void Write(Stream stream, MetadataStream metadataStream);
    }
}
