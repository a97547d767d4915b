/*
 * Runs each lookup end to end through MainForm's menu and reads the answer off whatever window the
 * lookup opens. Lookup starts a Windows Forms timer, clicks the menu item, and lets the timer
 * record and close every window other than the main form and the splash. Tests run one at a time
 * because Application.OpenForms and the splash are shared across the process.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SmartCodeProSP;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SearchEnginTests
{
    // Types the input into the main window, picks item `index` of its 查询 menu, and returns what
    // the dialog showed: the result text, the region list's 县市名 column, or a message box's caption.
    static string Lookup(int index, string input)
    {
        string seen = null;
        // Its ticks come through the thread's message loop, so they can fire only while a window
        // opened from PerformClick runs a loop of its own; otherwise seen stays null.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            // The copy is needed because Close removes forms from OpenForms while it is being
            // walked.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (f is MainForm || f is Splash)
                    continue;
                if (f is ShowResultForm)
                    seen = ((ShowResultForm)f).txtShow.Text;
                else if (f is RegionListForm)
                    seen = CSVDataAdapterTests.Cities((DataTable)f.Controls.OfType<DataGrid>().Single().DataSource);
                else
                    seen = f.Text;
                // Closing a modal window ends its loop so PerformClick can return; if several
                // windows are seen, the last one's value is kept.
                f.Close();
            }
        };
        timer.Start();
        using (MainForm main = new MainForm())
        {
            main.Controls.OfType<TextBox>().Single().Text = input;
            // The index follows the order in which MainForm added the items, and the constants
            // below match it.
            main.Menu.MenuItems[0].MenuItems[index].PerformClick();
        }
        timer.Stop();
        return seen;
    }

    const int Mobile = 0, City = 1, Province = 2, Phone = 3, Post = 4, SFZ = 5, IP = 6;

    [Fact]
    public void MobileShowsRegionAndTypeOfItsRange()
    {
        Assert.Equal("手机地区　:　上海\r\n手机类型　:　全球通", Lookup(Mobile, "13916501234"));
    }

    [Fact]
    public void CityListsEveryCityHoldingTheName()
    {
        Assert.Equal("广州市,苏州市,杭州市", Lookup(City, "州"));
    }

    [Fact]
    public void ProvinceListsAllItsCities()
    {
        Assert.Equal("广州市,深圳市,珠海市", Lookup(Province, "广东"));
    }

    [Fact]
    public void AreaCodeGetsLeadingZeroAndListsLongerCodes()
    {
        Assert.Equal("深圳市,珠海市", Lookup(Phone, "75"));
    }

    [Fact]
    public void PostcodeListsRegionsStartingWithIt()
    {
        Assert.Equal("广州市,深圳市,珠海市", Lookup(Post, "51"));
    }

    [Fact]
    public void IdCardShowsRegionNewNumberBirthAndSex()
    {
        // The first case is a 15-digit number shown in its 18-digit form; the third has X as its
        // last character.
        Assert.Equal("查询内容　:　440106800101123\r\n原户籍地　:　广东省广州市天河区\r\n"
            + "新身份证　:　440106198001011230\r\n出生年月　:　1980年01月01日\r\n性　　别　:　男",
            Lookup(SFZ, "440106800101123"));
        Assert.Equal("查询内容　:　310101199512240020\r\n原户籍地　:　上海市黄浦区\r\n"
            + "新身份证　:　310101199512240020\r\n出生年月　:　1995年12月24日\r\n性　　别　:　女",
            Lookup(SFZ, "310101199512240020"));
        Assert.Equal("查询内容　:　11010119900307117X\r\n原户籍地　:　北京市东城区\r\n"
            + "新身份证　:　11010119900307117X\r\n出生年月　:　1990年03月07日\r\n性　　别　:　男",
            Lookup(SFZ, "11010119900307117X"));
    }

    [Fact]
    public void IpShowsLocationOfItsPaddedRange()
    {
        Assert.Equal("IP地区1　:　局域网\r\nIP地区2　:　保留地址", Lookup(IP, "10.0.0.1"));
    }

    [Fact]
    public void BadInputIsRefused()
    {
        // Input that is blank, has letters, has an IP part above 255 or with a leading zero, or is
        // a short mobile number is refused; a short ID number gets its own caption.
        Assert.Equal("输入错误", Lookup(City, "   "));
        Assert.Equal("输入错误", Lookup(Phone, "0755a"));
        Assert.Equal("输入错误", Lookup(IP, "256.1.1.1"));
        Assert.Equal("输入错误", Lookup(IP, "01.2.3.4"));
        Assert.Equal("输入错误", Lookup(Mobile, "139165"));
        Assert.Equal("位数不够", Lookup(SFZ, "44010680010112"));
    }

    [Fact]
    public void MissingDataIsReported()
    {
        Assert.Equal("数据不存在", Lookup(Mobile, "15012345678"));
        Assert.Equal("手机地区　:　未知地区", Lookup(Mobile, "13999999999"));
        Assert.Equal("IP地区　:　未知地区", Lookup(IP, "1.1.1.1"));
        Assert.Contains("原户籍地　:　未知地区", Lookup(SFZ, "999999800101123"));
        Assert.Equal("搜索未获", Lookup(Province, "西藏"));
    }
}
