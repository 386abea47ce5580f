/*
 * Loads one byte block from an embedded assembly resource, whose name is stored Base64-encoded,
 * and passes it through ResourceDecoder before storing it. ReadString then serves strings from
 * that block by offset. Each entry is a length prefix followed by UTF-16 bytes.
 */
namespace Resources
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    internal class StringPool
    {
        internal static readonly byte[] StringData;

        static StringPool()
        {
            if (StringData == null)
            {
                string base64String = "UXVhbkx5QmFuSGFuZyQ=";
                byte[] nameBytes = Convert.FromBase64String(base64String);
                string resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                StringData = ResourceDecoder.DecodeWithFallback(97L, manifestResourceStream);
            }
        }

        internal static string ReadString(int offset)
        {
            int length;
            // The top bits of the first byte pick the prefix size. A clear high bit gives a
            // one-byte length of 0 to 127. The bit pattern 10 gives a 14-bit length over two
            // bytes, and 11 gives a 30-bit length over four bytes. For example, the bytes 0x81
            // 0x02 give (0x01<<8)|0x02 = 258 bytes, with the text starting at offset+2.
            byte first = StringData[offset];
            if ((first & 0x80) == 0)
            {
                length = first;
                offset += 1;
            }
            else if ((first & 0x40) == 0)
            {
                length = ((first & ~0x80) << 8) | StringData[offset + 1];
                offset += 2;
            }
            else
            {
                length = ((first & ~0xC0) << 24)
                    | (StringData[offset + 1] << 16)
                    | (StringData[offset + 2] << 8)
                    | StringData[offset + 3];
                offset += 4;
            }

            if (length < 1)
            {
                return string.Empty;
            }

            // The length counts bytes, not characters. Interning means that repeated reads of one
            // offset share a single string instance.
            return string.Intern(Encoding.Unicode.GetString(StringData, offset, length));
        }
    }
}
