// Stand-in for Devart's dotConnect for SQLite (Devart.Data.SQLite), which no package registry serves.
// Only the members TalsaTro calls; each one hands on to Mono.Data.Sqlite, which ships with Mono.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace Devart.Data.SQLite
{
    public class SQLiteConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public SQLiteConnection(string connectionString)
        {
            this.Inner = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            this.Inner.Open();
        }

        public void Dispose()
        {
            this.Inner.Dispose();
        }
    }

    public class SQLiteCommand : IDisposable
    {
        internal readonly SqliteCommand Inner;

        public SQLiteCommand(string commandText, SQLiteConnection connection)
        {
            this.Inner = new SqliteCommand(commandText, connection.Inner);
        }

        /// <summary>
        /// Gives Mono.Data.Sqlite's own parameter collection, where Devart's command gives its
        /// SQLiteParameterCollection, so parameters added through it are Mono's types.
        /// </summary>
        public SqliteParameterCollection Parameters
        {
            get { return this.Inner.Parameters; }
        }

        public int ExecuteNonQuery()
        {
            return this.Inner.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return this.Inner.ExecuteScalar();
        }

        public void Dispose()
        {
            this.Inner.Dispose();
        }
    }

    public class SQLiteDataAdapter : IDisposable
    {
        private readonly SqliteDataAdapter inner;

        public SQLiteDataAdapter(SQLiteCommand selectCommand)
        {
            this.inner = new SqliteDataAdapter(selectCommand.Inner);
        }

        public int Fill(DataTable table)
        {
            return this.inner.Fill(table);
        }

        public void Dispose()
        {
            this.inner.Dispose();
        }
    }
}
