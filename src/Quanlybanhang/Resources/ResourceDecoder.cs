namespace Resources
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    // Lays the string pool out as StringPool.ReadString reads it. The resource is the text file
    // StringPool.txt: one entry a line, "<offset><TAB><text>", with \n, \r, \t and \\ escapes. Each
    // text is written at its offset as a length prefix (1, 2 or 4 bytes) and its UTF-16 bytes.
    internal static class ResourceDecoder
    {
        internal static byte[] DecodeWithFallback(long key, Stream resource)
        {
            List<KeyValuePair<int, byte[]>> entries = new List<KeyValuePair<int, byte[]>>();
            int size = 0;
            using (StreamReader reader = new StreamReader(resource, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int tab = line.IndexOf('\t');
                    if (tab < 1)
                    {
                        continue;
                    }
                    int offset = int.Parse(line.Substring(0, tab));
                    byte[] text = Encoding.Unicode.GetBytes(Unescape(line.Substring(tab + 1)));
                    byte[] entry = new byte[PrefixSize(text.Length) + text.Length];
                    WritePrefix(entry, text.Length);
                    Buffer.BlockCopy(text, 0, entry, entry.Length - text.Length, text.Length);
                    entries.Add(new KeyValuePair<int, byte[]>(offset, entry));
                    size = Math.Max(size, offset + entry.Length);
                }
            }
            byte[] data = new byte[size];
            foreach (KeyValuePair<int, byte[]> entry in entries)
            {
                Buffer.BlockCopy(entry.Value, 0, data, entry.Key, entry.Value.Length);
            }
            return data;
        }

        private static int PrefixSize(int length)
        {
            return length < 0x80 ? 1 : length < 0x4000 ? 2 : 4;
        }

        private static void WritePrefix(byte[] entry, int length)
        {
            switch (PrefixSize(length))
            {
                case 1:
                    entry[0] = (byte)length;
                    break;
                case 2:
                    entry[0] = (byte)(0x80 | (length >> 8));
                    entry[1] = (byte)length;
                    break;
                default:
                    entry[0] = (byte)(0xC0 | (length >> 24));
                    entry[1] = (byte)(length >> 16);
                    entry[2] = (byte)(length >> 8);
                    entry[3] = (byte)length;
                    break;
            }
        }

        private static string Unescape(string text)
        {
            StringBuilder result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    char next = text[++i];
                    c = next == 'n' ? '\n' : next == 'r' ? '\r' : next == 't' ? '\t' : next;
                }
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
