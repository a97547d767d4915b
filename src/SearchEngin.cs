/*
 * Validates typed input and looks up mobile prefixes, cities, IP addresses, area codes, postcodes,
 * ID numbers and provinces in CSV files under MainForm.dbPath through CSVDataAdapter. Each public
 * Search method trims its input and runs private checks, which show a message box and return false
 * on failure. It then adds CSVFillFilter conditions and fills a DataSet. The shared
 * MainForm.splash is shown with a caption while the file is read, and hidden before any result
 * window opens. Single-record lookups format text for a ShowResultForm; the list lookups pass the
 * whole table to a RegionListForm or report that nothing was found.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;              //提供用于操作字符串的类
using System.Text.RegularExpressions;
using System.IO;                //提供用于创建、复制、删除、移动和打开文件的类

namespace SmartCodeProSP
{
    /// <summary>
    /// 搜索引擎
    /// </summary>
    public class SearchEngin
    {
        /// <summary>
        /// 检测查询条件是否为空
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <returns>返回是否为空</returns>
        private static bool IsInputCondition(string condition)
        {
            // Only an exactly empty string fails; every caller trims first, so whitespace-only
            // input also stops here with a message.
            if (condition == "")
            {
                MessageBox.Show("请输入查询条件", "输入错误");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检测查询条件是否为数字
        /// </summary>
        /// <param name="num">查询条件</param>
        /// <returns>返回是否为数字</returns>
        private static bool IsNumber(string num)
        {
            // Accepts one or more ASCII digits only; signs, spaces, decimal points and full-width
            // digits all fail.
            if (!Regex.IsMatch(num, @"^[0-9]+$"))
            {
                MessageBox.Show("请输入数字", "输入错误");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 根据给定的文件名检查相应的数据库文件是否存在
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>返回判断值</returns>
        private static bool IsDbExists(string fileName)
        {
            // Used by every lookup except SearchMobile, which tests its per-prefix file with
            // File.Exists directly and shows a different message.
            if (!File.Exists(fileName))
            {
                MessageBox.Show("你所查信息的数据库文件不存在", "数据库不存在");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否为合法的IP地址
        /// </summary>
        /// <param name="num">IP地址</param>
        /// <returns></returns>
        private static bool IsIP(string num)
        {
            string reg = @"^(0|[1-9]\d?|[0-1]\d{2}|2[0-4]\d|25[0-5])\."
                + @"(0|[1-9]\d?|[0-1]\d{2}|2[0-4]\d|25[0-5])\."
                + @"(0|[1-9]\d?|[0-1]\d{2}|2[0-4]\d|25[0-5])\."
                + @"(0|[1-9]\d?|[0-1]\d{2}|2[0-4]\d|25[0-5])$";
            if (!Regex.IsMatch(num, reg))
            {
                MessageBox.Show("请输入合法的IP地址", "输入错误");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 将IP地址中的三位全部补为0
        /// </summary>
        /// <param name="num">IP地址</param>
        /// <returns></returns>
        private static string AddZeroIP(string num)
        {
            #region 三位数补0
            // Relies on IsIP having passed, so there are exactly four parts of one to three digits
            // each; with fewer parts iparr[i] would throw.
            string[] iparr = num.Split(new string[] { "." }, StringSplitOptions.None);

            for (int i = 0; i <= 3; i++)
            {
                if (iparr[i].Length == 1)
                    iparr[i] = "00" + iparr[i];
                else if (iparr[i].Length == 2)
                    iparr[i] = "0" + iparr[i];
            }
            #endregion

            return string.Join(".", iparr);
        }

        /// <summary>
        /// 根据身份证号码计算验证位
        /// </summary>
        /// <param name="sfzNumber">身份证号码</param>
        /// <returns></returns>
        private static string SFZNumberToXy(string sfzNumber)
        {
            // Multiplies each of the first 17 characters by the weight at the same index, sums the
            // products and maps sum % 11 to a check character in the switch below. The caller must
            // pass at least 17 characters that are all digits, or Substring or Convert.ToInt32
            // throws.
            int[] qzwz = new int[] { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            int sum = 0;
            String yz = "0";
            for (int i = 0; i <= 16; i++)
            {
                sum = sum + Convert.ToInt32(sfzNumber.Substring(i, 1)) * qzwz[i];
            }
            // The sum is never negative, so the remainder is 0 to 10 and every value has a case,
            // which always overwrites the initial value. Example: a sum of 200 gives 200 % 11 = 2,
            // so the result is "X".
            switch (sum % 11)
            {
                case 0:
                    yz = "1";
                    break;
                case 1:
                    yz = "0";
                    break;
                case 2:
                    yz = "X";
                    break;
                case 3:
                    yz = "9";
                    break;
                case 4:
                    yz = "8";
                    break;
                case 5:
                    yz = "7";
                    break;
                case 6:
                    yz = "6";
                    break;
                case 7:
                    yz = "5";
                    break;
                case 8:
                    yz = "4";
                    break;
                case 9:
                    yz = "3";
                    break;
                case 10:
                    yz = "2";
                    break;
            }
            return yz;
        }

        /// <summary>
        /// 搜索手机号码归属地
        /// </summary>
        /// <param name="mobileNum">手机号码</param>
        public static void SearchMobile(string mobileNum)
        {
            mobileNum = mobileNum.Trim();

            #region 检测和截取数据位数
            // Checks stop at the first failure, so each attempt shows at most one message box.
            if (!IsInputCondition(mobileNum))
                return;
            if (!IsNumber(mobileNum))
                return;

            // Input shorter than seven digits is rejected. The first seven digits are the search
            // key and the first three pick the file: "13812345678" searches for "1381234" in
            // sj138.csv.
            if (mobileNum.Length >= 7)
            {
                string queryNum = mobileNum.Substring(0, 7);
                string fileName = mobileNum.Substring(0, 3);
                #endregion

                #region 检测数据库是否存在
                // The path is plain concatenation, so MainForm.dbPath must already end with a
                // directory separator; the same holds for every file opened here.
                string path = MainForm.dbPath + "sj" + fileName + ".csv";
                if (File.Exists(path))
                {
                    #endregion

                    MainForm.splash.Show("正在查找……");

                    #region 查找记录
                    StringBuilder result = new StringBuilder();
                    DataSet ds = new DataSet();
                    CSVDataAdapter da = new CSVDataAdapter(path, true);

                    // Two conditions are added, one on 号码B and one on 号码E, both compared with the
                    // same seven-digit key.
                    CSVFillFilter filter = new CSVFillFilter();
                    filter.ColumnName = "号码B";
                    filter.Compare = CompareMode.MoreEquals;
                    filter.FilterValue = queryNum;
                    da.Filters.Add(filter);

                    filter = new CSVFillFilter();
                    filter.ColumnName = "号码E";
                    filter.Compare = CompareMode.LessEquals;
                    filter.FilterValue = queryNum;
                    da.Filters.Add(filter);

                    // Only Rows[0] is read below, and ResultCount is set to 1 to match.
                    da.Filters.ResultCount = 1;

                    da.Fill(ds, "sj");

                    DataTable mobile = ds.Tables["sj"];

                    // No match is not an error here: the result window still opens and shows 未知地区.
                    if (mobile.Rows.Count == 0)
                    {
                        result.Append("手机地区　:　未知地区");
                    }
                    else
                    {
                        DataRow dr = mobile.Rows[0];
                        result.Append("手机地区　:　" + dr["地区"] + "\r\n");
                        result.Append("手机类型　:　" + dr["类型"]);
                    }
                    MainForm.splash.Hide();

                    // The window is modal, so this method returns only after the user closes it.
                    ShowResultForm frm = new ShowResultForm(result.ToString());
                    frm.ShowDialog();
                    #endregion
                }
                else
                    MessageBox.Show("无此号码的数据库，请下载最新数据库", "数据不存在");
            }
            else
                MessageBox.Show("输入号码不足7位", "输入错误");
        }

        /// <summary>
        /// 搜索城市的区号、邮编
        /// </summary>
        /// <param name="cityName">城市名</param>
        public static void SearchCity(string cityName)
        {
            cityName = cityName.Trim();

            #region 检测和截取数据位数
            if (!IsInputCondition(cityName))
                return;
            #endregion

            #region 检测数据库是否存在
            string path = MainForm.dbPath + "ybqh.csv";
            if (!IsDbExists(path))
                return;
            #endregion

            MainForm.splash.Show("正在查找……");

            #region 查找记录
            DataSet ds = new DataSet();
            CSVDataAdapter da = new CSVDataAdapter(path, true);   //追加读取选项
            CSVFillFilter filter1 = new CSVFillFilter();
            // Unlike the number lookups, no ResultCount is set, and every row Fill returns is
            // passed to RegionListForm.
            filter1.ColumnName = "县市名";
            filter1.Compare = CompareMode.InStr;
            filter1.FilterValue = cityName;
            da.Filters.Add(filter1);
            da.Fill(ds, "ybqh");

            DataTable yzqh = ds.Tables["ybqh"];
            MainForm.splash.Hide();

            if (yzqh.Rows.Count == 0)
            {
                MessageBox.Show("未找到任何地区", "搜索未获");
            }
            else
            {
                RegionListForm frm = new RegionListForm(yzqh);
                frm.ShowDialog();
                // ShowDialog does not dispose the form when it closes, so the list is disposed
                // here.
                frm.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// 搜索IP地区
        /// </summary>
        /// <param name="ipaddress">IP地址</param>
        public static void SearchIP(string ipaddress)
        {
            ipaddress = ipaddress.Trim();

            #region 检测和处理地址格式
            if (!IsInputCondition(ipaddress))
                return;

            if (!IsIP(ipaddress))
                return;
            #endregion

            #region 检测数据库是否存在
            string path = MainForm.dbPath + "ip.csv";
            if (!IsDbExists(path))
                return;
            #endregion

            // Padding runs only after validation and the file check, and the padded text is the
            // value both filters compare with.
            ipaddress = AddZeroIP(ipaddress);
            MainForm.splash.Show("正在查找……");

            #region 查找记录
            StringBuilder result = new StringBuilder();
            DataSet ds = new DataSet();
            CSVDataAdapter da = new CSVDataAdapter(path, true);

            CSVFillFilter filter = new CSVFillFilter();
            filter.ColumnName = "IPS";
            filter.Compare = CompareMode.MoreEquals;
            filter.FilterValue = ipaddress;
            da.Filters.Add(filter);

            filter = new CSVFillFilter();
            filter.ColumnName = "IPE";
            filter.Compare = CompareMode.LessEquals;
            filter.FilterValue = ipaddress;
            da.Filters.Add(filter);

            da.Filters.ResultCount = 1;

            da.Fill(ds, "ip");
            // Here the splash is hidden right after Fill, before the result text is built.
            MainForm.splash.Hide();

            DataTable dtip = ds.Tables["ip"];

            if (dtip.Rows.Count == 0)
            {
                result.Append("IP地区　:　未知地区");
            }
            else
            {
                DataRow dr = dtip.Rows[0];
                // Lines are joined with \r\n, the line break the multiline text box in
                // ShowResultForm displays.
                result.Append("IP地区1　:　" + dr["位置1"] + "\r\n");
                result.Append("IP地区2　:　" + dr["位置2"]);
            }

            ShowResultForm show = new ShowResultForm(result.ToString());
            show.ShowDialog();
            #endregion
        }

        /// <summary>
        /// 搜索电话归属地
        /// </summary>
        /// <param name="regionCode">查询条件</param>
        public static void SearchPhone(string regionCode)
        {
            regionCode = regionCode.Trim();

            #region 检测和截取数据位数
            if (!IsInputCondition(regionCode))
                return;
            if (!IsNumber(regionCode))
                return;
            #endregion

            #region 检测数据库是否存在
            // The file check runs before the code is normalized below, so a missing file is
            // reported whatever the input.
            string path = MainForm.dbPath + "ybqh.csv";
            if (!IsDbExists(path))
                return;
            #endregion

            // A leading 0 is added when missing, then the key is cut to at most five characters.
            // Example: "755" becomes "0755"; "7551234567" becomes "07551234567" and then "07551".
            if (regionCode.Substring(0, 1) != "0")
                regionCode = "0" + regionCode;

            if (regionCode.Length >= 5)
            {
                regionCode = regionCode.Substring(0, 5);
            }
            MainForm.splash.Show("正在查找……");

            #region 查找记录
            DataSet ds = new DataSet();
            CSVDataAdapter da = new CSVDataAdapter(path, true);   //追加读取选项
            CSVFillFilter filter1 = new CSVFillFilter();
            filter1.ColumnName = "区号";
            // StartsWith on 区号 lets a short key such as "02" return every code that begins with
            // it.
            filter1.Compare = CompareMode.StartsWith;
            filter1.FilterValue = regionCode;
            da.Filters.Add(filter1);
            da.Fill(ds, "ybqh");

            DataTable yzqh = ds.Tables["ybqh"];
            MainForm.splash.Hide();

            if (yzqh.Rows.Count == 0)
            {
                MessageBox.Show("未找到任何地区", "搜索未获");
            }
            else
            {
                RegionListForm frm = new RegionListForm(yzqh);
                frm.ShowDialog();
                frm.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// 搜索邮编归属地
        /// </summary>
        /// <param name="postcode">查询条件</param>
        public static void SearchPost(string postcode)
        {
            postcode = postcode.Trim();

            #region 检测和截取数据位数
            if (!IsInputCondition(postcode))
                return;
            if (!IsNumber(postcode))
                return;

            // Only the first six digits are kept. Shorter input stays as typed and, with
            // StartsWith on 邮编, matches every postcode that begins with it, such as "51" for all
            // codes starting 51.
            if (postcode.Length >= 6)
            {
                postcode = postcode.Substring(0, 6);
            }
            #endregion

            #region 检测数据库是否存在
            string path = MainForm.dbPath + "ybqh.csv";
            if (!IsDbExists(path))
                return;
            #endregion

            MainForm.splash.Show("正在查找……");

            #region 查找记录
            DataSet ds = new DataSet();
            CSVDataAdapter da = new CSVDataAdapter(path, true);   //追加读取选项
            CSVFillFilter filter1 = new CSVFillFilter();
            filter1.ColumnName = "邮编";
            filter1.Compare = CompareMode.StartsWith;
            filter1.FilterValue = postcode;
            da.Filters.Add(filter1);
            da.Fill(ds, "ybqh");

            DataTable yzqh = ds.Tables["ybqh"];
            MainForm.splash.Hide();

            if (yzqh.Rows.Count == 0)
            {
                MessageBox.Show("未找到任何地区", "搜索未获");
            }
            else
            {
                RegionListForm frm = new RegionListForm(yzqh);
                frm.ShowDialog();
                frm.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// 搜索身份证户籍地、出生年月、旧身份证号转换
        /// </summary>
        /// <param name="sfzNumber">身份证号码</param>
        public static void SearchSFZ(string sfzNumber)
        {
            sfzNumber = sfzNumber.Trim();

            #region 检测和截取数据位数
            if (!IsInputCondition(sfzNumber))
                return;
            // An 18-character number may end in the check character X.
            if (!IsNumber(sfzNumber.Length == 18 && sfzNumber.EndsWith("X", StringComparison.OrdinalIgnoreCase) ? sfzNumber.Substring(0, 17) : sfzNumber))
                return;
            #endregion

            #region 检测数据库是否存在
            string path = MainForm.dbPath + "sfz.csv";
            if (!IsDbExists(path))
                return;
            #endregion

            // Fewer than 15 characters is rejected after the file check; 16 or 17 digits take the
            // 15-digit path below, which ignores characters after index 14.
            if (sfzNumber.Length >= 15)
            {
                MainForm.splash.Show("正在查找……");

                #region 查找记录
                string newsfz;
                StringBuilder result = new StringBuilder();
                DataSet ds = new DataSet();
                CSVDataAdapter da = new CSVDataAdapter(path, true);

                // The first six characters are matched with Equals against 编码; if no row matches,
                // the report still goes on with 未知地区.
                CSVFillFilter filter = new CSVFillFilter();
                filter.ColumnName = "编码";
                filter.Compare = CompareMode.Equals;
                filter.FilterValue = sfzNumber.Substring(0, 6);
                da.Filters.Add(filter);

                da.Filters.ResultCount = 1;

                da.Fill(ds, "sfz");

                DataTable dtdq = ds.Tables["sfz"];

                result.Append("查询内容　:　" + sfzNumber + "\r\n");
                if (dtdq.Rows.Count == 0)
                    result.Append("原户籍地　:　" + "未知地区" + "\r\n");
                else
                    result.Append("原户籍地　:　" + dtdq.Rows[0]["地区"] + "\r\n");

                // A shorter number is widened to 18 characters. It takes the first six characters,
                // inserts "19" before the two-digit year, adds the next six and three characters,
                // then appends the check character that SFZNumberToXy computes over these 17.
                // Example: "123456780101001" becomes "12345619780101001" plus its check character.
                if (sfzNumber.Length < 18)
                {
                    newsfz = sfzNumber.Substring(0, 6) + "19" + sfzNumber.Substring(6, 6) + sfzNumber.Substring(12, 3);
                    newsfz = newsfz + SFZNumberToXy(newsfz);
                }
                else
                {
                    // Input of 18 or more characters is used whole. Its check character is not
                    // recomputed.
                    newsfz = sfzNumber;
                }
                result.Append("新身份证　:　" + newsfz + "\r\n");
                // Date and sex come from the 18-character form. Characters 6-9 give the year,
                // 10-11 the month and 12-13 the day, and the digit at index 16 is odd for 男 and
                // even for 女. The example above gives 1978年01月01日 and, with index 16 = 1, 男.
                result.Append("出生年月　:　" + newsfz.Substring(6, 4) + "年" + newsfz.Substring(10, 2) + "月" + newsfz.Substring(12, 2) + "日" + "\r\n");
                if (Convert.ToInt32(newsfz.Substring(16, 1)) % 2 == 0)
                {
                    result.Append("性　　别　:　女");
                }
                else
                {
                    result.Append("性　　别　:　男");
                }

                MainForm.splash.Hide();

                ShowResultForm frm = new ShowResultForm(result.ToString());
                frm.ShowDialog();
                #endregion

            }
            else
                MessageBox.Show("号码位数不够，至少15位", "位数不够");
        }

        /// <summary>
        /// 搜索省份的所有城市的区号、邮编
        /// </summary>
        /// <param name="provinceName">省份名</param>
        public static void SearchProvince(string provinceName)
        {
            provinceName = provinceName.Trim();

            #region 检测和截取数据位数
            if (!IsInputCondition(provinceName))
                return;
            #endregion

            #region 检测数据库是否存在
            string path = MainForm.dbPath + "ybqh.csv";
            if (!IsDbExists(path))
                return;
            #endregion

            MainForm.splash.Show("正在查找……");

            #region 查找记录
            DataSet ds = new DataSet();
            CSVDataAdapter da = new CSVDataAdapter(path, true);   //追加读取选项
            CSVFillFilter filter1 = new CSVFillFilter();
            // Same flow as SearchCity, but rows are selected by the 省名 column instead of the city
            // name column.
            filter1.ColumnName = "省名";
            filter1.Compare = CompareMode.InStr;
            filter1.FilterValue = provinceName;
            da.Filters.Add(filter1);
            da.Fill(ds, "ybqh");

            DataTable yzqh = ds.Tables["ybqh"];
            MainForm.splash.Hide();

            if (yzqh.Rows.Count == 0)
            {
                MessageBox.Show("未找到任何地区", "搜索未获");
            }
            else
            {
                RegionListForm frm = new RegionListForm(yzqh);
                frm.ShowDialog();
                frm.Dispose();
            }
            #endregion
        }
    }
}
