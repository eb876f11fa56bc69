/*
 * Looks up inventory records, each with its customer's short name, in a SQL Anywhere database and
 * writes one record as JSON to the console. An optional first argument narrows the query to one
 * equipment id through a bound parameter. SQL Anywhere errors are reported by printing their
 * message.
 */
using iAnywhere.Data.SQLAnywhere;
using Newtonsoft.Json;
using System;
using System.Data;

namespace SQLAnywhere_Reader
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                var connectionString = "Data Source=Calibration Data; UID=mt; PWD=YOUR_PASSWORD";
                using var connection = new SAConnection(connectionString);
                connection.Open();
                string sql = "SELECT";
                sql += " inventory.I4201 as Id_equipo,";
                sql += " inventory.I4202 as Marca,";
                sql += " inventory.I4203 as Modelo,";
                sql += " inventory.I4204 as Descripcion,";
                sql += " inventory.I4206 as Serie,";
                sql += " inventory.I4242 as CodigoServicios,";
                sql += " inventory.I4244 as Sitio,";
                sql += " inventory.I4255 as Precio,";
                sql += " inventory.I4250 as Vigencia,";
                sql += " customers.K4601 as NombreCorto";
                // The left join keeps inventory rows that have no matching customer, and
                // NombreCorto is then null.
                sql += " FROM inventory left join customers on customers.ktag = inventory.ktag";
                if (args.Length > 0)
                {
                    // This placeholder is filled by the parameter added below, so both argument
                    // checks must stay in step.
                    sql += " where inventory.I4201 = ?";
                }
                SADataAdapter dataAdapter = new SADataAdapter(sql, connection);
                if (args.Length > 0)
                {
                    dataAdapter.SelectCommand.Parameters.AddWithValue("Id_equipo", args[0]);
                }
                DataSet dataSet = new DataSet();
                // The result lands in Tables[0], whose count decides the output below.
                dataAdapter.Fill(dataSet);
                // Only the first row is printed. An empty result prints that no record was found.
                var jsonEquipo = dataSet.Tables[0].Rows.Count == 0 ? "No record found"
                    : JsonConvert.SerializeObject(dataSet.Tables[0].Rows[0]);
                Console.WriteLine(jsonEquipo);
                connection.Close();
            }
            catch (SAException ex)
            {
                // Other exception types are not caught here.
                Console.WriteLine(ex.Message);
            }

        }
    }
}
