// Stand-in for the Jet OLE DB provider, which does not exist under Mono (its OleDbConnection throws
// NotImplementedException). Only the members the program calls are declared; each hands the work to
// Mono.Data.Sqlite on the file that the connection string names after "data source=". The Jet
// password and the other connection-string keys are ignored; a relative file is taken beside the program.
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            Match source = Regex.Match(connectionString, @"data\s+source\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
            string file = IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, source.Groups[1].Value.Trim());
            Inner = new SqliteConnection("Data Source=" + file + ";Version=3;FailIfMissing=True");
        }

        public ConnectionState State => Inner.State;

        public void Open() => Inner.Open();

        public void Close() => Inner.Close();

        public void Dispose() => Inner.Dispose();
    }

    public class OleDbCommand : IDisposable
    {
        internal readonly SqliteCommand Inner;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            Inner = new SqliteCommand(commandText, connection.Inner);
            Connection = connection;
            Parameters = new OleDbParameterCollection(Inner.Parameters);
        }

        public OleDbConnection Connection { get; }

        public OleDbParameterCollection Parameters { get; }

        public int ExecuteNonQuery()
        {
            bool opened = Inner.Connection.State != ConnectionState.Open;
            if (opened)
            {
                Inner.Connection.Open();
            }
            try
            {
                return Inner.ExecuteNonQuery();
            }
            finally
            {
                if (opened)
                {
                    Inner.Connection.Close();
                }
            }
        }

        public void Dispose() => Inner.Dispose();
    }

    // OLE DB binds parameters by position, to the "?" placeholders in order; their names are not read.
    public class OleDbParameterCollection
    {
        private readonly SqliteParameterCollection inner;

        internal OleDbParameterCollection(SqliteParameterCollection inner)
        {
            this.inner = inner;
        }

        public void AddWithValue(string parameterName, object value) => inner.Add(new SqliteParameter { Value = value });
    }

    public class OleDbDataAdapter
    {
        private readonly SqliteDataAdapter inner;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            inner = new SqliteDataAdapter(selectCommandText, connection.Inner);
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            inner = new SqliteDataAdapter(selectCommand.Inner);
        }

        public int Fill(DataTable dataTable) => inner.Fill(dataTable);

        public int Fill(DataSet dataSet, string srcTable) => inner.Fill(dataSet, srcTable);
    }
}
