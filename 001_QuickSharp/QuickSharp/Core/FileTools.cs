namespace QuickSharp.Core
{
    using System.IO;
    using System.Text;

    public static class FileTools
    {
        /// <summary>
        /// The file's text; its encoding comes from its byte-order mark, Encoding.Default without
        /// one. Throws when the file can't be read.
        /// </summary>
        public static string ReadFile(string path, out Encoding encoding)
        {
            using (StreamReader reader = new StreamReader(path, Encoding.Default, true))
            {
                string text = reader.ReadToEnd();
                encoding = reader.CurrentEncoding;
                return text;
            }
        }
    }
}
