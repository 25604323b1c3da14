// Script of goods_add.aspx and goods.aspx: the functions their server code names, on the AjaxPro
// proxy Web.Old_App_Code.Goods_ajax.
var ga = function () { return Web.Old_App_Code.Goods_ajax; };
function $(selector) { var e = document.getElementById(selector.substring(1)); return { show: function () { e.style.display = ""; }, hide: function () { e.style.display = "none"; } }; }
function selectIsExitItem(id, value) { var s = document.getElementById(id); if (s) s.value = value; }
function selectAllCategory() { var s = document.getElementById("selectAddCategory"); for (var i = 0; i < s.options.length; i++) s.options[i].selected = true; }
function categoryChanged() {
    selectAllCategory();
    var s = document.getElementById("selectAddCategory"), ids = [];
    for (var i = 0; i < s.options.length; i++) ids.push(s.options[i].value);
    if (ids.length > 0) ga().GetBrandByCategoryIdentity(ids.join(","), function (res) { document.getElementById("spanBrand").innerHTML = res.value; });
}
function addCategory() {
    var from = document.getElementById("selectCategory"), to = document.getElementById("selectAddCategory");
    for (var i = 0; i < to.options.length; i++) if (to.options[i].value == from.value) return;
    if (from.selectedIndex >= 0) to.add(new Option(from.options[from.selectedIndex].text.replace(/^[\s┣]+/, ""), from.value));
    categoryChanged();
}
function removeCategory() {
    var to = document.getElementById("selectAddCategory");
    for (var i = to.options.length - 1; i >= 0; i--) if (to.options[i].value == document.getElementById("selectCategory").value) to.remove(i);
    categoryChanged();
}
function getAtrributes(goodsType) { ga().GetAtrributesForm(goodsType, 1, function (res) { document.getElementById("divAtrributes").innerHTML = res.value; }); }
function getSpecifications(id, cb) {
    var t = document.getElementById("GoodsEntitysSpecifications"), i;
    if (cb.checked) {
        var select = ga().GetSpecificationsValueNameById(id).value;
        t.rows[0].insertCell(2).innerHTML = "<span id=\"spanS" + id + "\">" + ga().GetSpecificationsNameById(id).value + "</span>";
        for (i = 1; i < t.rows.length; i++) t.rows[i].insertCell(2).innerHTML = select;
        ga().GetSpecificationsById(id, function (res) { document.getElementById("divSpecifications").innerHTML += "<div id=\"divS" + id + "\">" + res.value + "</div>"; });
    } else {
        var col = document.getElementById("spanS" + id).parentNode.cellIndex, div = document.getElementById("divS" + id);
        for (i = 0; i < t.rows.length; i++) t.rows[i].deleteCell(col);
        if (div) div.parentNode.removeChild(div);
    }
}
function AddGoodsEntitys() {
    var t = document.getElementById("GoodsEntitysSpecifications"), html = "<td><input name=\"hdGoodsEntitys\" type=\"hidden\" value=\"0\" /><input name=\"barCode\" type=\"text\" /></td><td><input name=\"goodsArtno\" type=\"text\" /></td>";
    for (var i = 0; i < t.rows[0].cells.length; i++) {
        var span = t.rows[0].cells[i].getElementsByTagName("span")[0];
        if (span && span.id.indexOf("spanS") == 0) html += "<td>" + ga().GetSpecificationsValueNameById(span.id.substring(5)).value + "</td>";
    }
    html += "<td><input name=\"salePrice\" type=\"text\" value=\"0\" /></td><td><input name=\"costPrice\" type=\"text\" value=\"0\" /></td><td><input name=\"marketPrice\" type=\"text\" value=\"0\" /></td><td><input name=\"giveIntegral\" type=\"text\" value=\"0\" /></td><td><input name=\"goodsWeight\" type=\"text\" value=\"0\" /></td>"
        + "<td><select name=\"selectWeightUnit\"><option value=\"克\">克</option><option value=\"千克\">千克</option><option value=\"吨\">吨</option></select></td><td><input name=\"inventory\" type=\"text\" value=\"0\" /></td>"
        + "<td><input type=\"button\" value=\"删除\" onclick=\"delGoodsEntitys(this.parentNode.parentNode.rowIndex, 0);\" /></td>";
    t.insertRow(-1).innerHTML = html;
}
function delGoodsEntitys(rowIndex, id) {
    if (!confirm("确定删除该货品吗？")) return;
    if (id != 0 && !ga().DeleteGoodsEntitysById(id).value) { alert("删除失败！"); return; }
    document.getElementById("GoodsEntitysSpecifications").deleteRow(rowIndex);
}
function addGalleryInput() {
    document.getElementById("tbGoodGallery").insertRow(-1).innerHTML = "<td><input name=\"hdGoodGallery\" type=\"hidden\" value=\"0\" /><input name=\"fileGoodGallery\" type=\"file\" required=\"required\" /></td><td><input name=\"imgAlt\" type=\"text\" /></td><td><input type=\"button\" value=\"删除\" onclick=\"delGalleryInput(this.parentNode.parentNode.rowIndex, 0);\" /></td>";
}
function delGalleryInput(rowIndex, id) {
    if (!confirm("确定删除该图片吗？")) return;
    if (id != 0 && !ga().DeleteGoodGalleryById(id).value) { alert("删除失败！"); return; }
    document.getElementById("tbGoodGallery").deleteRow(rowIndex);
}
function setFreightTemplate() {
    var sp = document.getElementById("spFreightTemplate"), a = sp.getElementsByTagName("a")[0];
    if (a) a.href = a.href.replace(/tid=[^&]*/, "tid=" + document.getElementById("selectFreightTemplate").value);
}
// Before saving: every added category is posted, and no barcode or article number is another goods entity's.
function checkGoods() {
    selectAllCategory();
    var codes = document.getElementsByName("barCode"), artnos = document.getElementsByName("goodsArtno"), ids = document.getElementsByName("hdGoodsEntitys");
    for (var i = 0; i < codes.length; i++) {
        var geId = ids.length > i ? ids[i].value : 0;
        if (ga().CheckBarCode(codes[i].value, geId).value) { alert("条形码 " + codes[i].value + " 已存在！"); return false; }
        if (ga().CheckGoodsArtno(artnos[i].value, geId).value) { alert("货号 " + artnos[i].value + " 已存在！"); return false; }
    }
    return true;
}
