// Stand-in for the Jet OLE DB provider (System.Data.OleDb with Microsoft.Jet.OleDb.4.0), which
// Mono lacks: its System.Data.OleDb throws NotImplementedException. HWork and MyDesk compile this
// file on non-Windows only; its classes take the place of System.Data's of the same names. It
// holds only the members that SQLHelper calls and hands the work to Mono.Data.Sqlite, the SQLite
// provider in Mono's GAC: the Data Source of the connection string is the database file,
// parameters are bound in order as OLE DB binds its '?' markers, and Jet's "select top N ..."
// runs as "select ... limit N".
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public class OleDbException : Exception
    {
        public OleDbException(DbException inner) : base(inner.Message, inner) { }
    }

    public class OleDbConnection : IDisposable
    {
        internal static readonly DbProviderFactory Factory = DbProviderFactories.GetFactory("Mono.Data.Sqlite");
        internal readonly DbConnection Inner = Factory.CreateConnection();

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object file = builder["Data Source"];
            builder.Clear();
            builder["Data Source"] = file;
            Inner.ConnectionString = builder.ConnectionString;
        }

        public void Open() { OleDbCommand.Run(() => { Inner.Open(); return 0; }); }

        public void Close() { Inner.Close(); }

        public void Dispose() { Inner.Dispose(); }
    }

    public class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            Value = value;
        }

        public object Value { get; set; }
    }

    public class OleDbCommand : IDisposable
    {
        private readonly string commandText;
        private readonly OleDbConnection connection;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
            Parameters = new List<OleDbParameter>();
        }

        public List<OleDbParameter> Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            using (DbCommand cmd = ToSqlite()) return Run(cmd.ExecuteNonQuery);
        }

        public object ExecuteScalar()
        {
            using (DbCommand cmd = ToSqlite()) return Run(cmd.ExecuteScalar);
        }

        public void Dispose() { }

        internal DbCommand ToSqlite()
        {
            DbCommand cmd = connection.Inner.CreateCommand();
            cmd.CommandText = Regex.Replace(commandText, @"^\s*select\s+top\s+(\d+)\s+(.*)$", "select $2 limit $1",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            foreach (OleDbParameter p in Parameters)
            {
                // Left unnamed, so SQLite binds it to the next '?' as OLE DB does.
                DbParameter sqliteParameter = cmd.CreateParameter();
                sqliteParameter.Value = p.Value;
                cmd.Parameters.Add(sqliteParameter);
            }
            return cmd;
        }

        internal static T Run<T>(Func<T> work)
        {
            try { return work(); }
            catch (DbException e) { throw new OleDbException(e); }
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; private set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            using (DbCommand cmd = SelectCommand.ToSqlite())
            {
                DbDataAdapter adapter = OleDbConnection.Factory.CreateDataAdapter();
                adapter.SelectCommand = cmd;
                return OleDbCommand.Run(() => adapter.Fill(dataSet, srcTable));
            }
        }
    }
}
