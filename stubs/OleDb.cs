// Stand-in for the Jet OLE DB provider, which cannot be had off Windows: only what BLL/DB.cs
// calls, handing on to Microsoft.Data.Sqlite, which opens the connection string's Data Source as
// a SQLite file and runs the SQL. The real provider and fdot_tech.mdb are used on Windows.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// A connection to the file the connection string's Data Source names.
    /// </summary>
    public class OleDbConnection
    {
        private readonly string _dataSource;
        private readonly SqliteConnection _connection = new SqliteConnection();

        /// <summary>
        /// Keeps the Data Source; the other keys belong to the real provider.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            _dataSource = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
        }

        /// <summary>
        /// Resolves |DataDirectory| now, as ADO.NET does: the AppDomain's "DataDirectory", else its
        /// base directory. Backslashes are taken as separators. A missing file throws.
        /// </summary>
        public void Open()
        {
            string _directory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            string _path = _dataSource.Replace("|DataDirectory|", _directory).Replace('\\', Path.DirectorySeparatorChar);
            _connection.ConnectionString = new SqliteConnectionStringBuilder { DataSource = _path, Mode = SqliteOpenMode.ReadWrite }.ToString();
            _connection.Open();
        }

        public void Close()
        {
            _connection.Close();
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(_connection);
        }
    }

    /// <summary>
    /// A command whose parameters are bound by position, whatever their names, as OLE DB does.
    /// </summary>
    public class OleDbCommand : IDisposable
    {
        private readonly SqliteCommand _command;

        internal OleDbCommand(SqliteConnection connection)
        {
            _command = connection.CreateCommand();
        }

        public string CommandText { get; set; }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        /// <summary>
        /// Numbers each ? and @name placeholder in order, so the n-th parameter fills the n-th one.
        /// </summary>
        public DbDataReader ExecuteReader()
        {
            int _position = 0;
            _command.CommandText = Regex.Replace(CommandText, @"\?|@\w+", _match => "?" + ++_position);
            _command.Parameters.Clear();
            for (int _index = 0; _index < Parameters.Values.Count; _index++)
            {
                _command.Parameters.AddWithValue("?" + (_index + 1), Parameters.Values[_index]);
            }
            return _command.ExecuteReader();
        }

        public void Dispose()
        {
            _command.Dispose();
        }
    }

    /// <summary>
    /// The parameter values in the order they were added; their names are not used.
    /// </summary>
    public class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }
    }
}
