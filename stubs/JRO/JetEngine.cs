// Stand-in for the JRO (Jet Replication Objects) COM library: CompactDatabase(source, destination)
// takes two Jet connection strings and writes a compacted copy of the source database to the
// destination file. Here both files are SQLite files and VACUUM INTO writes the compacted copy.
using System.Data.OleDb;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JRO
{
    public interface JetEngine
    {
        void CompactDatabase(string SourceConnection, string Destconnection);
    }

    public class JetEngineClass : JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            string destination = Regex.Match(Destconnection, @"data\s+source\s*=\s*([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
            OleDbConnection source = new OleDbConnection(SourceConnection);
            source.Open();
            try
            {
                using (SqliteCommand vacuum = new SqliteCommand("VACUUM INTO '" + destination.Replace("'", "''") + "'", source.Inner))
                {
                    vacuum.ExecuteNonQuery();
                }
            }
            finally
            {
                source.Close();
            }
        }
    }
}
