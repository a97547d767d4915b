/*
 * Loads a UTF-8, comma-separated file into a new table of a DataSet, keeping only the lines that
 * pass every filter in Filters. Fill takes the column count from the first line, and the column
 * names too when there is a header. It then splits each following line into a row and hands it to
 * IsMatch, which applies each filter in turn with ordinal string tests. Filters and ResultCount
 * are read during Fill, so they must be set before calling it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace SmartCodeProSP
{
    /// <summary>
    /// 过滤条件集合，ResultCount为0时不限行数，为n时找到n行即停止
    /// </summary>
    public class CSVFillFilterCollection : List<CSVFillFilter>
    {
        /// <summary>
        /// Fill compares this with the row count only after adding a row, when the count is at
        /// least 1, so 0 never matches and no limit applies; with 2, Fill returns right after the
        /// second kept row.
        /// </summary>
        public int ResultCount;
    }

    /// <summary>
    /// 读取UTF-8编码、逗号分隔的数据库文件
    /// </summary>
    public class CSVDataAdapter
    {
        private string fileName;
        private bool hasHeader;
        public CSVFillFilterCollection Filters = new CSVFillFilterCollection();

        /// <param name="fileName">数据库文件</param>
        /// <param name="hasHeader">首行是否为列名</param>
        public CSVDataAdapter(string fileName, bool hasHeader)
        {
            this.fileName = fileName;
            this.hasHeader = hasHeader;
        }

        /// <summary>
        /// 将通过全部过滤条件的行填入ds中名为tableName的表
        /// </summary>
        public void Fill(DataSet ds, string tableName)
        {
            DataTable table = ds.Tables.Add(tableName);
            using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8))
            {
                string line = reader.ReadLine();
                if (line == null)
                    return;
                foreach (string cell in line.Split(','))
                    table.Columns.Add(hasHeader ? cell : null);
                if (hasHeader)
                    line = reader.ReadLine();

                for (; line != null; line = reader.ReadLine())
                {
                    DataRow row = table.NewRow();
                    // Split ignores quotes, so a comma inside a value starts a new cell; a line
                    // with more cells than the table has columns makes this assignment throw, and
                    // fewer leave the rest at their default.
                    row.ItemArray = line.Split(',');
                    if (!IsMatch(row))
                        continue;
                    table.Rows.Add(row);
                    if (table.Rows.Count == Filters.ResultCount)
                        return;
                }
            }
        }

        /// <summary>
        /// A row passes only if every filter passes, so an empty Filters accepts all rows; a
        /// CompareMode outside the listed cases leaves pass false and rejects the row, and a
        /// ColumnName not in the table throws.
        /// </summary>
        private bool IsMatch(DataRow row)
        {
            foreach (CSVFillFilter filter in Filters)
            {
                string cell = row[filter.ColumnName].ToString();
                bool pass = false;
                switch (filter.Compare)
                {
                    case CompareMode.StartsWith:
                        pass = cell.StartsWith(filter.FilterValue, StringComparison.Ordinal);
                        break;
                    case CompareMode.EndsWith:
                        pass = cell.EndsWith(filter.FilterValue, StringComparison.Ordinal);
                        break;
                    case CompareMode.Equals:
                        pass = cell == filter.FilterValue;
                        break;
                    case CompareMode.InStr:
                        pass = cell.IndexOf(filter.FilterValue, StringComparison.Ordinal) >= 0;
                        break;
                    // The range compares put FilterValue first: "号码B MoreEquals q" keeps the
                    // rows whose 号码B is at most q.
                    case CompareMode.More:
                        // The comparison is by characters, not by number: with FilterValue
                        // "210000", a cell "99" is not kept, because '2' sorts before '9'.
                        pass = string.CompareOrdinal(filter.FilterValue, cell) > 0;
                        break;
                    case CompareMode.MoreEquals:
                        pass = string.CompareOrdinal(filter.FilterValue, cell) >= 0;
                        break;
                    case CompareMode.Less:
                        pass = string.CompareOrdinal(filter.FilterValue, cell) < 0;
                        break;
                    case CompareMode.LessEquals:
                        pass = string.CompareOrdinal(filter.FilterValue, cell) <= 0;
                        break;
                }
                if (!pass)
                    return false;
            }
            return true;
        }
    }
}
