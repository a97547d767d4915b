/*
 * Defines the comparison kinds and the column, value and comparison triple that SearchEngin adds
 * to an adapter's Filters list before calling Fill.
 */
using System.Windows.Forms;

namespace SmartCodeProSP
{
    #region 自定义过滤类
    public enum CompareMode{ 
        StartsWith,
        EndsWith,
        Equals,
        InStr,
        More,
        MoreEquals,
        Less,
        LessEquals
    };

    /// <summary>
    /// CSVDataAdapter.Fill只读入ColumnName列与FilterValue按Compare比较成立的行
    /// </summary>
    public class CSVFillFilter
    {
        public string ColumnName;
        public CompareMode Compare;
        public string FilterValue;
    }
    #endregion
}
