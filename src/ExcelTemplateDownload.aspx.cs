/*
 * Serves a stored Excel template as a file download for the form named by the iFormID query value.
 * The isDetail flag chooses whether the file name comes from bscDataBill (main form) or
 * bscChildTables (a child table named by tableName). The name is mapped under
 * Files/Excel/ExcelTemplate/, and the file's bytes are streamed as an attachment. If no row or
 * file is found, the page shows a browser alert instead.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using sysBaseDAL;
using sysBaseDAL.common;
using System.Data;
using System.Configuration;
public partial class Base_FileUpload_ExcelTemplateDownload : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing iFormID becomes an empty string, and then nothing is sent beyond the normal
        // page.
        string iFormID = Request["iFormID"] == null ? "" : Request["iFormID"].ToString();
        if (iFormID != "")
        {
            string strConn = ConfigurationManager.ConnectionStrings["SysBase"].ConnectionString;
            sqlHelper sh = new sqlHelper(strConn);
            // Only the exact value "1" selects the child-table lookup; any other value or none
            // uses the main form.
            bool isDetail = Request["isDetail"] == null ? false : Request["isDetail"].ToString() == "1";
            DataTable dt = new DataTable();
            string fileName = "";
            string filePath = "";
            if (!isDetail)
            {
                // Single quotes are doubled so the value stays inside the SQL string literal. Only
                // the first returned row is read.
                dt = sh.getTableData("select sExcelTemplate from bscDataBill where iFormID='" + iFormID.Replace("'", "''") + "'");
                if (dt.Rows.Count > 0)
                {
                    fileName = dt.Rows[0]["sExcelTemplate"].ToString();
                    filePath = Server.MapPath("Files/Excel/ExcelTemplate/" + fileName);
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('尚未上传模板！');</script>");
                    return;
                }
            }
            else
            {
                string tableName = Request["tableName"] == null ? "" : Request["tableName"].ToString();
                // A missing tableName becomes an empty string, so the query then matches only rows
                // whose sTableName is empty.
                dt = sh.getTableData("select sExcelTemplate from bscChildTables where iFormID='" + iFormID.Replace("'", "''") + "' and sTableName='" + tableName.Replace("'", "''") + "'");
                if (dt.Rows.Count > 0)
                {
                    fileName = dt.Rows[0]["sExcelTemplate"].ToString();
                    filePath = Server.MapPath("Files/Excel/ExcelTemplate/" + fileName);
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('尚未上传模板！');</script>");
                    return;
                }
            }
            FileInfo fi = new FileInfo(filePath);
            if (fi.Exists)
            {
                // Clearing buffered output and headers first keeps page markup out of the
                // downloaded bytes.
                Response.Clear();
                Response.ClearContent();
                Response.ClearHeaders();
                Response.AddHeader("Content-Disposition", "attachment;" + "filename=" + Server.UrlPathEncode(fileName));
                Response.AddHeader("Content-Length", fi.Length.ToString());
                Response.AddHeader("Content-Transfer-Encoding", "binary");
                Response.ContentType = "application/octet-stream";
                Response.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");
                Response.WriteFile(fi.FullName);
                Response.Flush();
                // Ending the response stops the page lifecycle so no page markup follows the file.
                Response.End();
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('模板文件不存在！');</script>");
            }
        }
    }
}
