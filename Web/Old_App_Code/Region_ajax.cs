/*
 * Exposes an AjaxPro method that turns the child regions of a parent region, filtered by the
 * session's language version, into an HTML city select; on any exception or when no rows come back
 * the caller gets an empty string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using BLL;
using Models;

namespace Web.Old_App_Code {
    /// <summary>
    /// Region_ajax 的摘要说明
    /// </summary>
    public class Region_ajax {
        public Region_ajax() {
        }

        [AjaxPro.AjaxMethod]
        public string GetCityByParentId(object parentId) {
            string htmlStr = "";

            try {
                RegionManager RM = new RegionManager();
                // A missing language_version session value or a parentId that cannot convert to an
                // int throws here and ends up as an empty result.
                DataTable dtCity = RM.GetRegionByParentRegionAndLanguageVersion(Convert.ToInt32(parentId), HttpContext.Current.Session["language_version"].ToString());
                if (dtCity.Rows.Count > 0) {
                    htmlStr += "<select id=\"selectCity\" name=\"city\">";
                    htmlStr += "<option value=\"0\">请选择...</option>";
                    foreach (DataRow dr in dtCity.Rows) {
                        // Each option's value is the region name, not an id; only the placeholder
                        // option uses 0.
                        htmlStr += "<option value=\"" + dr["regionName"].ToString() + "\">" + dr["regionName"].ToString() + "</option>";
                    }
                    htmlStr += "</select>";
                }
            }
            catch { }

            return htmlStr;
        }

    }
}
