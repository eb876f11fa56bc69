// Stand-in for the SQL Anywhere provider and server, on SQLite: Data Source names the file
// "<Data Source>.db" in the working directory, opened read-only. UID and PWD are not checked.
using Microsoft.Data.Sqlite;
using System;
using System.Data;
using System.Data.Common;

namespace iAnywhere.Data.SQLAnywhere
{
    public class SAConnection(string connectionString)
        : SqliteConnection("Data Source=" + new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"] + ".db; Mode=ReadOnly")
    {
        public override void Open()
        {
            try
            {
                base.Open();
            }
            catch (SqliteException ex)
            {
                throw new SAException(ex.Message);
            }
        }
    }

    public class SADataAdapter(string sql, SAConnection connection)
    {
        public SqliteCommand SelectCommand { get; } = new SqliteCommand(sql, connection);

        public void Fill(DataSet dataSet)
        {
            // Each ? takes the next parameter, whatever its name; SQLite binds by name.
            var parts = sql.Split('?');
            SelectCommand.CommandText = parts[0];
            for (int i = 1; i < parts.Length; i++)
            {
                SelectCommand.CommandText += "@" + SelectCommand.Parameters[i - 1].ParameterName + parts[i];
            }
            try
            {
                using var reader = SelectCommand.ExecuteReader();
                dataSet.Tables.Add().Load(reader);
            }
            catch (SqliteException ex)
            {
                throw new SAException(ex.Message);
            }
        }
    }

    public class SAException(string message) : Exception(message)
    {
    }
}
