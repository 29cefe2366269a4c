/*
 * xUnit tests that drive the repositories through UnitOfWorkFlashScannerData against throwaway
 * database files. They check that opening without schema creation does not create a missing file,
 * and that a disposed unit of work can no longer query. They also check that the schema update can
 * be rerun without losing rows. For each entity type they run an insert, lookup, replace, update
 * and delete cycle.
 */
using Alvario.Data.FlashScannerData.DAL;
using Alvario.Data.FlashScannerData.Entities;
using System;
using System.IO;
using System.Linq;
using Xunit;

public class UnitOfWorkFlashScannerDataTests
{
    [Fact]
    public void OpensOnlyWhatMayBeCreatedAndDisposes()
    {
        var path = Path.GetTempPath() + Guid.NewGuid();
        new UnitOfWorkFlashScannerData(path).Dispose();
        Assert.False(File.Exists(path));
        foreach (var created in new[] { path, null })
        {
            var unitOfWork = new UnitOfWorkFlashScannerData(created, true);
            unitOfWork.Dispose();
            Assert.ThrowsAny<Exception>(() => unitOfWork.TrashGroupDataEntityRepository.GetAll());
            // The file now exists, so opening it without the creation flag still finds the table.
            new UnitOfWorkFlashScannerData(created).TrashGroupDataEntityRepository.GetAll();
        }
    }

    [Fact]
    public void RevisionUpdateAddsMissingSchemaAndKeepsRows()
    {
        // GetTempFileName creates an empty file, so it opens without the creation flag.
        var unitOfWork = new UnitOfWorkFlashScannerData(Path.GetTempFileName());
        unitOfWork.ExecuteRevisionUpdate();
        var id = unitOfWork.TrashSourceDataEntityRepository.InsertOrUpdate(new TrashSourceDataEntity { Name = "p" });
        unitOfWork.ExecuteRevisionUpdate();
        Assert.Equal("p", unitOfWork.TrashSourceDataEntityRepository.GetById(id).Name);
    }

    private static void Keeps<T>(Func<UnitOfWorkFlashScannerData, FlashScannerDataEntityRepository<T>> repositoryOf) where T : FlashScannerDataEntity, new()
    {
        var repository = repositoryOf(new UnitOfWorkFlashScannerData(Path.GetTempFileName(), true));
        var second = new T { Name = "bcd" };
        repository.InsertOrUpdate(new T { Name = "a" });
        // In an empty table the three inserts receive keys 1, 2 and 3.
        Assert.Equal(2, repository.InsertOrUpdate(second));
        repository.InsertOrUpdate(new T { Name = "a" });
        Assert.Equal("bcd", repository.GetById(2).Name);
        // Rows 1 and 3 are both named a, and key order puts 1 first.
        Assert.Equal(1, repository.GetByName("a").Id);
        Assert.Equal(new[] { 1, 3 }, repository.GetAllByName("a").Select(e => e.Id));
        Assert.Equal(2, repository.GetAllLikeName("c").Single().Id);
        second.Name = "g";
        // second already carries Id 2, so this replaces that row instead of adding one.
        Assert.Equal(2, repository.InsertOrUpdate(second));
        repository.Update(new T { Id = 1, Name = "d" });
        repository.Delete(new T { Id = 3 });
        // Only rows 1 and 2 remain, returned in key order.
        Assert.Equal(new[] { "d", "g" }, repository.GetAll().Select(e => e.Name));
    }

    [Fact] public void KeepsTrashGroups() => Keeps(unitOfWork => unitOfWork.TrashGroupDataEntityRepository);
    [Fact] public void KeepsTrashSources() => Keeps(unitOfWork => unitOfWork.TrashSourceDataEntityRepository);
    [Fact] public void KeepsAppProcessInfos() => Keeps(unitOfWork => unitOfWork.AppProcessInfoDataEntityRepository);
}
