/*
 * Implements the data operations once, generically, for all three entity types, over a connection
 * the caller supplies. Each public method inserts the entity's class name into its SQL as the
 * table name and runs it through Query. Query binds @id and @name and turns the rows into new
 * entities. The three concrete classes only fix the type parameter.
 */
using Alvario.Data.FlashScannerData.Entities;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace Alvario.Data.FlashScannerData.DAL
{
    // Every repository's work, on the table named after its entity.
    public abstract class SQLiteDataEntityRepository<T> : FlashScannerDataEntityRepository<T> where T : FlashScannerDataEntity, new()
    {
        protected SQLiteDataEntityRepository(SQLiteConnection databaseConnection) : base(databaseConnection) { }

        /// <summary>
        /// Serves reads and writes alike, returning an empty list for statements that yield no
        /// rows. Both parameters are bound even when the SQL ignores one. Column 0 is read as the
        /// integer Id, and column 1 as Name, which is null when the stored value is not text.
        /// </summary>
        private List<T> Query(string sql, object id, object name)
        {
            var command = new SQLiteCommand(string.Format(sql, typeof(T).Name), this.DatabaseConnection);
            command.Parameters.AddWithValue("@id", id);
            command.Parameters.AddWithValue("@name", name);
            var entities = new List<T>();
            using (command)
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                    entities.Add(new T { Id = reader.GetInt32(0), Name = reader[1] as string });
            return entities;
        }

        /// <summary>
        /// ORDER BY Id makes the first match the lowest key, which GetById and GetByName rely on.
        /// </summary>
        private List<T> Select(string where, object id, string name) => Query("SELECT * FROM {0} WHERE " + where + " ORDER BY Id", id, name);

        public override T GetById(object id) => Select("Id = @id", id, null).FirstOrDefault();
        public override T GetByName(string name) => GetAllByName(name).FirstOrDefault();
        public override int InsertOrUpdate(T entity)
        {
            // NULLIF turns an Id of 0 into NULL so SQLite assigns the next key, while a nonzero Id
            // replaces or creates the row with that key.
            Query("INSERT OR REPLACE INTO {0} (Id, Name) VALUES (NULLIF(@id, 0), @name)", entity.Id, entity.Name);
            // Writes the key back into the entity, e.g. a new entity in an empty table gets 1.
            return entity.Id = (int)this.DatabaseConnection.LastInsertRowId;
        }
        public override void Update(T entity) => Query("UPDATE {0} SET Name = @name WHERE Id = @id", entity.Id, entity.Name);
        public override void Delete(T entity) => Query("DELETE FROM {0} WHERE Id = @id", entity.Id, entity.Name);
        /// <summary>
        /// The always-true condition lets the shared WHERE clause select every row.
        /// </summary>
        public override IEnumerable<T> GetAll() => Select("1 = 1", null, null);
        public override IEnumerable<T> GetAllByName(string name) => Select("Name = @name", null, name);
        /// <summary>
        /// Wraps the text in % for a substring match, so "c" finds "bcd".
        /// </summary>
        public override IEnumerable<T> GetAllLikeName(string name) => Select("Name LIKE @name", null, "%" + name + "%");
    }

    public class TrashGroupDataEntityRepository : SQLiteDataEntityRepository<TrashGroupDataEntity>
    {
        public TrashGroupDataEntityRepository(SQLiteConnection databaseConnection) : base(databaseConnection) { }
    }
    public class TrashSourceDataEntityRepository : SQLiteDataEntityRepository<TrashSourceDataEntity>
    {
        public TrashSourceDataEntityRepository(SQLiteConnection databaseConnection) : base(databaseConnection) { }
    }
    public class AppProcessInfoDataEntityRepository : SQLiteDataEntityRepository<AppProcessInfoDataEntity>
    {
        public AppProcessInfoDataEntityRepository(SQLiteConnection databaseConnection) : base(databaseConnection) { }
    }
}
