-- =====================================================================================================
-- db/website.sql: the gift-card site's database schema (WebSite over its data layer Gift.*) for
-- MariaDB 10.11.
--
-- Loaded by host/db.sh into the database `website` (utf8mb4, lower_case_table_names=1, so the code's
-- DB_Order, DB_order and db_Car all name one table). It stands in for the site's SQL Server database:
-- every table that the pages' SQL and Gift.DAL name. The code keeps its T-SQL; the SqlHelper stand-in
-- (stubs/Microsoft.ApplicationBlocks.Data) rewrites it.
--
-- Conventions: int identity -> INT AUTO_INCREMENT PRIMARY KEY (also where the code writes max+1 itself),
-- bit -> TINYINT(1), money -> DECIMAL(18,2), datetime -> DATETIME.
--
-- Seed rows, only what a start needs: the shop settings (DB_Shopconfig 1) and the captcha settings
-- (DB_Shopvode 1), the language, the admin rights (tbRule: groups at level 0, rights at level 1 whose
-- Name and ruleID are Gift.Model.ENUM.ERule's members and values), and one administrator admin/admin
-- holding every right.
-- =====================================================================================================

SET NAMES utf8mb4;

-- =====================================================================================================
-- Tables
-- =====================================================================================================

CREATE TABLE DB_Accountuser (
  auserid INT AUTO_INCREMENT PRIMARY KEY,
  memberid INT,
  username VARCHAR(50),
  price1 DECIMAL(18,2),
  pay INT,
  atype INT,
  usercontent TEXT,
  membercontent TEXT,
  states INT DEFAULT 0,
  updatetime DATETIME
);

CREATE TABLE DB_Adminlogin (
  AdminId INT AUTO_INCREMENT PRIMARY KEY,
  AdminUser VARCHAR(50),
  AdminPwd VARCHAR(50),                  -- FormsAuthentication MD5: 32-char upper-case hex
  InphoneNumber VARCHAR(50)              -- in-house phone number, kept in Session["inphoneNumber"]
);

CREATE TABLE DB_Car (
  carid INT AUTO_INCREMENT PRIMARY KEY,
  productid INT,
  memberid INT,
  pronum INT,
  state INT DEFAULT 0,
  flag INT DEFAULT 0,                    -- 0 in the cart, 1 ordered
  price DECIMAL(18,2),
  contents VARCHAR(255),
  temp VARCHAR(50),                      -- cart owner: tempno cookie, card code, member id or order code
  sumprice DECIMAL(18,2),
  score INT,
  sumscore INT,
  orderid INT,
  updatetime DATETIME
);

CREATE TABLE DB_Card (
  cardid INT AUTO_INCREMENT PRIMARY KEY,
  cardcode VARCHAR(50),
  cardpas VARCHAR(50),
  cardprice INT,                         -- whole face value: admin/order/OrderAdd int.Parses it
  cardtypeId INT,
  companyId INT,
  states INT DEFAULT 0,                  -- 0 made, 1 open, 2 used, 3 invalid, 4 issued, 5 member card open
  starttime DATETIME,
  endtime DATETIME,                      -- end of the zone's validity
  lasttime DATETIME,                     -- end of the gift mall's validity
  closeTime DATETIME,
  KEY (cardcode)
);

CREATE TABLE DB_Class (
  classid INT AUTO_INCREMENT PRIMARY KEY,
  parentid INT DEFAULT 0,
  classname VARCHAR(100),
  classorder INT DEFAULT 0,
  visible TINYINT(1) DEFAULT 1,
  classlink VARCHAR(255),
  `system` TINYINT(1) DEFAULT 0,
  classcontent LONGTEXT,
  classpcs VARCHAR(20),                  -- 顶部, 底部, 顶部和底部, 其它
  ishead TINYINT(1) DEFAULT 0,
  languages INT DEFAULT 1,
  Amount INT DEFAULT 0
);

CREATE TABLE DB_Comment (
  commentid INT AUTO_INCREMENT PRIMARY KEY,
  memberid INT,
  types INT,
  proid INT,
  ipadd VARCHAR(50),
  updatetime DATETIME,
  title VARCHAR(255),
  content TEXT,
  score INT,
  languages INT DEFAULT 1,
  replay TEXT,
  replaytime DATETIME,
  states INT DEFAULT 0,
  visible TINYINT(1) DEFAULT 0
);

CREATE TABLE DB_Comment1 (
  commentid INT AUTO_INCREMENT PRIMARY KEY,
  memberid INT,
  types INT DEFAULT 1,                   -- 1 a product's (comment_manage1 shows it as DB_Comment's)
  proid INT,
  content TEXT,
  ipadd VARCHAR(50),
  updatetime DATETIME,
  replay TEXT,
  replaytime DATETIME,
  states INT DEFAULT 0,
  languages INT DEFAULT 1
);

