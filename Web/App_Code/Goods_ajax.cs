/*
 * Builds the HTML fragments and small script blocks that a goods-editing page fetches through
 * ajax. One path renders attribute checkboxes for a goods type. Another renders specification
 * rows: AddRowByGoodsTypeId and GetRows call SpecificationsInfo once per specification, and each
 * call multiplies the list of value-id strings it returns, so together they build every
 * combination of values. The row methods give their inputs ids of the form prefix plus row id.
 * SetPriceToTheSame and SetFildsValue emit scripts that find those inputs by the same composed
 * ids. Every method except GetRows wraps its work in a catch that swallows errors and returns
 * whatever had been built by then.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Collections;

namespace Web.Old_App_Code
{
    /// <summary>
    /// Goods_ajax 的摘要说明
    /// </summary>
    public class Goods_ajax
    {
        /// <summary>
        /// 根据商品类型id获取属性列表
        /// </summary>
        /// <param name="goodsTypeId"></param>
        /// <returns></returns>
        public string GetAttributeBytypeId(string goodsTypeId)
        {
            StringBuilder sb = new StringBuilder();
            BLL.AttributesManager am = new BLL.AttributesManager();
            try
            {
                // The second argument 1 selects attributes by state, and goodsTypeId must parse as
                // an integer. A non-numeric id throws here, and the empty catch turns that into an
                // empty string.
                DataTable dt = am.GetAtrributesByGoodsTypeAndState(Convert.ToInt32(goodsTypeId),1);
                if (dt.Rows.Count > 0)
                {
                    string attributeValue = "";
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        // Each attribute row always gets a right-aligned name cell, even when no
                        // input controls follow in the value cell.
                        sb.AppendLine("<tr><td width=\"13%\" style=\"text-align:right;\">" + dt.Rows[j]["attributeName"].ToString() + "：</td> <td style=\"text-align:left;\">");

                        // Only input type "4" produces controls; rows of any other input type
                        // render a name with an empty value cell.
                        if (dt.Rows[j]["attributeInputType"].ToString() == "4")//复选框
                        {
                            string[] str = dt.Rows[j]["attributeValue"].ToString().Split(',');
                            for (int i = 0; i < str.Length; i++)
                            { 
                                // All options of one attribute share the name cbAtrributes plus
                                // that attribute's row id, so a post groups them per attribute. A
                                // stored value "red,blue" yields two checkboxes, valued "red" and
                                // "blue".
                                sb.AppendLine("<input name=\"cbAtrributes"+ dt.Rows[j]["id"].ToString() +"\" type=\"checkbox\" value=\"" + str[i] + "\" />" + str[i] + "");
                            }
                        }
                        sb.AppendLine("</td></tr>");
                    }
                    // Emitted once after all rows. After leading and trailing commas are trimmed,
                    // each remaining comma becomes ".,", so "a,b" would be written as "a.,b".
                    sb.AppendLine("<input type=\"hidden\" id=\"ipGoodsTypeAtrributes\" value=\"" + attributeValue.TrimStart(',').TrimEnd(',').Replace(",", ".,") + "\" />");
                }
            }
            catch
            { }
            return sb.ToString();
        }

        /// <summary>
        /// 根据规格明细动态添加表格行
        /// </summary>
        /// <param name="btnId"></param>
        /// <returns></returns>
        public string GetRowByCheckboxSpecifications(string btnId)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The id lands inside a JavaScript string inside an HTML attribute, so it is
                // JavaScript-escaped first and HTML-encoded second. Reversing the order would
                // leave quotes able to break the onclick handler.
                string jsBtnId = HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(btnId));
                // From here btnId holds only the HTML-encoded form, which is used for element ids
                // and the hidden field.
                btnId = HttpUtility.HtmlEncode(btnId);
                // Each input id is its field prefix plus btnId, for example salePrice7.
                // SetPriceToTheSame composes exactly these ids to fill a column across rows.
                sb.AppendLine("<tr>" +
                    "<td id=\"" + btnId + "at1\" style=\"text-align:center;\">" +
                        "<input id=\"barCode" + btnId + "\" name=\"barCode\" type=\"text\" maxlength=\"50\" onblur=\"checkBarCodeIsRepeat('addBarCode')\" style=\"width:80px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input id=\"goodsArtno" + btnId + "\" name=\"goodsArtno\" type=\"text\" maxlength=\"20\" style=\"width:80px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input id=\"salePrice" + btnId + "\" name=\"salePrice\" type=\"text\" style=\"width:50px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input id=\"costPrice" + btnId + "\" name=\"costPrice\" type=\"text\" style=\"width:50px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input id=\"marketPrice" + btnId + "\" name=\"marketPrice\" type=\"text\" style=\"width:50px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input id=\"giveIntegral" + btnId + "\" name=\"giveIntegral\" type=\"text\" style=\"width:50px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input id=\"goodsWeight" + btnId + "\" name=\"goodsWeight\" type=\"text\" style=\"width:50px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<select name=\"selectWeightUnit\" id=\"selectWeightUnit" + btnId + "\">" +
                           "<option value=\"克\">克</option>" +
                           "<option value=\"千克\">千克</option>" +
                        "</select>" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input id=\"inventory" + btnId + "\" name=\"inventory\" type=\"text\" style=\"width:50px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<a href=\"javascript:void(0);\" class=\"red\" onclick=\"delRow('" + jsBtnId + "')\">删除</a>" +
                    "</td>" +
                "</tr>");

                // Echoes the row id in a hidden field with the fixed id rowsId, so the page can
                // read back which row was just added.
                sb.AppendLine("<input type=\"hidden\" id=\"rowsId\" value=\"" + btnId + "\" />");
            }
            catch
            { }
            return sb.ToString();
        }

        /// <summary>
        /// 根据类型添加表格行
        /// </summary>
        /// <param name="goodsTypeId"></param>
        /// <returns></returns>
        public string AddRowByGoodsTypeId(int goodsTypeId)
        {
            BLL.SpecificationsManager sm=new BLL.SpecificationsManager();
            StringBuilder sb = new StringBuilder();
            try
            {
                // The returned string is a comma list of entries shaped "specId|...". Only the
                // part before each '|' is used as a specification id.
                string SpecificationsValue = sm.GetSpecificationsByIdAndGoodsTypeId(goodsTypeId);
                string[] str = SpecificationsValue.Split(',');
                ArrayList ss = new ArrayList();
                // Seeding with one empty string is required: SpecificationsInfo prefixes every
                // existing entry, and an empty list would yield no combinations at all.
                ss.Add("");
                for (int i = 0; i < str.Length; i++)
                { 
                    // Each pass replaces ss with its product by one specification's values, so
                    // after all passes ss holds one string per combination. A non-numeric id
                    // throws, and the catch then returns only the rows appended so far, which is
                    // none.
                    ss=SpecificationsInfo(Convert.ToInt32(str[i].Split('|')[0]), ss);
                }
                // One table row per combination. Row ids tr0, tr1, … and checkbox values 0, 1, …
                // follow the combination's index in ss.
                for (int i = 0; i < ss.Count; i++)
                {
                    sb.AppendLine("<tr id=\"tr" + i + "\">" +
                        "<td id=\"tr" + i + "at1\" style=\"text-align:center;\">" +
                            "<input name=\"addBarCode\" type=\"text\" maxlength=\"50\" onblur=\"checkBarCodeIsRepeat('addBarCode')\" style=\"width:80px;\" />" +
                        "</td>" +
                        "<td style=\"text-align:center;\">" +
                            "<input name=\"addGoodsArtno\" type=\"text\" maxlength=\"20\" style=\"width:80px;\" />" +
                        "</td>" +
                        "<td id=\"tr" + i + "at2\" style=\"text-align:center;\">" +
                            ss[i] +
                            str[0].Split('|')[0] + "," +
                        "</td>" +
                        "<td style=\"text-align:center;\">" +
                            "<input name=\"addSalePrice\" type=\"text\" style=\"width:50px;\" />" +
                        "</td>" +
                        "<td style=\"text-align:center;\">" +
                            "<input name=\"addCostPrice\" type=\"text\" style=\"width:50px;\" />" +
                        "</td>" +
                        "<td style=\"text-align:center;\">" +
                            "<input name=\"addMarketPrice\" type=\"text\" style=\"width:50px;\" />" +
                        "</td>" +
                        "<td style=\"text-align:center;\">" +
                            "<input name=\"addGiveIntegral\" type=\"text\" style=\"width:50px;\" />" +
                        "</td>" +
                        "<td style=\"text-align:center;\">" +
                            "<input name=\"addGoodsWeight\" type=\"text\" style=\"width:50px;\" />" +
                        "</td>" +
                        "<td style=\"text-align:center;\">" +
                            "<select name=\"addSelectWeightUnit\">" +
                               "<option value=\"克\">克</option>" +
                               "<option value=\"千克\">千克</option>" +
                            "</select>" +
                        "</td>" +
                        "<td style=\"text-align:center;\">" +
                            "<input name=\"addInventory\" type=\"text\" style=\"width:50px;\" />" +
                        "</td>" +
                        "<td style=\"text-align:center;\">" +
                            "<input name=\"cbAdd\" type=\"checkbox\" value=\"" + i + "\" />" +
                        "</td>" +
                    "</tr>");
                }
            }
            catch
            { }
            return sb.ToString();
        }

        /// <summary>
        /// 根据规格ID得到规格明细项
        /// </summary>
        /// <param name="id"></param>
        /// <param name="ss"></param>
        /// <returns></returns>
        public ArrayList SpecificationsInfo(int id, ArrayList ss)
        {
            // Extends each partial combination in ss with every value of specification id. The new
            // list has ss.Count × value-count entries, keeps the order of the old entries, and
            // places the values of one old entry next to each other.
            BLL.SpecificationsValueManager svm=new BLL.SpecificationsValueManager();
            StringBuilder sb=new StringBuilder();
            try
            {
                DataTable dt = svm.GetSpecificationsValueBySpecificationsId(id);
                // A specification with no values leaves ss untouched, so it does not wipe out the
                // combinations built so far.
                if(dt.Rows.Count>0){
                    // The old list is kept in _ss while ss is rebound to a fresh list, so the
                    // caller's list is never modified in place.
                    ArrayList _ss = ss;
                    ss=new ArrayList();
                    for (int j = 0; j < _ss.Count; j++)
                    {
                        string _s = _ss[j].ToString();
                        for(int i=0;i<dt.Rows.Count;i++){
                            // Example: ss = ["5,", "6,"] and values 9 and 10 give ["5,9,",
                            // "5,10,", "6,9,", "6,10,"]. Every entry ends with a comma.
                            ss.Add(_s+dt.Rows[i]["id"].ToString() + ",");
                        }
                    }
                    
                }
            }
            catch
            { }
            // If an exception occurs mid-loop, the partly filled new list is returned.
            return ss;
        }

        /// <summary>
        /// 设置规格明细中的价格、库存相同
        /// </summary>
        /// <param name="priceType"></param>
        /// <param name="priceValue"></param>
        /// <param name="rowsId"></param>
        /// <returns></returns>
        public string SetPriceToTheSame(string priceType, string priceValue, string rowsId)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                // The true flag adds surrounding double quotes, so the value is emitted as a
                // JavaScript string literal, for example "12.5".
                priceValue = HttpUtility.JavaScriptStringEncode(priceValue, true);
                // Any priceType other than the four listed produces an empty script block.
                switch (priceType)
                { 
                    case "salePrice":
                        string[] rowIdsByApp = rowsId.Split(',');
                        for(int i=0;i<rowIdsByApp.Length;i++){
                            // Emits, for example, document.getElementById("salePrice"+"7").value =
                            // "12.5";, matching the ids built in GetRowByCheckboxSpecifications.
                            // An empty rowsId still yields one line, with an empty id.
                            sb.AppendLine("document.getElementById(\"salePrice\"+" + HttpUtility.JavaScriptStringEncode(rowIdsByApp[i], true) + ").value = " + priceValue + ";");
                        }
                    break;
                    case "costPrice":
                        string[] rowIdsByCp = rowsId.Split(',');
                        for(int i=0;i<rowIdsByCp.Length;i++){
                            sb.AppendLine("document.getElementById(\"costPrice\"+" + HttpUtility.JavaScriptStringEncode(rowIdsByCp[i], true) + ").value = " + priceValue + ";");
                        }
                        break;
                    case "marketPrice":
                        string[] rowIdsByMp = rowsId.Split(',');
                        for(int i=0;i<rowIdsByMp.Length;i++){
                            sb.AppendLine("document.getElementById(\"marketPrice\"+" + HttpUtility.JavaScriptStringEncode(rowIdsByMp[i], true) + ").value = " + priceValue + ";");
                        }
                        break;
                    case "inventory":
                        string[] rowIdsByInventory = rowsId.Split(',');
                        for(int i=0;i<rowIdsByInventory.Length;i++){
                            sb.AppendLine("document.getElementById(\"inventory\"+" + HttpUtility.JavaScriptStringEncode(rowIdsByInventory[i], true) + ").value = " + priceValue + ";");
                        }
                        break;
                }
                sb.AppendLine("</script>");
            }
            catch
            { }
            return sb.ToString();
        }

        /// <summary>
        /// 对商品属性表进行信息修改
        /// </summary>
        /// <param name="i">属性表中第i行</param>
        /// <param name="j">属性表中第j格</param>
        /// <param name="dataStr">传过来的商品规格明细项</param>
        /// <returns></returns>
        public string GetRows(int i, int j, string dataStr)
        {
            BLL.SpecificationsManager sm = new BLL.SpecificationsManager();
            // dataStr is a comma list of specification ids. Any part that is not an integer throws
            // here, because this method has no catch.
            string[] str = dataStr.Split(',');
            ArrayList ss = new ArrayList();
            // The same empty-string seed as in AddRowByGoodsTypeId, so the combinations are built
            // the same way and in the same order.
            ss.Add("");
            for (var k = 0; k < str.Length; k++)
            {                
                ss = SpecificationsInfo(Convert.ToInt32(str[k]), ss);
            }
            // Returns combination i followed by dataStr with commas turned into ".,". For example,
            // i = 0, combination "5,9," and dataStr "3,4" give "5,9,3.,4". An i beyond the
            // combination count throws ArgumentOutOfRangeException to the caller.
            return ss[i].ToString() + dataStr.Replace(",", ".,");
        }

        /// <summary>
        /// 添加行并添加值
        /// </summary>
        /// <param name="barCode"></param>
        /// <param name="goodsArtno"></param>
        /// <param name="rowsId"></param>
        /// <param name="times"></param>
        /// <returns></returns>
        public string AddOneRow(string barCode, string goodsArtno, int rowsId,int times)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // Both values are HTML-encoded because they are placed inside value attributes and
                // label text.
                barCode = HttpUtility.HtmlEncode(barCode);
                goodsArtno = HttpUtility.HtmlEncode(goodsArtno);
                // rowsId forms the row's ids (tr{rowsId}, tr{rowsId}at1, tr{rowsId}at2), while
                // times separately becomes the checkbox value.
                sb.AppendLine("<tr id=\"tr" + rowsId + "\">" +
                    "<td id=\"tr" + rowsId + "at1\" style=\"text-align:center;\">" +
                        "<input name=\"addBarCode\" type=\"text\" maxlength=\"50\" onblur=\"checkBarCodeIsRepeat('addBarCode')\" value=\"" + barCode + "\" style=\"width:80px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input name=\"addGoodsArtno\" type=\"text\" maxlength=\"20\" value=\"" + goodsArtno + "\" style=\"width:80px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<label id=\"tr" + rowsId + "at2\">" + goodsArtno + "</label>" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input name=\"addSalePrice\" type=\"text\" style=\"width:50px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input name=\"addCostPrice\" type=\"text\" style=\"width:50px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input name=\"addMarketPrice\" type=\"text\" style=\"width:50px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input name=\"addGiveIntegral\" type=\"text\" style=\"width:50px;\" value=\"0\" />" +
                    "</td>" +
                "<td style=\"text-align:center;\">" +
                    "<input name=\"addGoodsWeight\" type=\"text\" style=\"width:50px;\" />" +
                "</td>" +
                "<td style=\"text-align:center;\">" +
                    "<select name=\"addSelectWeightUnit\">" +
                       "<option value=\"克\">克</option>" +
                       "<option value=\"千克\">千克</option>" +
                    "</select>" +
                "</td>" +
                    "<td width=\"80px\" style=\"text-align:center;\">" +
                        "<input name=\"addInventory\" type=\"text\" style=\"width:50px;\" />" +
                    "</td>" +
                    "<td style=\"text-align:center;\">" +
                        "<input name=\"cbAdd\" type=\"checkbox\" value=\"" + times + "\" />" +
                    "</td>" +
                "</tr>");
            }
            catch
            { }
            return sb.ToString();
        }

        /// <summary>
        /// 更新价格
        /// </summary>
        /// <param name="firstmoney"></param>
        /// <param name="secondmoney"></param>
        /// <param name="inventory"></param>
        /// <param name="rowsId"></param>
        /// <returns></returns>
        public string SetFildsValue(string firstmoney, string secondmoney, string inventory, string rowsId)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                // Encoded without quotes because rowsId is spliced into an existing literal such
                // as "tr" + rowsId + "at3". The three values are encoded with quotes, so each
                // becomes a literal of its own.
                rowsId = HttpUtility.JavaScriptStringEncode(rowsId);
                firstmoney = HttpUtility.JavaScriptStringEncode(firstmoney, true);
                secondmoney = HttpUtility.JavaScriptStringEncode(secondmoney, true);
                inventory = HttpUtility.JavaScriptStringEncode(inventory, true);
                // Writes firstmoney to the element tr{rowsId}at3, secondmoney to tr{rowsId}at4 and
                // inventory to tr{rowsId}at6.
                sb.AppendLine("document.getElementById(\"tr" + rowsId + "at3\").value = " + firstmoney + ";");
                sb.AppendLine("document.getElementById(\"tr" + rowsId + "at4\").value = " + secondmoney + ";");
                sb.AppendLine("document.getElementById(\"tr" + rowsId + "at6\").value = " + inventory + ";");
                sb.AppendLine("</script>");
            }
            catch
            { }
            return sb.ToString();
        }
    }
}
