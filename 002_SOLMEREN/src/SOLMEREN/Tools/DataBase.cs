using System.Data;
using System.Data.SQLite;

namespace SOLMEREN.Tools
{
    /// <summary>
    /// SQLite access over the connection string in CONN. SQL comes already formatted, or with
    /// string.Format arguments; a Password= in CONN encrypts the file.
    /// </summary>
    public abstract class DataBase
    {
        public static string CONN { get; set; }

        private static SQLiteCommand Command(SQLiteConnection conn, string sql, object[] args)
        {
            conn.Open();
            return new SQLiteCommand(args == null || args.Length == 0 ? sql : string.Format(sql, args), conn);
        }

        public static int ExecuteNonQuery(string sql, params object[] args)
        {
            using (var conn = new SQLiteConnection(CONN))
            using (var cmd = Command(conn, sql, args))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The first column of the first row, or default(T) when there is no row.
        /// </summary>
        public static T ExecuteScalar<T>(string sql, params object[] args)
        {
            using (var conn = new SQLiteConnection(CONN))
            using (var cmd = Command(conn, sql, args))
            {
                var value = cmd.ExecuteScalar();
                if (value == null || value is System.DBNull)
                    return default(T);
                return value is T ? (T)value : (T)System.Convert.ChangeType(value, typeof(T));
            }
        }

        public static DataTable ExecuteDataTable(string sql, params object[] args)
        {
            using (var conn = new SQLiteConnection(CONN))
            using (var cmd = Command(conn, sql, args))
            using (var adapter = new SQLiteDataAdapter(cmd))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }
    }
}
