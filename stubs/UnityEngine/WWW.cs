// Stand-in for Unity's WWW download: reads a file URL or a loopback http URL; the texture has the
// PNG image's width and height.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
                else if (uri.IsLoopback) using (HttpClient http = new HttpClient()) bytes = http.GetByteArrayAsync(uri).Result;
                else error = "Cannot connect to destination host";
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public Texture2D texture
        {
            get
            {
                // A PNG file's IHDR chunk holds the width and height at bytes 16-23, big-endian.
                if (bytes == null || bytes.Length < 24) return new Texture2D(8, 8);
                return new Texture2D(BigEndian(16), BigEndian(20));
            }
        }

        int BigEndian(int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }
    }
}
