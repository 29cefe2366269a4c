/*
 * Groups three repositories behind one SQLite connection taken from the DataBaseMaster singleton,
 * optionally for a given path and with schema creation allowed. Each repository is built on first
 * access and then cached, so all of them share that single connection. Revision updates run on the
 * same connection. Disposing the unit disposes the connection, so repositories obtained earlier
 * should not be used afterwards.
 */
using Alvario.Data.FlashScannerData.Entities;
using Alvario.Data.MasterData;
using System;

namespace Alvario.Data.FlashScannerData.DAL
{
    public class UnitOfWorkFlashScannerData : IDisposable
    {
        private readonly System.Data.SQLite.SQLiteConnection dataBaseConnection;
        public UnitOfWorkFlashScannerData(string connectionPath = null, bool allowCreateDataBaseSchema = false)
        {
            // The default null path and false flag are passed straight through; GetConnection
            // decides what they mean.
            dataBaseConnection = DataBaseMaster.Instance.GetConnection(connectionPath, allowCreateDataBaseSchema);
        }

        private TrashGroupDataEntityRepository trashGroupDataEntityRepository;
        public virtual TrashGroupDataEntityRepository TrashGroupDataEntityRepository
        {
            get
            {
                // After the first read the cached instance is returned, so callers get the same
                // repository for as long as this unit lives.
                if (trashGroupDataEntityRepository != null)
                    return trashGroupDataEntityRepository;
                trashGroupDataEntityRepository = new TrashGroupDataEntityRepository(this.dataBaseConnection);
                return trashGroupDataEntityRepository;
            }
        }

        private TrashSourceDataEntityRepository trashSourceDataEntityRepository;
        public virtual TrashSourceDataEntityRepository TrashSourceDataEntityRepository
        {
            get
            {
                if (trashSourceDataEntityRepository != null)
                    return trashSourceDataEntityRepository;
                trashSourceDataEntityRepository = new TrashSourceDataEntityRepository(this.dataBaseConnection);
                return trashSourceDataEntityRepository;
            }
        }

        private AppProcessInfoDataEntityRepository appProcessInfoDataEntityRepository;
        public virtual AppProcessInfoDataEntityRepository AppProcessInfoDataEntityRepository
        {
            get
            {
                if (appProcessInfoDataEntityRepository != null)
                    return appProcessInfoDataEntityRepository;
                appProcessInfoDataEntityRepository = new AppProcessInfoDataEntityRepository(this.dataBaseConnection);
                return appProcessInfoDataEntityRepository;
            }
        }

        public void ExecuteRevisionUpdate()
        {
            // Passes this unit's own connection rather than letting DataBaseMaster pick one.
            DataBaseMaster.Instance.ExecuteRevisionUpdate(this.dataBaseConnection);
        }

        public void Dispose()
        {
            // The null-conditional keeps Dispose from throwing when no connection was obtained.
            this.dataBaseConnection?.Dispose();
        }
    }
}
