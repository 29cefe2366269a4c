/*
 * Opens SQLite connections to a database file and builds its three entity tables when asked. With
 * no path given it uses a default file beside the application. It returns null for a missing file
 * unless creation is allowed, in which case it opens the file and runs ExecuteRevisionUpdate.
 */
using System.Data.SQLite;
using System.IO;

namespace Alvario.Data.MasterData
{
    public class DataBaseMaster
    {
        public static DataBaseMaster Instance { get; } = new DataBaseMaster();

        public SQLiteConnection GetConnection(string connectionPath, bool allowCreateDataBaseSchema)
        {
            connectionPath = connectionPath ?? Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "FlashScannerData.db");
            if (!allowCreateDataBaseSchema && !File.Exists(connectionPath))
                return null;
            var connection = new SQLiteConnection("Data Source=" + connectionPath);
            connection.Open();
            if (allowCreateDataBaseSchema)
                ExecuteRevisionUpdate(connection);
            return connection;
        }

        public void ExecuteRevisionUpdate(SQLiteConnection connection)
        {
            // Rerunning this keeps existing rows, since a table is created only when absent.
            foreach (var table in new[] { "TrashGroupDataEntity", "TrashSourceDataEntity", "AppProcessInfoDataEntity" })
                using (var command = new SQLiteCommand($"CREATE TABLE IF NOT EXISTS {table} (Id INTEGER PRIMARY KEY, Name TEXT)", connection))
                    command.ExecuteNonQuery();
        }
    }
}