CREATE TABLE DB_Flash (
  flashid INT AUTO_INCREMENT PRIMARY KEY,
  flashname VARCHAR(255),
  flashpic VARCHAR(255),
  flashurl VARCHAR(255),
  visible TINYINT(1) DEFAULT 1,
  topicid INT,
  modelid INT
);

CREATE TABLE DB_Language (
  languageid INT AUTO_INCREMENT PRIMARY KEY,
  languages VARCHAR(50),
  visible TINYINT(1) DEFAULT 1,
  istrue TINYINT(1) DEFAULT 0            -- the default language
);

CREATE TABLE DB_Link (
  linkid INT AUTO_INCREMENT PRIMARY KEY,
  linkname VARCHAR(255),
  linkorder INT DEFAULT 0,
  linkfile VARCHAR(255),
  linkurl VARCHAR(255),
  visible TINYINT(1) DEFAULT 1,
  updatetime DATETIME,
  languages INT DEFAULT 1
);

CREATE TABLE DB_Member (
  memberid INT AUTO_INCREMENT PRIMARY KEY,
  memberlogin VARCHAR(50),
  memberpwd VARCHAR(50),                 -- MD5
  membername VARCHAR(50),
  email VARCHAR(100),
  tel1 VARCHAR(50),
  phone VARCHAR(50),
  address VARCHAR(255),
  sex INT,
  state INT DEFAULT 0,
  flag INT DEFAULT 0,                    -- 2 deleted
  updatetime DATETIME,
  score1 INT DEFAULT 0,
  score2 INT DEFAULT 0,
  score3 INT DEFAULT 0
);

CREATE TABLE DB_Memberadd (
  addid INT AUTO_INCREMENT PRIMARY KEY,
  memberid INT,
  cname VARCHAR(50),
  tel VARCHAR(50),
  phone VARCHAR(50),
  post VARCHAR(20),
  address VARCHAR(255),
  email VARCHAR(100)
);

CREATE TABLE DB_Memberank (
  rankid INT AUTO_INCREMENT PRIMARY KEY,
  `rank` VARCHAR(50),
  score1 INT,
  score2 INT,
  score3 INT,                            -- discount %
  isshow TINYINT(1) DEFAULT 1,
  ismember TINYINT(1) DEFAULT 0
);

CREATE TABLE DB_Memberprice (
  memberpriceid INT AUTO_INCREMENT PRIMARY KEY,
  rankid INT,
  productid INT,
  price DECIMAL(18,2),
  price1 DECIMAL(18,2)                   -- % markup
);

CREATE TABLE DB_Model (
  modelid INT AUTO_INCREMENT PRIMARY KEY,
  modelname VARCHAR(100),
  picfile VARCHAR(255),
  width1 INT, height1 INT, width2 INT, height2 INT, width3 INT, height3 INT,
  width4 INT, height4 INT, width5 INT, height5 INT, width6 INT, height6 INT,
  gnames VARCHAR(255),
  visible TINYINT(1) DEFAULT 0,          -- the template in use (chosen on template.aspx, shown on banner.aspx)
  isright TINYINT(1) DEFAULT 1           -- listed on template.aspx
);

