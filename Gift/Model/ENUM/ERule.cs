using System;

namespace Gift.Model.ENUM
{
    /// <summary>
    /// 后台权限：成员名即权限表 tbRule 的 Name，值即其 ruleID（level 1）
    /// </summary>
    public enum ERule
    {
        #region 商品管理
        /// <summary>添加商品</summary>
        Product_Product_Add = 1,
        /// <summary>添加商品分类</summary>
        Product_Class_Add = 2,
        /// <summary>商品分类</summary>
        Product_Class_Look = 3,
        /// <summary>商品列表</summary>
        Product_Product_Look = 4,
        /// <summary>添加商品品牌</summary>
        Product_Brand_Add = 5,
        /// <summary>商品品牌</summary>
        Product_Brand_Look = 6,
        /// <summary>用户评论</summary>
        Product_Comment = 7,
        /// <summary>商品默认参数</summary>
        Product_Default_Param_Look = 8,
        /// <summary>商品回收站</summary>
        Product_Recyle_Manage = 9,
        /// <summary>商品编辑</summary>
        YPGL = 10,
        /// <summary>品牌编辑</summary>
        Electronic = 11,
        /// <summary>商品品牌管理</summary>
        商品品牌管理 = 12,
        /// <summary>评论管理</summary>
        评论 = 13,
        /// <summary>商品属性类型</summary>
        Proties = 14,
        #endregion

        #region 专区推荐
        /// <summary>添加专区类型</summary>
        Recommand_ProfessionArea_Type_Add = 15,
        /// <summary>专区类型</summary>
        Recommand_ProfessionArea_Type_Look = 16,
        /// <summary>添加推荐商品</summary>
        Recommand_ProfessionArea_Add = 17,
        /// <summary>推荐商品</summary>
        Recommand_ProfessionArea_Look = 18,
        /// <summary>专题列表</summary>
        shop_wholesale_list = 19,
        /// <summary>专题编辑</summary>
        topic = 20,
        #endregion

        #region 订单管理
        /// <summary>添加订单</summary>
        Order_Order_Add = 21,
        /// <summary>订单查询</summary>
        Order_Look = 22,
        /// <summary>订单处理</summary>
        Order_Look_Processed = 23,
        /// <summary>取消订单</summary>
        Order_Cancel = 24,
        /// <summary>投诉列表</summary>
        MakeOver_Look = 25,
        /// <summary>投诉类型</summary>
        MakeOver_Look_Type = 26,
        /// <summary>订单列表</summary>
        Order = 27,
        /// <summary>订单处理首页</summary>
        order_Process_Index = 28,
        /// <summary>投诉类型管理</summary>
        类型管理 = 29,
        #endregion

        #region 文章管理
        /// <summary>添加文章</summary>
        Article_Add_Article = 30,
        /// <summary>文章列表</summary>
        Article_Look_Article = 31,
        /// <summary>添加文章分类</summary>
        Article_Add_Article_Class = 32,
        /// <summary>文章分类</summary>
        Article_Look_Article_Class = 33,
        /// <summary>文章管理</summary>
        newsmanage = 34,
        /// <summary>栏目添加</summary>
        栏目添加 = 35,
        /// <summary>栏目管理</summary>
        栏目管理 = 36,
        /// <summary>文章编辑</summary>
        R220 = 37,
        #endregion

        #region 礼品卡管理
        /// <summary>生成礼品卡</summary>
        Card_Add_Card = 38,
        /// <summary>开卡管理</summary>
        Card_Look_Card = 39,
        /// <summary>礼品卡类别</summary>
        Card_Type = 40,
        /// <summary>礼品卡类别管理</summary>
        product_CardType_Index = 41,
        /// <summary>礼品卡查询</summary>
        Card_Query = 42,
        /// <summary>礼品卡列表</summary>
        GiftCard = 43,
        /// <summary>批量生成礼品卡</summary>
        AddCards = 44,
        #endregion

        #region 会员管理
        /// <summary>添加会员</summary>
        User_Add = 45,
        /// <summary>会员列表</summary>
        User_Look_User = 46,
        /// <summary>会员留言</summary>
        User_Look_MendWord = 47,
        /// <summary>留言类型</summary>
        User_Add_LeaveWord_Type = 48,
        /// <summary>会员查询</summary>
        Customer_Select = 49,
        /// <summary>会员添加</summary>
        Customer_ADD = 50,
        #endregion

        #region 系统设置
        /// <summary>添加栏目</summary>
        System_Add_Ctl = 51,
        /// <summary>添加信息</summary>
        System_Add_Messaage = 52,
        /// <summary>信息管理</summary>
        System_Look_Message = 53,
        /// <summary>自定义菜单</summary>
        System_Set_DefaultRule = 54,
        /// <summary>商店设置</summary>
        System_Set_Mend = 55,
        /// <summary>专区设置</summary>
        System_ProfessionArea = 56,
        /// <summary>网站公告</summary>
        Configuration_BidMessage = 57,
        /// <summary>Flash 设置</summary>
        Configuration_FlaPlayer = 58,
        /// <summary>公告编辑</summary>
        bulletin = 59,
        /// <summary>导航管理</summary>
        UpdateNavigator = 60,
        /// <summary>专区管理</summary>
        SHOP_PLUGINS_SET = 61,
        /// <summary>首语管理</summary>
        首语管理 = 62,
        /// <summary>网站栏目</summary>
        网站栏目 = 63,
        /// <summary>报表统计</summary>
        Statistical_Query = 64,
        #endregion

        #region 经销商管理
        /// <summary>添加经销商</summary>
        Company_Add = 65,
        /// <summary>经销商编辑</summary>
        Company_ADD = 66,
        /// <summary>经销商列表</summary>
        Company_Look = 67,
        #endregion

        #region 管理员管理
        /// <summary>添加管理员</summary>
        Admin_Add = 68,
        /// <summary>管理员列表</summary>
        User_Look = 69,
        /// <summary>系统角色管理</summary>
        系统角色管理 = 70
        #endregion
    }
}
