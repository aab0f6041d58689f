/*
 * Thin MySQL helpers: EstablishConnection opens a connection from the "pos" connection string, and
 * List and sqlExecute run SQL text on a connection that the caller passes in and must later close.
 */
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace POSControl
{
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            MySqlConnection objConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["pos"].ConnectionString);
            objConn.Open();
            return objConn;
        }

        public DataTable List(string SQL, MySqlConnection objConn)
        {
            DataTable dt = new DataTable();
            new MySqlDataAdapter(SQL, objConn).Fill(dt);
            return dt;
        }

        public int sqlExecute(string SQL, MySqlConnection objConn)
        {
            // Returns the count of affected rows that MySQL reports.
            return new MySqlCommand(SQL, objConn).ExecuteNonQuery();
        }
    }
}