CREATE TABLE DB_Msg (
  msgid INT AUTO_INCREMENT PRIMARY KEY,
  msgtypeid INT,
  memberid INT,
  title VARCHAR(255),
  content TEXT,
  updatetime DATETIME,
  replay TEXT,
  replaytime DATETIME,
  states INT DEFAULT 0,
  isnew TINYINT(1) DEFAULT 1
);

CREATE TABLE DB_Msgtype (
  msgtypeid INT AUTO_INCREMENT PRIMARY KEY,
  msgtype VARCHAR(100)
);

CREATE TABLE DB_News (
  newsid INT AUTO_INCREMENT PRIMARY KEY,
  typeid INT,
  newsname VARCHAR(255),
  newscontent LONGTEXT,
  newsorder INT DEFAULT 0,
  visible TINYINT(1) DEFAULT 1,
  isnew TINYINT(1) DEFAULT 0,
  ishot INT DEFAULT 0,                   -- 0/1, the value of admin/title/addnews's ishot list
  author VARCHAR(50),
  rootin VARCHAR(100),
  email VARCHAR(100),
  `keys` VARCHAR(255),
  newsurl VARCHAR(255),
  newsfile VARCHAR(255),
  newsfileurl VARCHAR(255),
  updatetime DATETIME,
  languages INT DEFAULT 1
);

CREATE TABLE DB_Newsclass (
  classid INT AUTO_INCREMENT PRIMARY KEY,
  parentid INT DEFAULT 0,
  classname VARCHAR(100),
  classorder INT DEFAULT 0,
  visible TINYINT(1) DEFAULT 1,
  `system` TINYINT(1) DEFAULT 0,
  classlink VARCHAR(255),
  ishead TINYINT(1) DEFAULT 0,
  languages INT DEFAULT 1,
  Amount INT DEFAULT 0,
  classcontent LONGTEXT
);

CREATE TABLE DB_Order (
  orderid INT AUTO_INCREMENT PRIMARY KEY, -- the code writes max+1
  ordercode VARCHAR(50),
  memberid INT,
  pay VARCHAR(50),                       -- payid(s), comma separated
  ship INT,
  states INT DEFAULT 0,                  -- 0 new, 1 stocking, 2 shipped, 3 done, 5 cancelled
  cname VARCHAR(50), tel VARCHAR(50), phone VARCHAR(50), post VARCHAR(20), address VARCHAR(255), email VARCHAR(100),
  content TEXT,
  cname1 VARCHAR(50), tel1 VARCHAR(50), phone1 VARCHAR(50), post1 VARCHAR(20), address1 VARCHAR(255), email1 VARCHAR(100),
  content1 TEXT,
  ordertime DATETIME,
  paytime DATETIME,
  shiptime DATETIME,
  sendDate DATETIME,
  senddate1 DATETIME,
  languages INT DEFAULT 1,
  totalprice DECIMAL(18,2),
  cardprice DECIMAL(18,2),
  scoreprice DECIMAL(18,2),
  orderscore INT,
  cardid INT,
  scoretype INT,
  SendCompany VARCHAR(100),
  SendCode VARCHAR(100),
  KEY (ordercode)
);

