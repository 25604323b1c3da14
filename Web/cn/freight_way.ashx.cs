/*
 * Writes an HTML fragment of delivery ways with their default freight for the posted freight
 * template fid and region name rn. The first pass lists ways with a row whose region text contains
 * rn. The second pass lists ways not yet shown that have a row whose region is "0". The id list
 * shows each delivery way at most once, so a way with a matching regional row shows that price
 * rather than its nationwide one. Nothing is written when either field is missing.
 */
using System;
using System.Data;
using BLL;
using Models;

namespace Web.cn
{
    /// <summary>
    /// freight_way 的摘要说明
    /// </summary>
    [System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
    [System.Web.Services.WebService(Namespace = "http://tempuri.org/")]
    public class freight_way : System.Web.IHttpHandler
    {
        protected FreightWayManager fwm = new FreightWayManager();//配送方式业务处理

        public void ProcessRequest(System.Web.HttpContext context)
        {
            if (System.Web.HttpContext.Current.Request.Form["fid"] != null && System.Web.HttpContext.Current.Request.Form["rn"] != null)
            {
                //显示当前地区下轻在的配送方式
                string html = "";
                DataTable dt = fwm.GetFreightWayByFreightTemplate(Convert.ToInt32(System.Web.HttpContext.Current.Request.Form["fid"]));
                System.Collections.ArrayList arr = new System.Collections.ArrayList();
                foreach (DataRow dr in dt.Rows)　//优先添加在此地区下运送的配送方式
                {
                    // Contains is a substring test, so rn matches any region string that includes
                    // it.
                    if (!arr.Contains(Convert.ToInt32(dr["deliveryWayId"])) && dr["region"].ToString().Contains(System.Web.HttpContext.Current.Request.Form["rn"]))
                    {
                        // Freight is shown with one decimal, e.g. 8 becomes "8.0元".
                        html += "<span>" + dr["deliveryWay"] + ":" + Convert.ToDecimal(dr["defaultFreight"]).ToString("0.0") + "元</span>";
                        arr.Add(Convert.ToInt32(dr["deliveryWayId"]));
                    }
                }
                foreach (DataRow dr in dt.Rows) //在添加其它地区下运送的配送方式
                {
                    if (!arr.Contains(Convert.ToInt32(dr["deliveryWayId"])) && !dr["region"].ToString().Contains(System.Web.HttpContext.Current.Request.Form["rn"]))
                    {
                        // Only an exact "0" counts here; rows for other regions are left out.
                        if (dr["region"].ToString() == "0")	//表示全国
                        {
                            html += "<span>" + dr["deliveryWay"] + ":" + Convert.ToDecimal(dr["defaultFreight"]).ToString("0.0") + "元</span>";
                            arr.Add(Convert.ToInt32(dr["deliveryWayId"]));
                        }
                    }
                }
                // When no row qualifies, html is still empty and an empty body is written.
                System.Web.HttpContext.Current.Response.Write(html);
            }
        }
         
        /// <summary>
        /// 是否可重用。
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
