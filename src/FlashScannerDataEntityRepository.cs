/*
 * Defines an abstract base for repositories that work on a SQLite connection, each bound to one
 * entity type deriving from FlashScannerDataEntity. Subclasses get the connection through the
 * constructor and implement the lookups, insert-or-update, update, delete and listing queries
 * against it.
 */
using Alvario.Data.FlashScannerData.Entities;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

namespace Alvario.Data.FlashScannerData.DAL
{
    public abstract class FlashScannerDataEntityRepository<T> where T : FlashScannerDataEntity
    {
        protected FlashScannerDataEntityRepository(System.Data.SQLite.SQLiteConnection databaseConnection)
        {
            // The connection is only stored here; nothing in this class opens, closes or disposes
            // it.
            this.DatabaseConnection = databaseConnection;
        }
        protected System.Data.SQLite.SQLiteConnection DatabaseConnection { get; }

        public abstract T GetById(object id);
        public abstract T GetByName(string name);
        public abstract int InsertOrUpdate(T entity);
        public abstract void Update(T entity);
        public abstract void Delete(T entity);
        public abstract IEnumerable<T> GetAll();
        public abstract IEnumerable<T> GetAllByName(string name);
        public abstract IEnumerable<T> GetAllLikeName(string name);
    }
}
