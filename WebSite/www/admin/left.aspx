<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.left" %>
<%@ Register TagPrefix="uc" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="bottom.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>管理菜单</title></head>
<body>
<form id="form1" runat="server">
<uc:head ID="head_1" runat="server" />
<table>
<tr id="trProductManager" runat="server" visible="false"><th>商品管理</th></tr>
<tr id="trAddNewProduct" runat="server" visible="false"><td><a href="product/goods_add.aspx" target="main">添加商品</a></td></tr>
<tr id="trProductList" runat="server" visible="false"><td><a href="product/prosory.aspx" target="main">商品列表</a></td></tr>
<tr id="trAddProductClass" runat="server" visible="false"><td><a href="product/category_add.aspx" target="main">添加商品分类</a></td></tr>
<tr id="trProuctClass" runat="server" visible="false"><td><a href="product/category.aspx" target="main">商品分类</a></td></tr>
<tr id="trAddProductBrand" runat="server" visible="false"><td><a href="product/brand_add.aspx" target="main">添加商品品牌</a></td></tr>
<tr id="trProductBrand" runat="server" visible="false"><td><a href="product/brand.aspx" target="main">商品品牌</a></td></tr>
<tr id="trUserCommemnt" runat="server" visible="false"><td><a href="product/comment_manage.aspx" target="main">用户评论</a></td></tr>
<tr id="trProductDefaultParament" runat="server" visible="false"><td><a href="product/goods_type.aspx" target="main">商品默认参数</a></td></tr>
<tr id="trProductRecycle" runat="server" visible="false"><td><a href="product/goods_batch_select.aspx" target="main">商品回收站</a></td></tr>
<tr id="trPromoteManager" runat="server" visible="false"><th>专区推荐</th></tr>
<tr id="trAddProfessionAreaType" runat="server" visible="false"><td><a href="system/ProfessionAreaType.aspx" target="main">添加专区类型</a></td></tr>
<tr id="trProfessionAreaTypeManager" runat="server" visible="false"><td><a href="system/ProfessionAreaType.aspx" target="main">专区类型</a></td></tr>
<tr id="trAddPromoteProduct" runat="server" visible="false"><td><a href="shop/topic_add.aspx" target="main">添加推荐商品</a></td></tr>
<tr id="trPromoteProductManager" runat="server" visible="false"><td><a href="shop/topic.aspx" target="main">推荐商品</a></td></tr>
<tr id="trOrderManager" runat="server" visible="false"><th>订单管理</th></tr>
<tr id="trAddOrder" runat="server" visible="false"><td><a href="order/OrderAdd.aspx" target="main">添加订单</a></td></tr>
<tr id="trOrderProcess" runat="server" visible="false"><td><a href="order/orderprocess.aspx" target="main">订单处理</a></td></tr>
<tr id="trOrderQuery" runat="server" visible="false"><td><a href="order/order.aspx" target="main">订单查询</a></td></tr>
<tr id="trOrderCancel" runat="server" visible="false"><td><a href="order/orderlist.aspx" target="main">取消订单</a></td></tr>
<tr id="trCompainList" runat="server" visible="false"><td><a href="order/order.aspx" target="main">投诉列表</a></td></tr>
<tr id="trCompainType" runat="server" visible="false"><td><a href="order/compain_type.aspx" target="main">投诉类型</a></td></tr>
<tr id="trCardManager" runat="server" visible="false"><th>礼品卡管理</th></tr>
<tr id="trAddCard" runat="server" visible="false"><td><a href="product/card_add.aspx" target="main">生成礼品卡</a></td></tr>
<tr id="trOpenCardManger" runat="server" visible="false"><td><a href="product/OpenCard.aspx" target="main">开卡管理</a></td></tr>
<tr id="trCardQuery" runat="server" visible="false"><td><a href="product/CardQuery.aspx" target="main">礼品卡查询</a></td></tr>
<tr id="trCardType" runat="server" visible="false"><td><a href="product/CardType.aspx" target="main">礼品卡类别</a></td></tr>
<tr id="trReporStat" runat="server" visible="false"><td><a href="order/StoreOut.aspx" target="main">报表统计</a></td></tr>
<tr id="trArticleManager" runat="server" visible="false"><th>文章管理</th></tr>
<tr id="trAddArticleClass" runat="server" visible="false"><td><a href="title/addnewsclass.aspx" target="main">添加文章分类</a></td></tr>
<tr id="trArticleClass" runat="server" visible="false"><td><a href="title/newsclass.aspx" target="main">文章分类</a></td></tr>
<tr id="trAddArticle" runat="server" visible="false"><td><a href="title/addnews.aspx" target="main">添加文章</a></td></tr>
<tr id="trArticleList" runat="server" visible="false"><td><a href="title/news.aspx" target="main">文章列表</a><br /><a href="title/vote.aspx" target="main">在线调查</a></td></tr>
<tr id="trUserManager" runat="server" visible="false"><th>会员管理</th></tr>
<tr id="trAddUser" runat="server" visible="false"><td><a href="member/member_add.aspx" target="main">添加会员</a></td></tr>
<tr id="trUserList" runat="server" visible="false"><td><a href="member/member.aspx" target="main">会员列表</a><br /><a href="member/member_account.aspx" target="main">会员账户</a></td></tr>
<tr id="trUserLeaveWord" runat="server" visible="false"><td><a href="member/member_msg.aspx" target="main">会员留言</a></td></tr>
<tr id="trLeaveWordType" runat="server" visible="false"><td><a href="member/member_msg.aspx" target="main">留言类型</a></td></tr>
<tr id="trSystemConfiguration" runat="server" visible="false"><th>系统设置</th></tr>
<tr id="trStoreConfiguration" runat="server" visible="false"><td><a href="system/shop_config03.aspx" target="main">商店设置</a><br /><a href="system/shop_config02.aspx" target="main">基本设置</a><br /><a href="system/captcha_manage.aspx" target="main">验证码设置</a><br /><a href="pay/payment.aspx" target="main">支付方式</a><br /><a href="language.aspx" target="main">语言设置</a><br /><a href="template.aspx" target="main">模板设置</a><br /><a href="link/link.aspx" target="main">友情链接</a><br /><a href="admin_db.aspx" target="main">数据库</a></td></tr>
<tr id="trFlashConfiguration" runat="server" visible="false"><td><a href="banner.aspx" target="main">Flash 设置</a></td></tr>
<tr id="trAddMenu" runat="server" visible="false"><td><a href="system/navigatora_edit.aspx" target="main">添加栏目</a><br /><a href="system/navigatora.aspx" target="main">网站栏目</a></td></tr>
<tr id="trSelfConfigurationMenu" runat="server" visible="false"><td><a href="system/navigator.aspx" target="main">自定义菜单</a></td></tr>
<tr id="trAddMessage" runat="server" visible="false"><td><a href="member/member_msg_add.aspx" target="main">添加信息</a></td></tr>
<tr id="trMessageManager" runat="server" visible="false"><td><a href="member/member_msg.aspx" target="main">信息管理</a></td></tr>
<tr id="trDefaultBulletion" runat="server" visible="false"><td><a href="system/Bulletin.aspx" target="main">网站公告</a></td></tr>
<tr id="trProfessionArea" runat="server" visible="false"><td><a href="system/ProfessionAreaType.aspx" target="main">专区设置</a></td></tr>
<tr id="trCompanyManger" runat="server" visible="false"><th>经销商管理</th></tr>
<tr id="trAddCompany" runat="server" visible="false"><td><a href="company/CompanyManager.aspx" target="main">添加经销商</a></td></tr>
<tr id="trCompanyList" runat="server" visible="false"><td><a href="company/companyList.aspx" target="main">经销商列表</a></td></tr>
<tr id="trAdminManager" runat="server" visible="false"><th>管理员管理</th></tr>
<tr id="trAddAdmin" runat="server" visible="false"><td><a href="user/userlist.aspx" target="main">添加管理员</a></td></tr>
<tr id="trAdminList" runat="server" visible="false"><td><a href="user/userlist.aspx" target="main">管理员列表</a></td></tr>
<tr id="tr1" runat="server"><td><a href="../Default.aspx" target="_blank">网站首页</a></td></tr>
</table>
<uc:bottom ID="bottom1" runat="server" />
</form>
</body>
</html>
