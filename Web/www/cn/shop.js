// 店面脚本：代码输出的 HTML 所调用的函数，及各表单的异步提交（.ashx）
function post(url, data, done) {
    var xhr = new XMLHttpRequest(), body = [];
    for (var k in data) body.push(k + '=' + encodeURIComponent(data[k]));
    xhr.open('POST', url);
    xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    xhr.onload = function () { done(xhr.responseText); };
    xhr.send(body.join('&'));
}
function val(id) { var e = document.getElementById(id); return e ? e.value : ''; }
function checked(name) { var e = document.querySelector('input[name="' + name + '"]:checked'); return e ? e.value : ''; }
function show(id, text) { document.getElementById(id).innerHTML = text; }
function toLogin() { location = '/cn/web_login.html?ru=' + encodeURIComponent(location.pathname + location.search); }

// 登录、注册（register.html，web_login.html?ru=）
function memberLogin() {
    post('/cn/login.ashx', { userName: val('txtLoginName'), userPwd: val('txtLoginPwd'), code: val('txtLoginCode') }, function (r) {
        var ru = new URLSearchParams(location.search).get('ru');
        if (r.length > 1) location = /^\/[^\/]/.test(ru) ? ru : '/cn/index.html';
        else show('spLogin', { '0': '验证码错误', '1': '用户名不存在', '2': '密码错误', '3': '账号已被锁定' }[r]);
    });
}
function memberRegister() {
    post('/cn/register.ashx', { userName: val('txtUserName'), userPwd: val('txtUserPwd'), email: val('txtEmail'), code: val('txtCode') }, function (r) {
        if (r.length > 1) location = '/cn/index.html';
        else show('spRegister', { '0': '验证码错误', '1': '用户名已存在', '2': '注册失败' }[r]);
    });
}

// 首页、积分兑换列表
function pointsFor(id, points) {
    post('/cn/points_for.ashx', { id: id }, function (r) {
        if (r == '0') toLogin(); else location = '/cn/points_for.html?id=' + r;
    });
}

// 商品页
function goodsPage() {
    var count = document.getElementById('txtCount');
    if (!count) return;
    document.getElementById('btnCountJian').onclick = function () { if (count.value > 1) count.value--; };
    document.getElementById('btnCountJia').onclick = function () { count.value++; };
    document.getElementById('aAddShoppingCart').onclick = function () {
        post('/cn/shopping_cart.ashx', { id: val('hdGoodsEntitys'), amount: count.value }, function (r) {
            if (r == '1' || r == '2') location = '/cn/shopping_cart.html'; else alert(r == '-1' ? '库存不足' : '加入购物车失败');
        });
        return false;
    };
    document.getElementById('aFavorites').onclick = function () {
        post('/goods_favorites.ashx', { id: val('hdGoods') }, function (r) {
            if (r == '0') toLogin(); else alert({ '1': '已收藏过该商品', '2': '收藏成功', '3': '收藏失败' }[r]);
        });
        return false;
    };
    var form = document.getElementById('formComment');
    if (form) form.onsubmit = function () {
        post('/goods_comment.ashx', { id: val('hdGoods'), content: val('txtaContent'), contact: val('txtContact'), code: val('txtCommentCode') }, function (r) {
            if (r == '0') toLogin(); else if (r.length > 1) show('goods_comment', r); else show('spCommentCode', r == '1' ? '验证码错误' : '评论失败');
        });
        return false;
    };
}
function chooseSpecifications(goodsEntitys, specifications, specificationsValue) {
    document.getElementById('hdGoodsEntitys').value = goodsEntitys;
}
function changeFreight(freightTemplate, regionName, title) {
    post('/cn/freight_way.ashx', { fid: freightTemplate, rn: regionName }, function (r) { show('pFreight', r); show('region', title); });
}

