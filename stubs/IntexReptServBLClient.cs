// Stand-in for the client of the INTEX report service: the service, and the INTEX Oracle database
// behind it, can't be had here. It runs the SQL on MariaDB on this machine (stubs/start-db), in
// sql_mode ORACLE, so the given Oracle SQL runs unchanged.
using System.Data;
using MySqlConnector;

namespace ReflectionStudio.Core.Classes
{
    public class IntexReptServBLClient
    {
        private readonly string connectionString = "Server=127.0.0.1;Port=3306;Database=intex;User ID=intex;Password=intex";

        public DataSet RunSQL(string sql)
        {
            DataSet result = new DataSet();
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                new MySqlCommand("SET sql_mode = 'ORACLE,EMPTY_STRING_IS_NULL'", connection).ExecuteNonQuery();
                new MySqlDataAdapter(sql, connection).Fill(result);
            }
            return result;
        }
    }
}
