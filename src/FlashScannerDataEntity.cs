/*
 * Entity shapes for the three tables: each carries an Id and a Name, and its class name is its
 * table name.
 */
namespace Alvario.Data.FlashScannerData.Entities
{
    public abstract class FlashScannerDataEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
    public class TrashGroupDataEntity : FlashScannerDataEntity { }
    public class TrashSourceDataEntity : FlashScannerDataEntity { }
    public class AppProcessInfoDataEntity : FlashScannerDataEntity { }
}
