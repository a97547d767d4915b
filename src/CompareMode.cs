using System.Windows.Forms;

namespace SmartCodeProSP
{
    #region 自定义过滤类
    /// <summary>
    /// Used as CSVFillFilter.Compare. The search code uses StartsWith, Equals, InStr, MoreEquals
    /// and LessEquals.
    /// </summary>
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
    #endregion
}
