/*
 * Checks CSVDataAdapter against the data files under MainForm.dbPath, each read with a header row.
 * Fill builds an adapter with the given filters and limit and returns the filled table; Cities
 * joins its 县市名 values in file order and is reused by SearchEnginTests.
 */
using System.Data;
using System.IO;
using System.Linq;
using SmartCodeProSP;
using Xunit;

public class CSVDataAdapterTests
{
    static DataTable Fill(string file, int resultCount, params CSVFillFilter[] filters)
    {
        CSVDataAdapter da = new CSVDataAdapter(Path.Combine(MainForm.dbPath, file), true);
        foreach (CSVFillFilter filter in filters)
            da.Filters.Add(filter);
        da.Filters.ResultCount = resultCount;
        DataSet ds = new DataSet();
        da.Fill(ds, "t");
        return ds.Tables["t"];
    }

    static CSVFillFilter Filter(string column, CompareMode compare, string value)
    {
        return new CSVFillFilter { ColumnName = column, Compare = compare, FilterValue = value };
    }

    internal static string Cities(DataTable table)
    {
        return string.Join(",", table.Rows.Cast<DataRow>().Select(r => r["县市名"]));
    }

    [Theory]
    [InlineData("区号", CompareMode.StartsWith, "05", "苏州市,杭州市,宁波市")]
    [InlineData("区号", CompareMode.EndsWith, "5", "深圳市,南京市")]
    [InlineData("区号", CompareMode.Equals, "02", "")]
    [InlineData("县市名", CompareMode.InStr, "海", "上海市,珠海市")]
    [InlineData("邮编", CompareMode.More, "210000", "北京市,上海市")]
    [InlineData("邮编", CompareMode.MoreEquals, "210000", "北京市,上海市,南京市")]
    [InlineData("邮编", CompareMode.Less, "510000", "深圳市,珠海市")]
    [InlineData("邮编", CompareMode.LessEquals, "510000", "广州市,深圳市,珠海市")]
    public void CompareRules(string column, CompareMode compare, string value, string cities)
    {
        // Expected lists follow row order in ybqh.csv; an empty string means no row passed.
        Assert.Equal(cities, Cities(Fill("ybqh.csv", 0, Filter(column, compare, value))));
    }

    [Fact]
    public void RowsMustPassEveryFilterUpToResultCount()
    {
        // The limit of 2 stops Fill after the first two matching rows.
        Assert.Equal("广州市,深圳市", Cities(Fill("ybqh.csv", 2, Filter("省名", CompareMode.InStr, "省"))));
        // Because the range filters put FilterValue first, this pair keeps rows with 号码B at most
        // 1392450 and 号码E at least 1392450, that is, the range holding that number.
        DataTable range = Fill("sj139.csv", 0, Filter("号码B", CompareMode.MoreEquals, "1392450"),
            Filter("号码E", CompareMode.LessEquals, "1392450"));
        Assert.Equal("广东广州", range.Rows.Cast<DataRow>().Single()["地区"]);
        DataTable none = Fill("sfz.csv", 0, Filter("编码", CompareMode.Equals, "999999"));
        Assert.Equal(0, none.Rows.Count);
        // A search with no hits still gets the header's columns.
        Assert.Equal(2, none.Columns.Count);
    }
}
