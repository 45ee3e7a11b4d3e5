using MySqlConnector;
using System;
using System.Configuration;
using System.Data;

namespace Core.Data
{
    /// <summary>
    /// Connections and stored-procedure calls against MariaDB. The connection string is "Pkham"
    /// in the config file. Values are bound by position to the parameters the procedure declares.
    /// </summary>
    public static class SqlData
    {
        /// <summary>
        /// An open connection; the caller closes it.
        /// </summary>
        public static MySqlConnection GetConnection()
        {
            var cnn = new MySqlConnection(ConfigurationManager.ConnectionStrings["Pkham"].ConnectionString);
            cnn.Open();
            return cnn;
        }
        /// <summary>
        /// Runs the procedure and returns the value of the output parameter named by returnvalue.
        /// </summary>
        public static object ExecuteProcedure(object v1 = null, object v2 = null, object v3 = null, object v4 = null, object v5 = null,
            object v6 = null, object v7 = null, object v8 = null, object v9 = null, object v10 = null,
            string returnvalue = null, string procedurename = null)
        {
            using (var cnn = GetConnection())
            using (var cmd = Command(cnn, procedurename, v1, v2, v3, v4, v5, v6, v7, v8, v9, v10))
            {
                cmd.ExecuteNonQuery();
                return returnvalue == null ? null : cmd.Parameters[returnvalue].Value;
            }
        }
        /// <summary>
        /// Runs the procedure and returns its rows.
        /// </summary>
        public static DataTable GetData(object v1 = null, object v2 = null, string procedurename = null)
        {
            using (var cnn = GetConnection())
            using (var cmd = Command(cnn, procedurename, v1, v2))
            using (var reader = cmd.ExecuteReader())
            {
                var table = new DataTable();
                table.Load(reader);
                return table;
            }
        }
        private static MySqlCommand Command(MySqlConnection cnn, string procedurename, params object[] values)
        {
            var cmd = new MySqlCommand(procedurename, cnn) { CommandType = CommandType.StoredProcedure };
            MySqlCommandBuilder.DeriveParameters(cmd);
            for (int i = 0; i < cmd.Parameters.Count; i++)
            {
                cmd.Parameters[i].Value = values[i] ?? DBNull.Value;
            }
            return cmd;
        }
    }
}
