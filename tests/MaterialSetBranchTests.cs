/*
 * Seeds test shops and one setting group straight into the pos database, then loads the page and
 * replays ASP.NET postbacks by resending its hidden fields with chosen checkboxes and a button or
 * link. Each test checks the grids parsed from the returned HTML and the group rows read back
 * through Group.
 */
using System.Net;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Xunit;

// Drives the page over HTTP as a browser does; ./start.sh must have started it.
public class MaterialSetBranchTests
{
    const string Url = "http://127.0.0.1:8080/Computer/MaterialSetBranch.aspx?KeyID=";
    readonly HttpClient client = new HttpClient();
    string html = "";

    // Shops 9001 (master), 9002, 9003, 9004 (deleted) and 9005; group 9007 holds 9002.
    public MaterialSetBranchTests()
    {
        // Deleting first lets each test start from the same five shops and single group row,
        // whatever earlier runs left behind; the values fill the columns by position.
        Sql("delete from productlevel where ProductLevelID between 9001 and 9005;" +
            "delete from materialdocumenttypeselectsettingshop where SettingGroupID = 9007 or ProductLevelID between 9001 and 9005;" +
            "insert into productlevel values (9001,'S1','Master',1,1,0),(9002,'S2','Two',1,0,0),(9003,'S3','Three',1,0,0),(9004,'S4','Gone',1,0,1),(9005,'S5','Five',1,0,0);" +
            "insert into materialdocumenttypeselectsettingshop values (9007,9002)");
    }

    static string Sql(string sql)
    {
        using var conn = new MySqlConnection("Server=127.0.0.1;Database=pos;Uid=pos;Pwd=pos;SslMode=Disabled");
        conn.Open();
        // ExecuteScalar yields the first column of the first row, so deletes, inserts and a NULL
        // such as group_concat over no rows all come back as an empty string.
        return Convert.ToString(new MySqlCommand(sql, conn).ExecuteScalar()) ?? "";
    }

    static string Group() => Sql("select group_concat(ProductLevelID order by ProductLevelID) from materialdocumenttypeselectsettingshop where ProductLevelID between 9001 and 9005");

    void Open(string keyId = "9007") => html = client.GetStringAsync(Url + keyId).Result;

    // The rows of a grid, among the test's shops: checkbox name, shop id, ticked.
    List<(string Name, string Id, bool Ticked)> Rows(string grid) =>
        Regex.Matches(html, "name=\"(" + grid + "\\$\\w+\\$ckID)\"( checked=\"checked\")?.*?<td>(\\d+)</td>", RegexOptions.Singleline)
            .Select(m => (m.Groups[1].Value, m.Groups[3].Value, m.Groups[2].Success)).Where(r => int.Parse(r.Item2) is >= 9001 and <= 9005).ToList();

    string Box(string grid, string id) => Rows(grid).Single(r => r.Id == id).Name;

    // Posts the form back as the button or link named would, with the given boxes ticked.
    void Post(string control, params string[] ticked)
    {
        // __EVENTTARGET is set again only for names starting with Link, as a link postback does;
        // any other control is sent as a submit button with a value. Ticked boxes send "on", as a
        // browser does for a checkbox without a value.
        var form = Regex.Matches(html, "type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .Select(m => KeyValuePair.Create(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)))
            .Where(f => f.Key != "__EVENTTARGET")
            .Concat(ticked.Select(name => KeyValuePair.Create(name, "on")))
            .Append(control.StartsWith("Link") ? KeyValuePair.Create("__EVENTTARGET", control) : KeyValuePair.Create(control, "x"));
        // The KeyID is read back from the page's own HTML, so a page opened with "abc" keeps
        // posting to KeyID=abc.
        var response = client.PostAsync(Url + Regex.Match(html, "KeyID=([^\"]*)\"").Groups[1].Value, new FormUrlEncodedContent(form)).Result;
        html = response.Content.ReadAsStringAsync().Result;
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
    }

    [Fact]
    public void OpeningListsTheShopsAndTicksTheGroups()
    {
        Open();
        Assert.Contains("สาขา ร่วมรายการ", html);
        // Shops 9001 and 9004 do not appear, and only 9002, which group 9007 holds, is ticked.
        Assert.Equal(new[] { ("9002", true), ("9003", false), ("9005", false) }, Rows("GvBranch").Select(r => (r.Id, r.Ticked)));
    }

    [Theory]
    [InlineData("GvBranch", "LinkButtonselectAllBranch", "LinkButtondeleteAllBranch")]
    [InlineData("GvProductleve", "LinkBranchSelectA", "LinkBranchClearA")]
    public void SelectAllAndClearTickAndUntickEveryRow(string grid, string selectAll, string clear)
    {
        Open();
        Post(selectAll);
        Assert.NotEmpty(Rows(grid));
        Assert.All(Rows(grid), r => Assert.True(r.Ticked));
        Post(clear);
        Assert.NotEmpty(Rows(grid));
        Assert.All(Rows(grid), r => Assert.False(r.Ticked));
    }

    [Fact]
    public void AddInsertsTheTickedShopsAndRefreshesBothLists()
    {
        Open();
        Assert.Equal(new[] { "9003", "9005" }, Rows("GvProductleve").Select(r => r.Id));
        Assert.Contains("onmouseover=\"currentcolor=this.style.backgroundColor;", html);
        Post("bntOk", Box("GvProductleve", "9003"));
        Assert.Equal("9002,9003", Group());
        Assert.Contains("alert('ทำรายการเรียบร้อย');", html);
        Assert.Equal(new[] { ("9002", true), ("9003", true), ("9005", false) }, Rows("GvBranch").Select(r => (r.Id, r.Ticked)));
        Assert.Equal(new[] { "9005" }, Rows("GvProductleve").Select(r => r.Id));
        // Saving with every ticked box in the first grid still ticked leaves the group unchanged.
        Post("bntDeleteShop", Rows("GvBranch").Where(r => r.Ticked).Select(r => r.Name).ToArray());
        Assert.Equal("9002,9003", Group());
    }

    [Fact]
    public void AddWithNothingTickedOrAFailedInsertInsertsNothing()
    {
        Open();
        Post("bntOk");
        Assert.Contains("alert('กรุณาเลือกรายการที่ต้องการ');", html);
        // A non-numeric KeyID makes MySQL reject the insert; the alert carries that error text and
        // the group keeps only 9002.
        Open("abc");
        Post("bntOk", Box("GvProductleve", "9003"));
        Assert.Contains("alert('ไม่สามารถทำการบันทึกได้ เนื่องจากIncorrect integer value", html);
        Assert.Equal("9002", Group());
    }

    [Fact]
    public void SaveKeepsExactlyTheTickedShops()
    {
        Open();
        // Saving with only 9003 ticked replaces 9002 with 9003, so unticked shops are removed.
        Post("bntDeleteShop", Box("GvBranch", "9003"));
        Assert.Equal("9003", Group());
        Assert.Contains("alert('บันทึกรายการเรียบร้อย');", html);
        Assert.Equal(new[] { ("9002", false), ("9003", true), ("9005", false) }, Rows("GvBranch").Select(r => (r.Id, r.Ticked)));
        // With no box ticked, saving empties the group, which Group reports as an empty string.
        Post("bntDeleteShop");
        Assert.Equal("", Group());
    }
}
