/*
 * Runs a SQL query against the SQLite database named by the stored connection string and returns
 * the resulting rows as a DataTable.
 */
using System.Data;
using Mono.Data.Sqlite;
namespace sysBaseDAL.common
{
    public class sqlHelper
    {
        private string strConn;
        public sqlHelper(string strConn)
        {
            this.strConn = strConn;
        }
        public DataTable getTableData(string sql)
        {
            DataTable dt = new DataTable();
            // Each call makes and disposes its own connection, and the filled table keeps its rows
            // afterward.
            using (SqliteConnection conn = new SqliteConnection(strConn))
            {
                new SqliteDataAdapter(sql, conn).Fill(dt);
            }
            return dt;
        }
    }
}
