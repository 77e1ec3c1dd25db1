/*
 * Copies a stream into memory and reads a whole stream as text or bytes. Copy starts at the
 * source's current position. ReadString and ReadBytes rewind to the start first, so they need a
 * seekable stream.
 */
using System.IO;

namespace SOLTALIX.Extensions
{
    public static class StreamExtentions
    {
        public static Stream Copy (this Stream source)
        {
            source.EnsureNotNull ();

            // The bytes from the source's position on, unchanged.
            Stream copy = new MemoryStream ();
            source.CopyTo (copy);

            copy.Seek (0, SeekOrigin.Begin);
            return copy;
        }

        public static string ReadString (this Stream dataStream)
        {
            if (dataStream == null) {
                // A null stream gives empty text here, while ReadBytes gives null.
                return string.Empty;
            }
            dataStream.Seek (0, SeekOrigin.Begin);
            var reader = new StreamReader (dataStream);
            string result = reader.ReadToEnd ();
            // Rewinds again, so the next reader also starts at the beginning.
            dataStream.Seek (0, SeekOrigin.Begin);
            return result;
        }

        public static byte [] ReadBytes (this Stream dataStream)
        {
            if (dataStream == null) {
                return null;
            }
            dataStream.Seek (0, SeekOrigin.Begin);
            // The buffer is sized from Length, which is why the stream must be seekable.
            var bytesFromStream = new byte [dataStream.Length];
            dataStream.Seek (0, SeekOrigin.Begin);
            dataStream.Read (bytesFromStream, 0, (int)dataStream.Length);
            return bytesFromStream;
        }
    }
}