CREATE TABLE DB_Pay (
  payid INT AUTO_INCREMENT PRIMARY KEY,
  payname VARCHAR(100),
  paycontent TEXT,
  pay DECIMAL(18,2),                     -- fee
  payauthor VARCHAR(50),                 -- 银行转账 or 在线支付
  flag INT DEFAULT 0                     -- installed: 1 (payment.aspx compares the grid cell's text with "1")
);

CREATE TABLE DB_Pinpai (
  pinpaiid INT AUTO_INCREMENT PRIMARY KEY,
  pinpainame VARCHAR(100),
  pinpaiurl VARCHAR(255),
  pinpailogo VARCHAR(255),
  pinpaicontent TEXT,
  pinpaiorder INT DEFAULT 0,
  visible TINYINT(1) DEFAULT 1,
  isnew TINYINT(1) DEFAULT 0,
  languages INT DEFAULT 1
);

CREATE TABLE DB_Product (
  productid INT AUTO_INCREMENT PRIMARY KEY,
  typeid INT
);

CREATE TABLE DB_Productclass (
  classid INT AUTO_INCREMENT PRIMARY KEY,
  parentid INT DEFAULT 0,
  classname VARCHAR(100),
  classorder INT DEFAULT 0,
  visible TINYINT(1) DEFAULT 1,
  classcontent LONGTEXT,
  classpcs VARCHAR(20),
  ishead TINYINT(1) DEFAULT 0,
  classkey VARCHAR(255),
  classpic VARCHAR(255),
  languages INT DEFAULT 1,
  Amount INT DEFAULT 0
);

CREATE TABLE DB_Pronew (
  pronewid INT AUTO_INCREMENT PRIMARY KEY,
  proid INT,
  newsid INT
);

CREATE TABLE DB_Propei (
  propeiid INT AUTO_INCREMENT PRIMARY KEY,
  proid INT,
  proids INT,
  pronames VARCHAR(255)
);

CREATE TABLE DB_Proxian (
  proxianid INT AUTO_INCREMENT PRIMARY KEY,
  proid INT,
  proids INT,
  pronames VARCHAR(255),
  lian INT DEFAULT 0                     -- 1 two-way
);

CREATE TABLE DB_sale (
  saleid INT AUTO_INCREMENT PRIMARY KEY,
  wholesaleid INT,
  proid INT,
  nums INT,
  prices DECIMAL(18,2)
);

CREATE TABLE DB_Score (
  scoreid INT AUTO_INCREMENT PRIMARY KEY,
  memberid INT,
  scorename VARCHAR(255),
  scoreprice VARCHAR(50),              -- written as '+n'
  content TEXT,
  updatetime DATETIME,
  scoretype INT
);

CREATE TABLE DB_Shipping (
  shippingid INT AUTO_INCREMENT PRIMARY KEY,
  shippingname VARCHAR(100),
  shippingcontent TEXT,
  shippingpay DECIMAL(18,2),
  flag TINYINT(1) DEFAULT 0
);

CREATE TABLE DB_Shopconfig (
  shopid INT PRIMARY KEY,                -- one row, 1
  shophuobi VARCHAR(20), shopwidth INT, shopheight INT, shopwidth1 INT, shopheight1 INT,
  shopindexkey VARCHAR(255), shopdate VARCHAR(50), shoptime VARCHAR(50),
  shoppainum INT, shopoldnum INT, shoppingnum INT, shopxiannum INT, shopnewsnum INT, shoppronum INT,
  shoppriceze INT, shoppage INT, shopmoorder1 VARCHAR(50), shopmoorder2 VARCHAR(50),
  shopshowlink INT, shopshowlang INT, shopisopen TINYINT(1) DEFAULT 1, shopopeninfo TEXT,
  shoptypes INT, shoppicnum INT, shoptitleleg INT,
  shopcuntry1 VARCHAR(50), shopprovince1 VARCHAR(50), shopcity1 VARCHAR(50), shoparea1 VARCHAR(50),
  shopnum2 INT, homeshowpnum1 INT, homeshowpnum2 INT, homeshowpnum3 INT, homeshowpnum4 INT, homeshowpnum5 INT,
  homeshownnum INT,
  shopicp1 VARCHAR(255), shopicp2 VARCHAR(255), shopwaterfile VARCHAR(255), shopwater1 INT, shopwater2 INT,
  shopku INT, shopmoku INT, cardhead VARCHAR(50), shoppricebi DECIMAL(18,2),
  shopscore1 INT, shopscore2 INT, shopscore3 INT, shophou VARCHAR(50), shopisfig INT, shopmopic VARCHAR(255),
  shophang INT, shopmemberscore INT, shoptntime INT, shopmoarea VARCHAR(100), shopupfile INT,
  shopiswu INT, shopisorder INT, shopproping INT, shopprocolor VARCHAR(50),
  shopisflower INT, shopisflower1 INT, shopmessage TEXT,
  istotal1 TINYINT(1) DEFAULT 0, istotal2 TINYINT(1) DEFAULT 0, total1 INT, total2 INT, istotalpic TINYINT(1) DEFAULT 0,
  flashfile VARCHAR(255), ordercopy LONGTEXT,
  shopqq VARCHAR(255), shopmsn VARCHAR(255), shopaliwan VARCHAR(255), shopyahoo VARCHAR(255), shopskype VARCHAR(255)
);

CREATE TABLE DB_Shoppic (
  picid INT AUTO_INCREMENT PRIMARY KEY,
  picurl VARCHAR(255),
  content VARCHAR(255),
  proid INT
);

CREATE TABLE DB_Shoppro (
  proid INT AUTO_INCREMENT PRIMARY KEY,  -- the code writes max+1
  proname VARCHAR(255),
  pronameen VARCHAR(255),
  procode VARCHAR(100),
  typeid INT,
  propinpai INT,
  proprice1 DECIMAL(18,2) DEFAULT 0,     -- shop price (member_rank_add copies it into DB_Memberprice as a number)
  proprice2 DECIMAL(18,2) DEFAULT 0,    -- prosory's copy writes it back unquoted
  proprice3 DECIMAL(18,2),               -- market price
  proprice4 DECIMAL(18,2),               -- promotion price
  proprice5 DECIMAL(18,2),               -- cost
  price1 DECIMAL(18,2),                  -- % markups
  price2 DECIMAL(18,2),
  proscore1 INT,
  proscore2 INT,
  iscuxao TINYINT(1) DEFAULT 0,
  prodate1 DATETIME,
  prodate2 DATETIME,
  propic1 VARCHAR(255),
  propic2 VARCHAR(255),
  procontent LONGTEXT,
  procontenten LONGTEXT,
  proweight1 VARCHAR(50),               -- written as text (goods_add03, prosory's copy)
  proweight2 VARCHAR(50),
  proku1 INT,                            -- stock
  proku2 INT,
  proisnew1 TINYINT(1) DEFAULT 0,        -- hot
  proisnew2 TINYINT(1) DEFAULT 0,        -- zone (gift cards)
  proisnew3 TINYINT(1) DEFAULT 0,        -- retail
  proisnew4 TINYINT(1) DEFAULT 0,        -- member
  proisnews1 TINYINT(1) DEFAULT 0, proisnews2 TINYINT(1) DEFAULT 0, proisnews3 TINYINT(1) DEFAULT 0,
  proisnews4 TINYINT(1) DEFAULT 0, proisnews5 TINYINT(1) DEFAULT 0,
  proisshow TINYINT(1) DEFAULT 1,
  proisp TINYINT(1) DEFAULT 0,
  prokey VARCHAR(255),
  promsg VARCHAR(255),
  promark VARCHAR(255),
  prosize VARCHAR(255),
  procolor VARCHAR(255),
  visible TINYINT(1) DEFAULT 1,
  updatetime DATETIME,
  languages INT DEFAULT 1,
  clicks INT DEFAULT 0,
  proorder INT DEFAULT 0,
  protype INT DEFAULT 0,                 -- 1 accessory
  spe VARCHAR(255),
  ProfessionAreaTypeId INT,
  parameter_1 VARCHAR(255), parameter_2 VARCHAR(255), parameter_3 VARCHAR(255), parameter_4 VARCHAR(255),
  parameter_5 VARCHAR(255), parameter_6 VARCHAR(255), parameter_7 VARCHAR(255),
  para_1 VARCHAR(255), para_2 VARCHAR(255), para_3 VARCHAR(255), para_4 VARCHAR(255), para_5 VARCHAR(255),
  para_6 VARCHAR(255), para_7 VARCHAR(255), para_8 VARCHAR(255), para_9 VARCHAR(255),
  para_01 VARCHAR(255), para_02 VARCHAR(255), para_03 VARCHAR(255), para_04 VARCHAR(255), para_05 VARCHAR(255),
  para_06 VARCHAR(255), para_07 VARCHAR(255), para_08 VARCHAR(255), para_09 VARCHAR(255)
);

CREATE TABLE DB_Shopvode (
  vodeid INT PRIMARY KEY,                -- one row, 1
  vodewidth INT,                         -- captcha image size
  vodeheight INT,
  vodename1 TINYINT(1) DEFAULT 1,        -- where the captcha is asked
  vodename2 TINYINT(1) DEFAULT 1,
  vodename3 TINYINT(1) DEFAULT 1,
  vodename4 TINYINT(1) DEFAULT 1,
  isvode INT DEFAULT 1
);

CREATE TABLE DB_Shuxintype (
  shuxinid INT AUTO_INCREMENT PRIMARY KEY,
  shuxiname VARCHAR(100),
  languages INT DEFAULT 1,
  pic VARCHAR(255)
);

CREATE TABLE DB_Shuxinvalue (
  shuxinvalueid INT AUTO_INCREMENT PRIMARY KEY,
  shuxinid INT,
  shuxinname VARCHAR(255)
);

CREATE TABLE DB_Spe (
  speid INT AUTO_INCREMENT PRIMARY KEY,
  proid INT,
  spename VARCHAR(255),
  spepic VARCHAR(255),
  speprice DECIMAL(18,2)
);

CREATE TABLE DB_Temp (
  tempid INT PRIMARY KEY                 -- the global cart counter
);

CREATE TABLE DB_Topic (
  topicid INT AUTO_INCREMENT PRIMARY KEY, -- the code writes max+1
  topic VARCHAR(255),
  topicopen INT DEFAULT 0, -- a radio list's value, written bare and read back as its SelectedValue
  topictitle VARCHAR(255),
  topicpage VARCHAR(255),
  topicorder INT DEFAULT 0,
  isnew TINYINT(1) DEFAULT 0,
  visible TINYINT(1) DEFAULT 1,
  isflash TINYINT(1) DEFAULT 0,
  pic VARCHAR(255),
  picurl VARCHAR(255),
  location INT DEFAULT 0,
  languages INT DEFAULT 1,
  time1 DATETIME,
  time2 DATETIME,
  content LONGTEXT
);

CREATE TABLE DB_Topicpro (
  topicproid INT AUTO_INCREMENT PRIMARY KEY,
  topicid INT,
  proid INT
);

CREATE TABLE DB_Vote (
  voteid INT AUTO_INCREMENT PRIMARY KEY,
  vote VARCHAR(255),
  time1 DATETIME,
  time2 DATETIME,
  isselect TINYINT(1) DEFAULT 0
);

CREATE TABLE DB_Wholesale (
  wholesaleid INT AUTO_INCREMENT PRIMARY KEY, -- the code writes max+1
  proid INT,
  rankid VARCHAR(255),                   -- rank ids, comma separated
  visible TINYINT(1) DEFAULT 1
);

CREATE TABLE tbBulletin (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Bulletin LONGTEXT
);

CREATE TABLE tbCar (                     -- an admin order's items before it is submitted (Gift.DAL.Car)
  Id INT AUTO_INCREMENT PRIMARY KEY,
  OrderCode VARCHAR(50),
  ProductId INT,
  ProdNumber INT,
  ProdPrice DECIMAL(18,2),
  UpdateDate DATETIME,
  KEY (OrderCode)
);

CREATE TABLE tbCardType (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(100),
  ProfessionAreaTypeId INT
);

CREATE TABLE tbCompain (
  CompainId INT AUTO_INCREMENT PRIMARY KEY,
  CompainName VARCHAR(255)
);

CREATE TABLE tbCompany (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(100),
  Address VARCHAR(255),
  Email VARCHAR(100),
  Fax VARCHAR(50),
  Linker VARCHAR(50),
  Postcode VARCHAR(20),
  QQ VARCHAR(50),
  Telephone VARCHAR(50),
  CompanyTypeId INT,                     -- 1 dealer
  AdminId INT                            -- its login in DB_Adminlogin
);

CREATE TABLE tblLastBrowesProduct (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  proid INT,
  ip VARCHAR(50),
  browesTime DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tbMemberAccount (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MemberId INT,
  CardId INT
);

CREATE TABLE tbOrderAccount (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  OrderCode VARCHAR(50),
  CardId INT,
  CardAdded TINYINT(1) DEFAULT 0,        -- 0 while an admin order is being made, 1 once it is submitted
  AddDate DATETIME,
  KEY (OrderCode)
);

CREATE TABLE tbOrderCompain (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  OrderCode VARCHAR(50),
  CompainId INT,
  Content TEXT,
  AddDate DATETIME,
  Process TEXT,
  ProcessDate DATETIME
);

CREATE TABLE tbProfessionAreaType (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(100)
);

CREATE TABLE tbRule (                    -- admin rights: level 0 groups, level 1 rights named as ERule's members
  ruleID INT PRIMARY KEY,
  parentID INT DEFAULT 0,
  Name VARCHAR(100),
  Description VARCHAR(100),
  level INT
);

CREATE TABLE tbUserRuleRef (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AdminId INT,
  RuleId INT,
  KEY (AdminId)
);

-- =====================================================================================================
-- Seed rows
-- =====================================================================================================

INSERT INTO DB_Shopconfig (shopid, shophuobi, shopwidth, shopheight, shopwidth1, shopheight1, shoppage,
  homeshowpnum1, homeshowpnum2, homeshowpnum3, homeshowpnum4, homeshowpnum5, homeshownnum, shopnum2,
  shopku, shopmoku, shophou, shopisfig, shopproping, shopmopic, shopisopen, shopwater1, shopwater2,
  shopisflower, shopisflower1, shoppricebi)
VALUES (1, '￥', 120, 120, 300, 300, 20, 8, 8, 8, 8, 20, 10, 10, 1, 0, '元', 0, 0, '', 1, 0, 0, 0, 0, 1);

-- the template in use, whose banners admin/banner.aspx manages
INSERT INTO DB_Model (modelid, modelname, width1, height1, width2, height2, width3, height3, width4, height4,
  width5, height5, width6, height6, visible, isright)
VALUES (1, '默认模板', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1);

INSERT INTO DB_Shopvode (vodeid, vodewidth, vodeheight, vodename1, vodename2, vodename3, vodename4, isvode)
VALUES (1, 100, 40, 1, 1, 1, 1, 1);

INSERT INTO DB_Language (languageid, languages, visible, istrue) VALUES (1, '简体中文', 1, 1);

-- the cart counter that the storefront adds one to for each new cart (its tempno cookie)
INSERT INTO DB_Temp (tempid) VALUES (0);

INSERT INTO tbRule (ruleID, parentID, Name, Description, level) VALUES
  (101, 0, NULL, '商品管理', 0),
  (102, 0, NULL, '专区推荐', 0),
  (103, 0, NULL, '订单管理', 0),
  (104, 0, NULL, '文章管理', 0),
  (105, 0, NULL, '礼品卡管理', 0),
  (106, 0, NULL, '会员管理', 0),
  (107, 0, NULL, '系统设置', 0),
  (108, 0, NULL, '经销商管理', 0),
  (109, 0, NULL, '管理员管理', 0),
  (1, 101, 'Product_Product_Add', '添加商品', 1),
  (2, 101, 'Product_Class_Add', '添加商品分类', 1),
  (3, 101, 'Product_Class_Look', '商品分类', 1),
  (4, 101, 'Product_Product_Look', '商品列表', 1),
  (5, 101, 'Product_Brand_Add', '添加商品品牌', 1),
  (6, 101, 'Product_Brand_Look', '商品品牌', 1),
  (7, 101, 'Product_Comment', '用户评论', 1),
  (8, 101, 'Product_Default_Param_Look', '商品默认参数', 1),
  (9, 101, 'Product_Recyle_Manage', '商品回收站', 1),
  (10, 101, 'YPGL', '商品编辑', 1),
  (11, 101, 'Electronic', '品牌编辑', 1),
  (12, 101, '商品品牌管理', '商品品牌管理', 1),
  (13, 101, '评论', '评论管理', 1),
  (14, 101, 'Proties', '商品属性类型', 1),
  (15, 102, 'Recommand_ProfessionArea_Type_Add', '添加专区类型', 1),
  (16, 102, 'Recommand_ProfessionArea_Type_Look', '专区类型', 1),
  (17, 102, 'Recommand_ProfessionArea_Add', '添加推荐商品', 1),
  (18, 102, 'Recommand_ProfessionArea_Look', '推荐商品', 1),
  (19, 102, 'shop_wholesale_list', '专题列表', 1),
  (20, 102, 'topic', '专题编辑', 1),
  (21, 103, 'Order_Order_Add', '添加订单', 1),
  (22, 103, 'Order_Look', '订单查询', 1),
  (23, 103, 'Order_Look_Processed', '订单处理', 1),
  (24, 103, 'Order_Cancel', '取消订单', 1),
  (25, 103, 'MakeOver_Look', '投诉列表', 1),
  (26, 103, 'MakeOver_Look_Type', '投诉类型', 1),
  (27, 103, 'Order', '订单列表', 1),
  (28, 103, 'order_Process_Index', '订单处理首页', 1),
  (29, 103, '类型管理', '投诉类型管理', 1),
  (30, 104, 'Article_Add_Article', '添加文章', 1),
  (31, 104, 'Article_Look_Article', '文章列表', 1),
  (32, 104, 'Article_Add_Article_Class', '添加文章分类', 1),
  (33, 104, 'Article_Look_Article_Class', '文章分类', 1),
  (34, 104, 'newsmanage', '文章管理', 1),
  (35, 104, '栏目添加', '栏目添加', 1),
  (36, 104, '栏目管理', '栏目管理', 1),
  (37, 104, 'R220', '文章编辑', 1),
  (38, 105, 'Card_Add_Card', '生成礼品卡', 1),
  (39, 105, 'Card_Look_Card', '开卡管理', 1),
  (40, 105, 'Card_Type', '礼品卡类别', 1),
  (41, 105, 'product_CardType_Index', '礼品卡类别管理', 1),
  (42, 105, 'Card_Query', '礼品卡查询', 1),
  (43, 105, 'GiftCard', '礼品卡列表', 1),
  (44, 105, 'AddCards', '批量生成礼品卡', 1),
  (45, 106, 'User_Add', '添加会员', 1),
  (46, 106, 'User_Look_User', '会员列表', 1),
  (47, 106, 'User_Look_MendWord', '会员留言', 1),
  (48, 106, 'User_Add_LeaveWord_Type', '留言类型', 1),
  (49, 106, 'Customer_Select', '会员查询', 1),
  (50, 106, 'Customer_ADD', '会员添加', 1),
  (51, 107, 'System_Add_Ctl', '添加栏目', 1),
  (52, 107, 'System_Add_Messaage', '添加信息', 1),
  (53, 107, 'System_Look_Message', '信息管理', 1),
  (54, 107, 'System_Set_DefaultRule', '自定义菜单', 1),
  (55, 107, 'System_Set_Mend', '商店设置', 1),
  (56, 107, 'System_ProfessionArea', '专区设置', 1),
  (57, 107, 'Configuration_BidMessage', '网站公告', 1),
  (58, 107, 'Configuration_FlaPlayer', 'Flash 设置', 1),
  (59, 107, 'bulletin', '公告编辑', 1),
  (60, 107, 'UpdateNavigator', '导航管理', 1),
  (61, 107, 'SHOP_PLUGINS_SET', '专区管理', 1),
  (62, 107, '首语管理', '首语管理', 1),
  (63, 107, '网站栏目', '网站栏目', 1),
  (64, 107, 'Statistical_Query', '报表统计', 1),
  (65, 108, 'Company_Add', '添加经销商', 1),
  (66, 108, 'Company_ADD', '经销商编辑', 1),
  (67, 108, 'Company_Look', '经销商列表', 1),
  (68, 109, 'Admin_Add', '添加管理员', 1),
  (69, 109, 'User_Look', '管理员列表', 1),
  (70, 109, '系统角色管理', '系统角色管理', 1);

-- admin / admin (FormsAuthentication MD5 of "admin")
INSERT INTO DB_Adminlogin (AdminId, AdminUser, AdminPwd) VALUES (1, 'admin', '21232F297A57A5A743894A0E4A801FC3');

INSERT INTO tbUserRuleRef (AdminId, RuleId) SELECT 1, ruleID FROM tbRule WHERE level = 1;