// 购物车
function changeCart(sid, amount) {
    post('/cn/shopping_cart.ashx', { sid: sid, amount: amount }, function (r) {
        if (r == '-1') alert('库存不足');
        location.reload();
    });
}
function amountJian(sid) { if (val('amount' + sid) > 1) changeCart(sid, val('amount' + sid) - 1); }
function amountJia(sid) { changeCart(sid, +val('amount' + sid) + 1); }
function changeAmount(sid) { changeCart(sid, val('amount' + sid)); }
function customButton(message, ok, url, cancel) { if (confirm(message)) location = url; }

// 结算
function changeDeliveryWay(freight) {
    var f = val('hdFromFreight') == 'true' ? 0 : parseFloat(freight);
    show('sSumFreight', '￥' + f.toFixed(2));
    show('sSumTotal', '您共需要为订单支付：￥' + (parseFloat(val('hdGoodsSum')) + f).toFixed(2));
}
function isDisplayUserAddress(region) { document.getElementById('newAddress').style.display = 'none'; }
function addUserAddress() {
    var p = document.getElementById('selectProvinces');
    post('/cn/member_center/user_address2.ashx', { id: 0, consignee: val('txtConsignee'), region: p.options[p.selectedIndex].text, address: val('txtAddress'),
        zipcode: val('txtZipcode'), mobile: val('txtMobile'), telephone: val('txtTelephone'), isDefault: 1 }, function (r) { location.reload(); });
}
function submitOrder() {
    post('/cn/order_info1.ashx', { userAddress: checked('userAddress'), deliveryWay: checked('deliveryWay'), pay_bank: checked('pay_bank'), postscript: val('txtaPostscript') }, function (r) {
        if (r.length > 1) location = 'order_result.html?orderNo=' + r;
        else if (r == '0') toLogin();
        else show('spOrder', { '1': '购物车为空', '2': '请选择收货地址', '3': '库存不足', '4': '请选择配送方式', '5': '提交失败' }[r]);
    });
}

// 商品评价（goods_comment.html?orderNo=）
function goodsComment() {
    post('/goods_comment.ashx', { id: val('hdGoods'), content: val('txtaContent'), contact: val('txtContact'), code: val('txtCommentCode') }, function (r) {
        if (r == '0') toLogin(); else show('spCommentCode', r == '1' ? '验证码错误' : r == '2' ? '评价失败' : '评价成功');
    });
}

// 在线应聘
function applyingforaJob() {
    post('/cn/recruitment/applyingfora_job1.ashx', { id: val('hdRecruitment'), name: val('txtName'), age: val('txtAge'), sex: val('selSex'), account: val('txtAccount'),
        degree: val('txtDegree'), professiona: val('txtProfessiona'), telephone: val('txtTelephone'), email: val('txtEmail'),
        workExperience: val('txtaWorkExperience'), remark: val('txtaRemark') }, function (r) { show('spApply', r == '1' ? '提交成功' : '提交失败'); });
}

// 高级搜索：不提交空条件
function dropEmpty(form) {
    for (var i = 0; i < form.elements.length; i++) if (form.elements[i].value == '') form.elements[i].disabled = true;
}

// 在线留言（online_message.html）
function onlineMessage() {
    post('/cn/online_message1.ashx', { title: val('txtTitle'), content: val('txtaContent'), contact: val('txtContact'), code: val('txtCode') }, function (r) {
        show('spMessage', { '0': '验证码错误', '1': '留言成功', '2': '留言失败' }[r]);
    });
}

// 收货地址（member_center/user_address.html）
function saveUserAddress() {
    post('/cn/member_center/user_address2.ashx', { id: val('hdId'), consignee: val('txtConsignee'), region: val('selectProvinces'), address: val('txtAddress'), zipcode: val('txtZipcode'),
        telephone: val('txtTelephone'), mobile: val('txtMobile'), isDefault: document.getElementById('cbIsDefault').checked ? 1 : 0 }, function (r) {
        if (r == '0' || r == '2') location = 'user_address.html'; else show('spAddress', '保存失败');
    });
}
