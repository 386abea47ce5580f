using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Quanlybanhang.Tests
{
    public class StringPoolTests
    {
        [Fact]
        public void EveryEntryReadsBackAsWritten()
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StringPool.txt")).Where(l => l != "").ToArray();
            Assert.NotEmpty(lines);
            foreach (string line in lines)
            {
                int tab = line.IndexOf('\t');
                string written = line.Substring(tab + 1).Replace("\\\\", "\0").Replace("\\n", "\n").Replace("\\r", "\r").Replace("\\t", "\t").Replace("\0", "\\");
                Assert.Equal(written, Resources.StringPool.ReadString(int.Parse(line.Substring(0, tab))));
            }
        }
    }
}
