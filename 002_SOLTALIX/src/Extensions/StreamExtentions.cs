using System.IO;

namespace SOLTALIX.Extensions
{
    public static class StreamExtentions
    {
        public static Stream Copy (this Stream source)
        {
            source.EnsureNotNull ();

            // The copy is text written back through a UTF-8 writer with an added line break, so
            // binary data and exact length are not preserved.
            Stream copy = new MemoryStream ();

            var streamReader = new StreamReader (source);
            var streamWriter = new StreamWriter (copy);
            string content = streamReader.ReadToEnd ();
            streamWriter.WriteLine (content);
            streamWriter.Flush ();

            // Rewound so the caller reads from the start.
            copy.Seek (0, SeekOrigin.Begin);
            return copy;
        }

        public static string ReadString (this Stream dataStream)
        {
            if (dataStream == null) {
                return string.Empty;
            }
            // Needs a seekable stream; the position is reset afterwards so the stream can be read
            // again.
            dataStream.Seek (0, SeekOrigin.Begin);
            var reader = new StreamReader (dataStream);
            string result = reader.ReadToEnd ();
            dataStream.Seek (0, SeekOrigin.Begin);
            return result;
        }

        public static byte [] ReadBytes (this Stream dataStream)
        {
            if (dataStream == null) {
                return null;
            }
            dataStream.Seek (0, SeekOrigin.Begin);
            // Stream length must fit in an int. A single Read call may return fewer bytes than
            // requested, leaving the rest zero.
            var bytesFromStream = new byte [dataStream.Length];
            dataStream.Seek (0, SeekOrigin.Begin);
            dataStream.Read (bytesFromStream, 0, (int)dataStream.Length);
            return bytesFromStream;
        }
    }
}
