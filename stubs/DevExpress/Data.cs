// Stand-in for DevExpress.Data: the data-controller switch and the sort order enum.
namespace DevExpress.Data
{
    public class CurrencyDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }

    public enum ColumnSortOrder
    {
        None,
        Ascending
    }
}
