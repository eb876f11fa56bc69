/*
 * Runs the program's entry point in-process against a freshly built SQLite file named "Calibration
 * Data.db", then checks the captured console output. Each run deletes the file first and rebuilds
 * it only when asked, so the tests share no state through it.
 */
using iAnywhere.Data.SQLAnywhere;
using Microsoft.Data.Sqlite;
using System;
using System.IO;
using Xunit;

namespace SQLAnywhere_Reader.Tests
{
    public class ProgramTests
    {
        static string Run(bool withDatabase, params string[] args)
        {
            // Pooled connections can keep the file open, so pools are cleared before the delete.
            SqliteConnection.ClearAllPools();
            File.Delete("Calibration Data.db");
            if (withDatabase)
            {
                using var connection = new SqliteConnection("Data Source=Calibration Data.db");
                connection.Open();
                // The script path is resolved from the test run's working directory.
                var sql = File.ReadAllText("../../../../stubs/calibration-data.sql")
                    + "INSERT INTO customers VALUES (1, 'ACME');"
                    + "INSERT INTO inventory (ktag, I4201) VALUES (1, 'E1'), (9, 'E2');";
                new SqliteCommand(sql, connection).ExecuteNonQuery();
            }
            var output = new StringWriter();
            Console.SetOut(output);
            typeof(SAConnection).Assembly.EntryPoint.Invoke(null, [args]);
            return output.ToString();
        }

        [Fact]
        public void WithIdPrintsThatEquipment()
        {
            Assert.Contains("[\"E2\",null,null,null,null,null,null,null,null,null]", Run(true, "E2"));
            // E9 was never inserted, so no row matches.
            Assert.Contains("No record", Run(true, "E9"));
        }

        [Fact]
        public void WithoutIdPrintsTheFirstEquipment()
        {
            Assert.Contains("[\"E1\",null,null,null,null,null,null,null,null,\"ACME\"]", Run(true));
        }

        [Fact]
        public void MissingDatabasePrintsTheMessage()
        {
            // With no file present, the read-only open fails and SQLite's message is printed.
            Assert.Contains("unable to open database file", Run(false));
        }
    }
}
