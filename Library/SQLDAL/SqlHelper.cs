using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace EvreTix.SQLDAL
{
    /// <summary>Data access through the connection string "Connection" of web.config.</summary>
    public static class SqlHelper
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["Connection"].ConnectionString; }
        }

        private static SqlCommand CreateCommand(SqlConnection conn, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            SqlCommand cmd = new SqlCommand(cmdText, conn);
            cmd.CommandType = cmdType;
            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                {
                    if (parm.Value == null)
                        parm.Value = System.DBNull.Value;
                    cmd.Parameters.Add(parm);
                }
            }
            return cmd;
        }

        public static DataTable ExecuteTable(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                DataTable dt = new DataTable();
                new SqlDataAdapter(CreateCommand(conn, cmdType, cmdText, cmdParms)).Fill(dt);
                return dt;
            }
        }

        public static DataTable ExecuteTable(string sql, params SqlParameter[] cmdParms)
        {
            return ExecuteTable(CommandType.Text, sql, cmdParms);
        }

        /// <summary>The reader closes its connection when it is closed.</summary>
        public static SqlDataReader ExecuteReader(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            SqlConnection conn = new SqlConnection(ConnectionString);
            conn.Open();
            return CreateCommand(conn, cmdType, cmdText, cmdParms).ExecuteReader(CommandBehavior.CloseConnection);
        }

        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                return CreateCommand(conn, cmdType, cmdText, cmdParms).ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                return CreateCommand(conn, cmdType, cmdText, cmdParms).ExecuteScalar();
            }
        }

        public static int ExecuteProc(string procName, params SqlParameter[] cmdParms)
        {
            return ExecuteNonQuery(CommandType.StoredProcedure, procName, cmdParms);
        }

        public static int ExecuteSql(string sql, params SqlParameter[] cmdParms)
        {
            return ExecuteNonQuery(CommandType.Text, sql, cmdParms);
        }

        /// <summary>SELECT fields FROM table, with where and order (SQL the callers build) when they are not empty.</summary>
        public static DataTable SelectTable(string fields, string table, string where, string order, params SqlParameter[] cmdParms)
        {
            string sql = "SELECT " + fields + " FROM " + table;
            if (!string.IsNullOrEmpty(where))
                sql += " WHERE " + where;
            if (!string.IsNullOrEmpty(order))
                sql += " ORDER BY " + order;
            return ExecuteTable(CommandType.Text, sql, cmdParms);
        }

        /// <summary>Joins tableA (alias A) with tableB (alias B) on the given condition.</summary>
        public static DataTable JoinQuery(string fields, string tableA, string tableB, string on, string where, string order, params SqlParameter[] cmdParms)
        {
            return SelectTable(fields, tableA + " A LEFT JOIN " + tableB + " B ON " + on, where, order, cmdParms);
        }
    }
}
