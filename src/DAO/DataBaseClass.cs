/*
 * Builds a PostgreSQL connection string in the constructor from fixed host, port, user, credential
 * and database values. Subclasses open their own connections from connString.
 */
using Npgsql;

namespace TelreVex.DAO
{
    class DataBaseClass
    {
        static readonly string serverName = "127.0.0.1";
        static readonly string port = "5432";
        static readonly string userName = "postgres";
        static readonly string password = "<db-password>";
        static readonly string databaseName = "telrevex";

        public NpgsqlConnection pgsqlConnection = null;
        public string connString = null;

        public DataBaseClass()
        {
            connString = string.Format("Server={0};Port={1};User Id={2};Password={3};Database={4};", serverName, port, userName, password, databaseName);
        }
    }
}
