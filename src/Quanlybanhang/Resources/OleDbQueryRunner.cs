/*
 * Runs one query against an Access database file through the Jet OLE DB provider and returns the
 * rows as a DataSet. The constructor only builds the connection and command, and ExecuteQuery runs
 * them.
 */
using System.Data;
using System.Data.OleDb;

namespace Resources
{
	internal class OleDbQueryRunner
	{
		private DataSet dataSet;
		private OleDbConnection connection;
		private OleDbCommand command;
		private OleDbDataAdapter adapter;

		public OleDbQueryRunner(string _queryString, string _pathString)
		{
			connection = new OleDbConnection("Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source =" + _pathString + " ; User ID = Admin ; Password =");
			command = new OleDbCommand(_queryString, connection);
		}

		public DataSet ExecuteQuery()
		{
			adapter = new OleDbDataAdapter(command);
			dataSet = new DataSet();
			// Fill opens the still-closed connection itself and puts the rows in a table named
			// "Table", so callers read them through dataSet.Tables["Table"].
			adapter.Fill(dataSet, "Table");
			connection.Close();
			connection.Dispose();
			connection = null;
			return dataSet;
		}

	}
}
