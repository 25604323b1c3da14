<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.goods" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>编辑商品</title>
<script type="text/javascript" src="goods.js"></script>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data" onsubmit="return checkGoods();">
<h2>编辑商品</h2>
<table border="1">
<tr><td>商品名称：</td><td><input id="txtGoodsName" type="text" runat="server" maxlength="100" required="required" /></td></tr>
<tr><td>商品编号：</td><td><input id="txtGoodsNo" type="text" runat="server" maxlength="50" /></td></tr>
<tr><td>产地：</td><td><input id="txtOrigin" type="text" runat="server" maxlength="50" /></td></tr>
<tr><td>所属分类：</td><td><select id="selectCategory"><%= CategoryBind() %></select>
<input type="button" value="添加" onclick="addCategory();" /> <input type="button" value="移除" onclick="removeCategory();" /><br />
<select id="selectAddCategory" name="addCategory" multiple="multiple" size="4" required="required"><%= AddCategoryBind() %></select>
<script type="text/javascript">selectAllCategory();</script></td></tr>
<tr><td>品牌：</td><td><span id="spanBrand"><select id="selectBrand" name="brand"><option value="0">请选择品牌...</option><%= BrandBind() %></select></span></td></tr>
<tr><td>商品类型：</td><td><select id="selectGoodsType" name="sGoodsType" onchange="getAtrributes(this.value);"><option value="0">请选择商品类型...</option><%= GoodsTypeBind() %></select><div id="divAtrributes"><%= AtrributesBind() %></div></td></tr>
<tr><td>精品：</td><td><input id="rdIsBest1" type="radio" name="isBest" value="1" runat="server" />是 <input id="rdIsBest0" type="radio" name="isBest" value="0" runat="server" />否</td></tr>
<tr><td>新品：</td><td><input id="rdIsNew1" type="radio" name="isNew" value="1" runat="server" />是 <input id="rdIsNew0" type="radio" name="isNew" value="0" runat="server" />否</td></tr>
<tr><td>热销：</td><td><input id="rdIsTopSelling1" type="radio" name="isTopSelling" value="1" runat="server" />是 <input id="rdIsTopSelling0" type="radio" name="isTopSelling" value="0" runat="server" />否</td></tr>
<tr><td>上架：</td><td><input id="rdIsShelves1" type="radio" name="isShelves" value="1" runat="server" />是 <input id="rdIsShelves0" type="radio" name="isShelves" value="0" runat="server" />否</td></tr>
<tr><td>打折促销：</td><td><input id="rdIsPromote1" type="radio" name="isPromote" value="1" runat="server" />是 <input id="rdIsPromote0" type="radio" name="isPromote" value="0" runat="server" />否</td></tr>
<tr><td>会员打折：</td><td><input id="rdIsUserDiscount1" type="radio" name="isUserDiscount" value="1" runat="server" />是 <input id="rdIsUserDiscount0" type="radio" name="isUserDiscount" value="0" runat="server" />否</td></tr>
<tr><td>订单满额：</td><td><input id="cbIsOrderFromFreight" type="checkbox" runat="server" />免运费 <input id="cbIsDiscount" type="checkbox" runat="server" />打折 <input id="cbIsTotalReduce" type="checkbox" runat="server" />减少 <input id="cbIsGifts" type="checkbox" runat="server" />赠送礼品 <input id="cbIsSendIntegral" type="checkbox" runat="server" />赠送积分</td></tr>
<tr><td>免运费：</td><td><input id="rdIsFromFreight1" type="radio" name="isFromFreight" value="1" runat="server" onclick="$('#trFreightTemplate').hide();" />是 <input id="rdIsFromFreight0" type="radio" name="isFromFreight" value="0" runat="server" onclick="$('#trFreightTemplate').show();" />否</td></tr>
<tr id="trFreightTemplate"><td>运费模版：</td><td><%= FreightTemplateBind() %></td></tr>
<tr><td>规格：</td><td><%= SpecificationsBind() %><div id="divSpecifications"></div></td></tr>
<tr><td>货品：</td><td><%= GoodsEntitysBind() %></td></tr>
<tr><td>商品图片：</td><td>
<table border="1" id="tbGoodGallery">
<tr><td>图片</td><td>图片描述</td><td><input type="button" value="添加" title="添加图片" onclick="addGalleryInput();" /></td></tr>
<%= GoodGalleryBind() %>
</table></td></tr>
<tr><td>商品描述：</td><td><FCKeditorV2:FCKeditor ID="fckGoodsRemark" runat="server" Width="600" Height="200" /></td></tr>
<tr><td>关键词：</td><td><input id="txtKeywords" type="text" runat="server" maxlength="200" /></td></tr>
<tr><td>描述：</td><td><textarea id="txtaDescription" runat="server" cols="60" rows="4"></textarea></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" Text="确定" OnClick="btnSubmit_Click" />
<input type="button" value="返回" onclick="location.href='goods_list.aspx';" />
</form>
</body>
</html>
