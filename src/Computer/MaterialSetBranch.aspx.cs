/*
 * Links shop branches to the material document setting group named by the KeyID query value, kept
 * as rows of materialdocumenttypeselectsettingshop. Page_Load opens a MySQL connection for the
 * request, and on first load fills two grids. GvBranch lists every active, non-master shop, with
 * the group's linked shops pre-checked. GvProductleve lists only the shops not yet linked. bntOk
 * adds the checked unlinked shops, and bntDeleteShop replaces the group's whole link set with the
 * shops checked in GvBranch; both rebuild the grids after a successful write.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Common;
using ASP;
using POSMySQL;
using BackOfficeClass;
using BackOfficeClass.Configuration;
using MySql.Data.MySqlClient;

public class MaterialSetBranch : System.Web.UI.Page
{
    protected Label Label1;
    protected Label Label2;
    protected Label Label3;
    protected Button bntDeleteShop;
    protected UpdatePanel updatepanel9;
    protected LinkButton LinkButtonselectAllBranch;
    protected LinkButton LinkButtondeleteAllBranch;
    protected UpdatePanel UpdatePanel4;
    protected GridView GvBranch;
    protected UpdatePanel UpdatePanel1;
    protected Label Label4;
    protected Button bntOk;
    protected LinkButton LinkBranchSelectA;
    protected LinkButton LinkBranchClearA;
    protected UpdatePanel UpdatePanel3;
    protected GridView GvProductleve;
    protected UpdatePanel UpdatePanel2;

    /// <summary>
    /// Holds the JavaScript alert text the click handlers build after a write, with wording picked
    /// by the session language.
    /// </summary>
    public string script = "";
    public string scriptRadio = "";
    public string KeyID = "";
    /// <summary>
    /// Replaced by the connection from EstablishConnection on every request and closed in OnUnload,
    /// so each query in this page runs inside that window.
    /// </summary>
    MySqlConnection objConn = new MySqlConnection();
    POSControl.CDBUtil objDB = new POSControl.CDBUtil();
    CCategory getDataInfo = new CCategory();

    /// <summary>
    /// Language and labels are set on every request, but the grids are bound only on first load; on
    /// postbacks their rows and checkbox states come back from view state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["LangID"] == null)
        {
            // With no language chosen the page uses 2, which setTheme treats as the Thai texts;
            // any other value gets English.
            Session["LangID"] = 2;
        }
        int iLang = Convert.ToInt32(Session["LangID"]);
        setTheme(iLang);
        objConn = objDB.EstablishConnection();
        if (!IsPostBack)
        {

            // Without a non-empty KeyID the grids stay unbound, and the handlers would fail when
            // they read Request.QueryString["KeyID"].
            if (Request.QueryString["KeyID"] != null && Request.QueryString["KeyID"].ToString() != "")
            {
                KeyID = Request.QueryString["KeyID"].ToString();
                createShopList();
                InitProductLevel();
            }
            
        }

    }

    /// <summary>
    /// Columns 2 and 3 of both grids are addressed by index, so the grid markup must define at
    /// least four columns in the code/name order these headers assume.
    /// </summary>
    protected void setTheme(int lang)
    {
        if (lang == 2)
        {
            Label2.Text = "กลับหน้าหลัก";
            Label3.Text = "สาขา ร่วมรายการ";
            bntDeleteShop.Text = "บันทึก";
            GvBranch.EmptyDataText = "ไม่พบข้อมูลที่ทำการค้นหา";
            GvBranch.Columns[2].HeaderText = "รหัส ร้านสาขา";

            GvBranch.Columns[3].HeaderText = "ชื่อ ร้านสาขา";

            Label4.Text = "เลือกสาขาที่ต้องการ ร่วมรายการ";
            bntOk.Text = "เพิ่มรายการ";
            GvProductleve.EmptyDataText = "ไม่พบข้อมูลที่ทำการค้นหา";
            GvProductleve.Columns[2].HeaderText = "รหัสร้านสาขา";
            GvProductleve.Columns[3].HeaderText = "ชื่อ ร้านสาขา";
        }
        else
        {
            Label2.Text = "Main Page";
            Label3.Text = "Shop List";
            bntDeleteShop.Text = "Save";
            GvBranch.EmptyDataText = "No data.";
            GvBranch.Columns[2].HeaderText = "Shop Code";
            GvBranch.Columns[3].HeaderText = "Shop Name";

            Label4.Text = "Select Shop List";
            bntOk.Text = "Add";
            GvProductleve.EmptyDataText = "No data.";
            GvProductleve.Columns[2].HeaderText = "Shop Code";
            GvProductleve.Columns[3].HeaderText = "Shop Name";
        }
    }

    string ckCriteria(CheckBoxList objCK)
    {
        string str = "";
        foreach (ListItem li in objCK.Items)
        {
            if (li.Selected)
            {
                if (str == "")
                {
                    str = "'" + li.Value + "'";
                }
                else
                {
                    str = str + ",'" + li.Value + "'";
                }
            }
        }
        return str;
    }

    /// <summary>
    /// Collects the Cells[1] text of each checked row in GvProductleve; createShopList and the
    /// inserts treat that cell as the ProductLevelID.
    /// </summary>
    ArrayList checkedProduct()
    {
        ArrayList productIDList = new ArrayList();
        foreach (GridViewRow row in GvProductleve.Rows)
        {
            // Every row needs a CheckBox with ID ckID; if FindControl finds none the cast yields
            // null and reading Checked throws NullReferenceException.
            if (((CheckBox)row.FindControl("ckID")).Checked)
            {
                productIDList.Add(row.Cells[1].Text);
            }
        }
        return productIDList;
    }

    /// <summary>
    /// Same collection as checkedProduct, taken from GvBranch, so it returns the IDs the user wants
    /// the group to hold after saving.
    /// </summary>
    ArrayList checkedShopID()
    {
        ArrayList productIDList = new ArrayList();
        foreach (GridViewRow row in GvBranch.Rows)
        {
            if (((CheckBox)row.FindControl("ckID")).Checked)
            {
                productIDList.Add(row.Cells[1].Text);
            }
        }
        return productIDList;
    }

    private void InitProductBranch()
    {

        DataTable dt = new DataTable();
        dt = ShopData();
        GvBranch.DataSource = dt;
        GvBranch.DataBind();

    }

    /// <summary>
    /// Binds GvBranch to all candidate shops, then ticks the ones already linked to the current
    /// KeyID.
    /// </summary>
    private void createShopList()
    {

        DataTable dt = new DataTable();
        DataTable dtResult = new DataTable();
        string SQL = "select * from productlevel where IsShop = 1 and MasterShop = 0 and  Deleted =0 order by ProductLevelID";
        dt = objDB.List(SQL, objConn);
        GvBranch.DataSource = dt;
        GvBranch.DataBind();
        // The left join returns one row per link; only its ProductLevelID column is used below for
        // matching.
        SQL = "select * from  materialdocumenttypeselectsettingshop t1  \r\n";
        SQL += "left join productlevel t2 on t1.ProductLevelID = t2.productlevelID  \r\n";
        SQL = SQL + "where SettingGroupID = '" + MySqlHelper.EscapeString(Request.QueryString["KeyID"].ToString()) + "'";
        dtResult = objDB.List(SQL, objConn);

        // Each grid row is compared with every link row until a match; e.g. shops 3, 5 and 7 with
        // only 5 linked leave just row 5 checked, and rows not matched keep the unchecked state
        // they were bound with.
        foreach (GridViewRow row in GvBranch.Rows)
        {
            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                if (row.Cells[1].Text == dtResult.Rows[i]["ProductLevelID"].ToString())
                {
                    ((CheckBox)row.FindControl("ckID")).Checked = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Builds the list of shops the user can still add: the same shop query as GvBranch, minus the
    /// shops the group already holds.
    /// </summary>
    private void InitProductLevel()
    {

        DataTable dt = new DataTable();
        string SQL = "select * from productlevel where IsShop = 1 and MasterShop = 0 and  Deleted =0 order by ProductLevelID";
        dt = objDB.List(SQL, objConn);
        // FilterProductLevel deletes rows from this same table and returns it, so the bound data
        // has the linked shops taken out.
        dt = FilterProductLevel(dt);
        GvProductleve.DataSource = dt;
        GvProductleve.DataBind();


    }
    public DataTable ShopData()
    {
        string SQL = "select * from  materialdocumenttypeselectsettingshop t1  \r\n";
        SQL += "left join productlevel t2 on t1.ProductLevelID = t2.productlevelID  \r\n";
        SQL = SQL + "where SettingGroupID = '" + MySqlHelper.EscapeString(Request.QueryString["KeyID"].ToString()) + "'";
        return (objDB.List(SQL, objConn));
    }


    /// <summary>
    /// Adds client-side hover shading to data rows only, leaving header and footer rows as they
    /// are.
    /// </summary>
    protected void GvProductleve_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            // The previous colour goes into a page-global JavaScript variable, which onmouseout
            // uses to restore it.
            e.Row.Attributes.Add("onmouseover", "currentcolor=this.style.backgroundColor;this.style.backgroundColor='#CCCCCC'");
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=currentcolor");
        }
    }
    /// <summary>
    /// Reads the current group's links and deletes every row of dtProductLevel whose ProductLevelID
    /// is among them; e.g. links 5 and 7 drop those two shops and keep 3.
    /// </summary>
    public DataTable FilterProductLevel(DataTable dtProductLevel)
    {
        DataTable dt = new DataTable();
        dt = objDB.List("select * from  materialdocumenttypeselectsettingshop where SettingGroupID = '" + MySqlHelper.EscapeString(Request.QueryString["KeyID"].ToString()) + "'", objConn);
        ArrayList CheckList = new ArrayList();
        // Seeding the list with "0" also drops any shop whose ProductLevelID is 0, even though no
        // link names it.
        CheckList.Add("0");
        foreach (DataRow dr in dt.Rows)
        {
            CheckList.Add(dr["ProductLevelID"].ToString());
        }

        for (int i = 0; i < dtProductLevel.Rows.Count; i++)
        {
            // Matching is done on string forms of the IDs, because both sides are converted with
            // ToString before comparison.
            if (CheckList.Contains(dtProductLevel.Rows[i]["ProductLevelID"].ToString()))
            {
                dtProductLevel.Rows[i].Delete();
            }
        }
        return dtProductLevel;

    }
    /// <summary>
    /// Appends the shops checked in GvProductleve to the group; existing links are left in place.
    /// </summary>
    protected void bntOk_Click(object sender, EventArgs e)
    {

        ArrayList arrStr = new ArrayList();
        arrStr = checkedProduct();
        int iLang = Convert.ToInt32(Session["LangID"]);
        string sqlIn = "";
        // With nothing checked no SQL is built, and only the "please select" message is set.
        if (arrStr.Count > 0)
        {
            if (arrStr[0].ToString() == "0")
            { 
                //select all data
                DataTable dtall = objDB.List("select * from productlevel where IsShop = 1 and Deleted = 0",objConn);
                arrStr.Clear();
                for (int k = 0; k<dtall.Rows.Count ; k++)
                {
                    arrStr.Add(dtall.Rows[k]["ProductlevelID"].ToString());
                }
            }

            for (int i = 0; i < arrStr.Count; i++)
            {
                // One INSERT statement per selected ID is concatenated into a single batch; e.g.
                // IDs 3 and 7 give two statements sent in one call.
                sqlIn = sqlIn + " insert into materialdocumenttypeselectsettingshop(SettingGroupID,ProductLevelID) values ( '" + MySqlHelper.EscapeString(Request.QueryString["KeyID"].ToString()) + "','" + MySqlHelper.EscapeString(Convert.ToString(arrStr[i])) + "'); \r\n";

            }

            try
            {
                // The whole batch goes in a single sqlExecute call; if it throws, the grids are
                // not rebuilt and the error text becomes the alert.
                objDB.sqlExecute(sqlIn, objConn);
                // Both grids are rebound so the new shops show as checked in GvBranch and
                // disappear from GvProductleve.
                createShopList();
                InitProductLevel();
                if (iLang == 2)
                {
                    script = "alert('ทำรายการเรียบร้อย');";
                }
                else
                {
                    script = "alert('Success.');";
                }

            }
            catch (Exception ex)
            {

                if (iLang == 2)
                {
                    // Single quotes are removed from the exception message because the alert text
                    // is wrapped in single quotes inside the script.
                    script = "alert('ไม่สามารถทำการบันทึกได้ เนื่องจาก" + ex.Message.Replace("'", "") + "');";
                }
                else
                {
                    script = "alert('Error " + ex.Message.Replace("'", "") + "');";
                }
            }




        }
        else
        {
            if (iLang == 2)
            {
                script = "alert('กรุณาเลือกรายการที่ต้องการ');";
            }
            else
            {
                script = "alert('Please select data.');";
            }
        }


    }
    /// <summary>
    /// Saves GvBranch as the exact link set: the group's rows are deleted first and the checked
    /// shops are inserted again.
    /// </summary>
    protected void bntDeleteShop_Click(object sender, EventArgs e)
    {
        ArrayList arrStr = checkedShopID();
        // The batch always starts with the DELETE, so shops unchecked in GvBranch lose their link
        // when it runs.
        string SQLIN = " Delete from materialdocumenttypeselectsettingshop where SettingGroupID ='" + MySqlHelper.EscapeString(Request.QueryString["KeyID"].ToString()) + "'; \r\n";
      
        int iLang = Convert.ToInt32(Session["LangID"]);
        // e.g. checking shops 3 and 7 sends one DELETE plus two INSERTs in one call, leaving the
        // group with exactly 3 and 7.
        if (arrStr.Count > 0)
        {
            for (int i = 0; i < arrStr.Count; i++)
            {
                SQLIN = SQLIN + " insert into materialdocumenttypeselectsettingshop(SettingGroupID,ProductLevelID) values ( '" + MySqlHelper.EscapeString(Request.QueryString["KeyID"].ToString()) + "','" + MySqlHelper.EscapeString(Convert.ToString(arrStr[i])) + "'); \r\n";

            }

            try
            {
                objDB.sqlExecute(SQLIN, objConn);
                // Only GvBranch is rebuilt here; GvProductleve keeps its current rows.
                createShopList();
                if (iLang == 2)
                {
                    script = "alert('บันทึกรายการเรียบร้อย');";
                }
                else
                {
                    script = "alert('Save success.');";
                }

            }
            catch (Exception ex)
            {

                if (iLang == 2)
                {
                    script = "alert('ไม่สามารถทำการบันทึกได้" + ex.Message.Replace("'", "") + "');";
                }
                else
                {
                    script = "alert('Error " + ex.Message.Replace("'", "") + "');";
                }
            }

        }
        else
        {
           
                // With no shop checked, saving runs only the DELETE and empties the group's link
                // set.
                SQLIN = " Delete from materialdocumenttypeselectsettingshop where SettingGroupID ='" + MySqlHelper.EscapeString(Request.QueryString["KeyID"].ToString()) + "';";
                try
                {
                    objDB.sqlExecute(SQLIN, objConn);
                    createShopList();
                    if (iLang == 2)
                    {
                        script = "alert('บันทึกรายการเรียบร้อย');";
                    }
                    else
                    {
                        script = "alert('Save success.');";
                    }

                }
                catch (Exception ex)
                {

                    if (iLang == 2)
                    {
                        script = "alert('ไม่สามารถทำการบันทึกได้" + ex.Message.Replace("'", "") + "');";
                    }
                    else
                    {
                        script = "alert('Error " + ex.Message.Replace("'", "") + "');";
                    }
                }
            }

        
        // Registered through ScriptManager so the alert also runs after a partial postback from an
        // UpdatePanel.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "script_ref_name", script, true);

    }

    /// <summary>
    /// These handlers only change checkbox states on the page; nothing is written until one of the
    /// save buttons is pressed.
    /// </summary>
    protected void LinkBranchSelect_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in GvBranch.Rows)
        {   
            ((CheckBox)row.FindControl("ckID")).Checked = true;     
        }
    }
    protected void LinkBranchClear_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in GvBranch.Rows)
        {
            ((CheckBox)row.FindControl("ckID")).Checked = false;
        }
    }
    protected void LinkBranchSelectA_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in GvProductleve.Rows)
        {
            ((CheckBox)row.FindControl("ckID")).Checked = true;
        }
    }
    protected void LinkBranchClearA_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in GvProductleve.Rows)
        {
            ((CheckBox)row.FindControl("ckID")).Checked = false;
        }
    }

    /// <summary>
    /// Closes the connection opened in Page_Load once the page has finished rendering.
    /// </summary>
    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        objConn.Close();
    }
}
