/*
 * Edits a product's attribute values: up to seven radio-button groups built from the attribute
 * types for the current language, nine numeric fields and nine text fields. On first load, upbind
 * copies the product row into the public string fields, and Bind then builds the radio HTML into
 * shuxinstr1 to shuxinstr7, checking the button whose id matches param_1 to param_7. Bind must run
 * after upbind, or every group would render with nothing checked. ImageButton1_Click writes the
 * posted values back, with numbers through SqlNumber (which falls back to "0") and text through
 * SqlText. It then redirects to goods_add03 for the same product.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


namespace WebSite.admin.product
{
    public partial class goods_add08 : System.Web.UI.Page
    {
        /// <summary>
        /// Saved value id for each radio group, read in Bind to pick the checked button; it stays
        /// "0" when no product row was loaded.
        /// </summary>
        public string param_1 = "0";
        public string param_2 = "0";
        public string param_3 = "0";
        public string param_4 = "0";
        public string param_5 = "0";
        public string param_6 = "0";
        public string param_7 = "0";
        /// <summary>
        /// Text values of the product row, filled by upbind and empty by default.
        /// </summary>
        public string params_01 = "";
        public string params_02 = "";
        public string params_03 = "";
        public string params_04 = "";
        public string params_05 = "";
        public string params_06 = "";
        public string params_07 = "";
        public string params_08 = "";
        public string params_09 = "";
        /// <summary>
        /// Numeric values of the product row, filled by upbind and "0" by default.
        /// </summary>
        public string params_1 = "0";
        public string params_2 = "0";
        public string params_3 = "0";
        public string params_4 = "0";
        public string params_5 = "0";
        public string params_6 = "0";
        public string params_7 = "0";
        public string params_8 = "0";
        public string params_9 = "0";
        /// <summary>
        /// Radio-button HTML for each of the seven groups, built up by Bind.
        /// </summary>
        public string shuxinstr1 = "";
        public string shuxinstr2 = "";
        public string shuxinstr3 = "";
        public string shuxinstr4 = "";
        public string shuxinstr5 = "";
        public string shuxinstr6 = "";
        public string shuxinstr7 = "";

        /// <summary>
        /// Keeps the value when it parses as a signed decimal in the invariant culture and
        /// otherwise returns "0", so every numeric column in the update still gets a number. For
        /// example, "3.5" is kept, while a missing field, "1e3" or "1,000" gives "0", because
        /// exponents and thousands separators are not allowed.
        /// </summary>
        private static string SqlNumber(string value)
        {
            decimal number;
            if (value != null && decimal.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                return value;
            }
            return "0";
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal; null is returned as null and
        /// concatenates as an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The group number i counts only attribute types that have at least one value. For
        /// example, with types A (no values) and B (three values), B becomes group 1, fills
        /// shuxinstr1 and uses the radio name parameter_1, which is the name the click handler
        /// reads. From the eighth such type on, no case matches and its values are dropped.
        /// </summary>
        private void Bind()
        {
            // Attribute types are filtered by whatever info.languages("") returns for the
            // languages column.
            DataTable dt = SQLAccess.GreatDs("select * from DB_shuxintype where languages=" + info.languages("")).Tables[0];
            if (dt.Rows.Count > 0)
            {
                int i = 1;
                foreach (DataRow rs in dt.Rows)
                {
                    // Loads the selectable values of one attribute type; each becomes one radio
                    // button.
                    DataTable dtv = SQLAccess.GreatDs("select * from DB_Shuxinvalue where shuxinid=" + rs["shuxinid"].ToString()).Tables[0];
                    if (dtv.Rows.Count > 0)
                    {
                        foreach (DataRow rsv in dtv.Rows)
                        {
                            switch (i)
                            {
                                case 1:
                                    // The comparison is between strings, so the default "0" only
                                    // checks a button whose id is 0. The same test repeats for
                                    // groups 2 to 7 against their own param field.
                                    if (param_1.ToString() == rsv["shuxinvalueid"].ToString())
                                    { shuxinstr1 = shuxinstr1 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' checked />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    else { shuxinstr1 = shuxinstr1 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    break;
                                case 2:
                                    if (param_2.ToString() == rsv["shuxinvalueid"].ToString())
                                    { shuxinstr2 = shuxinstr2 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' checked />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    else { shuxinstr2 = shuxinstr2 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    break;
                                case 3:
                                    if (param_3.ToString() == rsv["shuxinvalueid"].ToString())
                                    { shuxinstr3 = shuxinstr3 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' checked />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    else { shuxinstr3 = shuxinstr3 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    break;
                                case 4:
                                    if (param_4.ToString() == rsv["shuxinvalueid"].ToString())
                                    { shuxinstr4 = shuxinstr4 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' checked />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    else { shuxinstr4 = shuxinstr4 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    break;
                                case 5:
                                    if (param_5.ToString() == rsv["shuxinvalueid"].ToString())
                                    { shuxinstr5 = shuxinstr5 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' checked />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    else { shuxinstr5 = shuxinstr5 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    break;
                                case 6:
                                    if (param_6.ToString() == rsv["shuxinvalueid"].ToString())
                                    { shuxinstr6 = shuxinstr6 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' checked />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    else { shuxinstr6 = shuxinstr6 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    break;
                                case 7:
                                    if (param_7.ToString() == rsv["shuxinvalueid"].ToString())
                                    { shuxinstr7 = shuxinstr7 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' checked />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    else { shuxinstr7 = shuxinstr7 + "<input name='parameter_" + i + "' type='radio' value='" + rsv["shuxinvalueid"].ToString() + "' />" + rsv["shuxinname"].ToString() + " &nbsp;"; }
                                    break;
                            }
                        }
                        // Incremented only after a type that has values, so empty types do not use
                        // up a group.
                        i++;
                    }
                }
            }
        }

        protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Request.QueryString["pid"] != null)
            {
                // Every missing or non-numeric numeric field is stored as 0, and missing text
                // fields are stored as empty strings. The product id also goes through SqlNumber,
                // so an invalid pid updates the row whose proid is 0.
                SQLAccess.DoSql("update DB_Shoppro set parameter_1=" + SqlNumber(Request.Form["parameter_1"]) + ",parameter_2=" + SqlNumber(Request.Form["parameter_2"]) + ",parameter_3=" + SqlNumber(Request.Form["parameter_3"]) + ",parameter_4=" + SqlNumber(Request.Form["parameter_4"]) + ",parameter_5=" + SqlNumber(Request.Form["parameter_5"]) + ",parameter_6=" + SqlNumber(Request.Form["parameter_6"]) + ",parameter_7=" + SqlNumber(Request.Form["parameter_7"]) + ",para_1=" + SqlNumber(Request.Form["para_1"]) + ",para_2=" + SqlNumber(Request.Form["para_2"]) + ",para_3=" + SqlNumber(Request.Form["para_3"]) + ",para_4=" + SqlNumber(Request.Form["para_4"]) + ",para_5=" + SqlNumber(Request.Form["para_5"]) + ",para_6=" + SqlNumber(Request.Form["para_6"]) + ",para_7=" + SqlNumber(Request.Form["para_7"]) + ",para_8=" + SqlNumber(Request.Form["para_8"]) + ",para_9=" + SqlNumber(Request.Form["para_9"]) + ",para_01='" + SqlText(Request.Form["para_01"]) + "',para_02='" + SqlText(Request.Form["para_02"]) + "',para_03='" + SqlText(Request.Form["para_03"]) + "',para_04='" + SqlText(Request.Form["para_04"]) + "',para_05='" + SqlText(Request.Form["para_05"]) + "',para_06='" + SqlText(Request.Form["para_06"]) + "',para_07='" + SqlText(Request.Form["para_07"]) + "',para_08='" + SqlText(Request.Form["para_08"]) + "',para_09='" + SqlText(Request.Form["para_09"]) + "' where proid=" + SqlNumber(Request.QueryString["pid"]));
                // Redirects to goods_add03 rather than this page; an invalid pid appears there as
                // 0.
                Response.Write("<script language='javascript'>alert('更新成功');window.location.href='goods_add03.aspx?pid=" + SqlNumber(Request.QueryString["pid"]) + "';</script>");
                Response.End();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Adminlogin"] == null)
            {
                Response.Write("<script language=javascript>window.top.location.href='../login.aspx';</script>");
                Response.End();
            }
            ImageButton1.Attributes["onclick"] = "return clicka();";
            // On a first load, the product values are read before Bind runs, so the saved
            // selections are known when the radios are built. Bind still runs without a pid and
            // renders every group unchecked.
            if (!IsPostBack)
            {
                if (Request.QueryString["pid"] != null)
                {
                    upbind();
                }

                Bind();
            }
        }

        private void upbind()
        {
            // select top 1 gives at most one product row.
            string sql = "select top 1 * from DB_Shoppro where proid=" + SqlNumber(Request.QueryString["pid"]) + "";
            DataTable dt = new DataTable();
            dt = SQLAccess.GreatDs(sql).Tables[0];
            // When the product is not found, every field keeps its default: "0" for the ids and
            // numbers, and "" for the text.
            if (dt.Rows.Count > 0)
            {
                param_1 = dt.Rows[0]["parameter_1"].ToString();
                param_2 = dt.Rows[0]["parameter_2"].ToString();
                param_3 = dt.Rows[0]["parameter_3"].ToString();
                param_4 = dt.Rows[0]["parameter_4"].ToString();
                param_5 = dt.Rows[0]["parameter_5"].ToString();
                param_6 = dt.Rows[0]["parameter_6"].ToString();
                param_7 = dt.Rows[0]["parameter_7"].ToString();
                params_1 = dt.Rows[0]["para_1"].ToString();
                params_2 = dt.Rows[0]["para_2"].ToString();
                params_3 = dt.Rows[0]["para_3"].ToString();
                params_4 = dt.Rows[0]["para_4"].ToString();
                params_5 = dt.Rows[0]["para_5"].ToString();
                params_6 = dt.Rows[0]["para_6"].ToString();
                params_7 = dt.Rows[0]["para_7"].ToString();
                params_8 = dt.Rows[0]["para_8"].ToString();
                params_9 = dt.Rows[0]["para_9"].ToString();
                params_01 = dt.Rows[0]["para_01"].ToString();
                params_02 = dt.Rows[0]["para_02"].ToString();
                params_03 = dt.Rows[0]["para_03"].ToString();
                params_04 = dt.Rows[0]["para_04"].ToString();
                params_05 = dt.Rows[0]["para_05"].ToString();
                params_06 = dt.Rows[0]["para_06"].ToString();
                params_07 = dt.Rows[0]["para_07"].ToString();
                params_08 = dt.Rows[0]["para_08"].ToString();
                params_09 = dt.Rows[0]["para_09"].ToString();
            }
        }

    }
}
