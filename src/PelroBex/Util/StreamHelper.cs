using System.IO;

namespace PelroBex.Util
{
    public static class StreamHelper
    {
        /// <summary>
        /// Writes what remains of the stream to the file, replacing any file already there, and
        /// closes the stream.
        /// </summary>
        public static void WriteStreamToFile(Stream stream, string path)
        {
            using (stream)
            using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                stream.CopyTo(file);
            }
        }
    }
}
