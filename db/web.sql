-- =====================================================================================================
-- db/web.sql: the Web shop's database schema (Web over BLL / DAL) for MariaDB 10.11.
--
-- Loaded by host/db.sh into the database `web` (utf8mb4, lower_case_table_names=1) with the mariadb
-- command-line client, so DELIMITER works. It stands in for the site's SQL Server database: every
-- table, view and stored procedure that the DAL's SQL names, plus the views that Web hands to
-- pro_GetPageList. The DAL keeps its T-SQL; the SqlHelper stand-in (stubs/Microsoft.ApplicationBlocks.Data)
-- rewrites it (top n, isnull, getdate(), [x], @@IDENTITY, convert ...) and binds a SqlParameter @x to
-- the routine parameter p_x; parameters a caller does not pass arrive as NULL.
--
-- Conventions: SQL Server int identity -> INT AUTO_INCREMENT PRIMARY KEY, bit -> TINYINT(1),
-- uniqueidentifier -> CHAR(36), money -> DECIMAL(18,2). Category and article-type trees are keyed by a
-- GUID string `id` (root = '00000000-0000-0000-0000-000000000000') and an int identity.
--
-- Layout: tables (alphabetical), views, stored procedures, seed rows (one administrator group, one
-- administrator `admin`/`admin`, the admin menu and the group's rights to it, the system article types).
-- =====================================================================================================

SET NAMES utf8mb4;

-- =====================================================================================================
-- Tables
-- =====================================================================================================

CREATE TABLE tb_admin (
  id INT AUTO_INCREMENT PRIMARY KEY,
  adminGroup INT,
  userName VARCHAR(50),
  userPwd VARCHAR(50),                       -- DataEncryption.MD5Encrypt: 32-char upper-case hex MD5
  email VARCHAR(100),
  `name` VARCHAR(50),
  depart VARCHAR(50),
  registerIP VARCHAR(50),
  registerTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  lastLoginTime DATETIME NULL,
  lastLoginIP VARCHAR(50),
  loginCount INT DEFAULT 0,
  state TINYINT(1) DEFAULT 1,                -- 1 = may log in
  modifyTime DATETIME NULL,
  UNIQUE KEY ux_admin_userName (userName)   -- login and admin.aspx take the name as the account
);

CREATE TABLE tb_adminGroup (
  id INT AUTO_INCREMENT PRIMARY KEY,
  groupName VARCHAR(50),
  isSupplier TINYINT(1) DEFAULT 0,           -- 1 = supplier: left.aspx shows two fixed entries, goods_list only own goods
  remark VARCHAR(500),
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL
);

CREATE TABLE tb_applyingforaJob (
  id INT AUTO_INCREMENT PRIMARY KEY,
  recruitment INT,                           -- tb_recruitment.id
  `name` VARCHAR(50),
  age INT,
  sex INT,                                   -- 1 = male
  account VARCHAR(100),
  degree VARCHAR(50),
  professiona VARCHAR(100),
  telphone VARCHAR(50),
  email VARCHAR(100),
  workExperience TEXT,
  remark TEXT,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_applyingforaJob_recruitment (recruitment)
);

CREATE TABLE tb_article (
  id INT AUTO_INCREMENT PRIMARY KEY,
  articleTilte VARCHAR(200),
  articleType INT,                           -- tb_articleType.typeIdentity
  articleContent MEDIUMTEXT,
  author VARCHAR(50),
  keywords VARCHAR(500),
  description VARCHAR(1000),
  clickCount INT DEFAULT 0,
  isShow TINYINT(1) DEFAULT 1,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL,
  KEY ix_article_articleType (articleType)
) AUTO_INCREMENT = 38;                       -- ids 1-15, 36, 37 are the system articles article_list offers no delete for

-- Tree of article types, kept by pro_articleType*: parentIdStr = the parent's parentIdStr + ',' + parentId
-- (so every path starts with the root GUID), depth 0 at the top, rootId = id of the top-level ancestor.
CREATE TABLE tb_articleType (
  typeIdentity INT AUTO_INCREMENT PRIMARY KEY,
  id CHAR(36) NOT NULL,
  parentId CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
  parentIdStr VARCHAR(2000) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
  rootId CHAR(36),
  depth INT NOT NULL DEFAULT 0,
  typeName VARCHAR(100),
  sortOrder INT DEFAULT 0,
  keywords VARCHAR(500),
  description VARCHAR(1000),
  isShow TINYINT(1) DEFAULT 1,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL,
  UNIQUE KEY ux_articleType_id (id),
  KEY ix_articleType_parentId (parentId)
);

CREATE TABLE tb_attributes (
  id INT AUTO_INCREMENT PRIMARY KEY,
  goodsType INT,                             -- tb_goodsType.id
  attributeName VARCHAR(100),
  attributeInputType INT,                    -- 1..6 (4 = checkbox)
  sortOrder INT DEFAULT 0,
  isRequired TINYINT(1) DEFAULT 0,
  state TINYINT(1) DEFAULT 1,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  KEY ix_attributes_goodsType (goodsType)
);

CREATE TABLE tb_attributeValue (
  id INT AUTO_INCREMENT PRIMARY KEY,
  attribute INT,                             -- tb_attributes.id
  `value` VARCHAR(200),
  KEY ix_attributeValue_attribute (attribute)
);

CREATE TABLE tb_brand (
  id INT AUTO_INCREMENT PRIMARY KEY,
  brandName VARCHAR(100),
  brandLogo VARCHAR(200),
  brandDescription TEXT,
  brandUrl VARCHAR(200),
  sortOrder INT DEFAULT 0,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL
);

-- Tree of goods categories, same shape as tb_articleType (kept by pro_category*).
CREATE TABLE tb_category (
  categoryIdentity INT AUTO_INCREMENT PRIMARY KEY,
  id CHAR(36) NOT NULL,
  parentId CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
  parentIdStr VARCHAR(2000) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
  rootId CHAR(36),
  depth INT NOT NULL DEFAULT 0,
  categoryName VARCHAR(100),
  sortOrder INT DEFAULT 0,
  keywords VARCHAR(500),
  description VARCHAR(1000),
  isShow TINYINT(1) DEFAULT 1,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL,
  UNIQUE KEY ux_category_id (id),
  KEY ix_category_parentId (parentId)
);

CREATE TABLE tb_categoryAd (
  id INT AUTO_INCREMENT PRIMARY KEY,
  category CHAR(36),                         -- tb_category.id (top-level categories only)
  slidesLeft VARCHAR(200), slidesLeftAlt VARCHAR(100), slidesLeftUrl VARCHAR(200),
  slidesOne VARCHAR(200), slidesOneAlt VARCHAR(100), slidesOneUrl VARCHAR(200),
  slidesTwo VARCHAR(200), slidesTwoAlt VARCHAR(100), slidesTwoUrl VARCHAR(200),
  categoryOne VARCHAR(200), categoryOneAlt VARCHAR(100), categoryOneUrl VARCHAR(200),
  categoryTwo VARCHAR(200), categoryTwoAlt VARCHAR(100), categoryTwoUrl VARCHAR(200),
  categoryThree VARCHAR(200), categoryThreeAlt VARCHAR(100), categoryThreeUrl VARCHAR(200),
  categoryFour VARCHAR(200), categoryFourAlt VARCHAR(100), categoryFourUrl VARCHAR(200),
  middle VARCHAR(200), middleAlt VARCHAR(100), middleUrl VARCHAR(200),
  KEY ix_categoryAd_category (category)
);

CREATE TABLE tb_categoryBrand (
  id INT AUTO_INCREMENT PRIMARY KEY,
  category INT,                              -- tb_category.categoryIdentity
  brand INT,                                 -- tb_brand.id
  KEY ix_categoryBrand_category (category)
);

CREATE TABLE tb_commentReply (
  id INT AUTO_INCREMENT PRIMARY KEY,
  goodsComments INT,                         -- tb_goodsComment.id
  replyUser VARCHAR(50),
  content TEXT,
  isShow TINYINT(1) DEFAULT 1,
  replyTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_commentReply_goodsComments (goodsComments)
);

CREATE TABLE tb_commodityScore (
  id INT AUTO_INCREMENT PRIMARY KEY,
  `user` INT,                                -- tb_user.id
  goods INT,                                 -- tb_goods.id
  scores INT,
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_commodityScore_goods (goods)
);

CREATE TABLE tb_customerService (
  id INT AUTO_INCREMENT PRIMARY KEY,
  customerServiceType INT,
  customerServiceNo VARCHAR(100),
  title VARCHAR(100),
  languageVersion VARCHAR(10) DEFAULT 'zh-CN'
);

CREATE TABLE tb_customNavigation (
  id INT AUTO_INCREMENT PRIMARY KEY,
  title VARCHAR(100),
  url VARCHAR(200),
  sortOrder INT DEFAULT 0,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL
);

CREATE TABLE tb_deliveryWay (
  id INT AUTO_INCREMENT PRIMARY KEY,
  deliveryWayName VARCHAR(100),
  defaultLogisticsCompany INT,               -- tb_logisticsCompany.id
  sortOrder INT DEFAULT 0,
  introduce TEXT,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tb_discount (
  id INT AUTO_INCREMENT PRIMARY KEY,
  capAmount DECIMAL(18,2),
  floorAmount DECIMAL(18,2),
  conditionsType INT,
  discountPercentage DECIMAL(18,2)
);

CREATE TABLE tb_draftBox (
  id INT AUTO_INCREMENT PRIMARY KEY,
  sender VARCHAR(50),
  addressee VARCHAR(500),
  title VARCHAR(200),
  content TEXT,
  saveTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  KEY ix_draftBox_sender (sender)
);

CREATE TABLE tb_exchangeGoods (
  id INT AUTO_INCREMENT PRIMARY KEY,
  goodsPromotion INT,                        -- tb_goodsPromotion.id
  goodsEntitys INT,                          -- tb_goodsEntitys.id
  KEY ix_exchangeGoods_goodsPromotion (goodsPromotion)
);

CREATE TABLE tb_expenseRecords (
  id INT AUTO_INCREMENT PRIMARY KEY,
  orderNo VARCHAR(50),
  expenseUser INT,                           -- tb_user.id
  expenseType INT DEFAULT 0,                 -- 0 = top-up (adds to tb_user.money), other = spending
  expenseMoney DECIMAL(18,2),
  expenseRemark VARCHAR(500),
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_expenseRecords_expenseUser (expenseUser)
);

CREATE TABLE tb_favorites (
  id INT AUTO_INCREMENT PRIMARY KEY,
  `user` INT,                                -- tb_user.id
  goods INT,                                 -- tb_goods.id
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_favorites_user (`user`)
);

CREATE TABLE tb_freightTemplate (
  id INT AUTO_INCREMENT PRIMARY KEY,
  freightTemplateName VARCHAR(100),
  freightThat TEXT,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tb_freightWay (
  id INT AUTO_INCREMENT PRIMARY KEY,
  freightTemplate INT,                       -- tb_freightTemplate.id
  deliveryWay INT,                           -- tb_deliveryWay.id
  region TEXT,                               -- comma-separated region names, '0' = the whole country
  defaultFreight DECIMAL(18,2) DEFAULT 0,
  increasedFreight DECIMAL(18,2) DEFAULT 0,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_freightWay_freightTemplate (freightTemplate)
);

CREATE TABLE tb_frendLink (
  id INT AUTO_INCREMENT PRIMARY KEY,
  linkName VARCHAR(100),
  linkUrl VARCHAR(200),
  linkLogo VARCHAR(200),
  sortOrder INT DEFAULT 0,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tb_goodGallery (
  id INT AUTO_INCREMENT PRIMARY KEY,
  goods INT,                                 -- tb_goods.id
  thumbImg VARCHAR(200),
  smallImg VARCHAR(200),
  bigImg VARCHAR(200),
  imgAlt VARCHAR(200),
  KEY ix_goodGallery_goods (goods)
);

CREATE TABLE tb_goods (
  id INT AUTO_INCREMENT PRIMARY KEY,
  category VARCHAR(1000),                    -- comma-separated tb_category.categoryIdentity values (also in tb_goodsCategory)
  brand INT,                                 -- tb_brand.id
  goodsType INT,                             -- tb_goodsType.id
  goodsName VARCHAR(200),
  goodsNo VARCHAR(50),
  origin VARCHAR(100),
  isBest TINYINT(1) DEFAULT 0,
  isNew TINYINT(1) DEFAULT 0,
  isTopSelling TINYINT(1) DEFAULT 0,
  isShelves TINYINT(1) DEFAULT 1,
  isPromote TINYINT(1) DEFAULT 0,
  isUserDiscount TINYINT(1) DEFAULT 0,
  isFromFreight TINYINT(1) DEFAULT 0,        -- 1 = free delivery, else freightTemplate applies
  freightTemplate INT,
  isOrderFromFreight TINYINT(1) DEFAULT 0,
  isDiscount TINYINT(1) DEFAULT 0,
  isTotalReduce TINYINT(1) DEFAULT 0,
  isGifts TINYINT(1) DEFAULT 0,
  isSendIntegral TINYINT(1) DEFAULT 0,
  keywords VARCHAR(500),
  description VARCHAR(1000),
  goodsRemark MEDIUMTEXT,
  creator INT,                               -- tb_admin.id
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL
);

CREATE TABLE tb_goodsAttribute (
  id INT AUTO_INCREMENT PRIMARY KEY,
  goods INT,                                 -- tb_goods.id
  attributes INT,                            -- tb_attributes.id
  attributeValue VARCHAR(500),               -- chosen tb_attributeValue id(s), '0' = typed value in inputValue
  inputValue TEXT,
  KEY ix_goodsAttribute_goods (goods)
);

CREATE TABLE tb_goodsCategory (
  id INT AUTO_INCREMENT PRIMARY KEY,
  goods INT,                                 -- tb_goods.id
  category INT,                              -- tb_category.categoryIdentity
  KEY ix_goodsCategory_goods (goods),
  KEY ix_goodsCategory_category (category)
);

CREATE TABLE tb_goodsComment (
  id INT AUTO_INCREMENT PRIMARY KEY,
  `user` INT,                                -- tb_user.id
  goods INT,                                 -- tb_goods.id
  contact VARCHAR(100),
  content TEXT,
  commentIP VARCHAR(50),
  commentTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_goodsComment_goods (goods)
);

-- One sellable variant (price, stock, barcode) of a goods.
CREATE TABLE tb_goodsEntitys (
  id INT AUTO_INCREMENT PRIMARY KEY,
  goods INT,                                 -- tb_goods.id
  barCode VARCHAR(100),
  goodsArtno VARCHAR(100),
  goodsWeight DECIMAL(18,2) DEFAULT 0,
  weightUnit VARCHAR(20),
  marketPrice DECIMAL(18,2) DEFAULT 0,
  salePrice DECIMAL(18,2) DEFAULT 0,
  costPrice DECIMAL(18,2) DEFAULT 0,
  integral INT DEFAULT 0,                    -- points price (> 0 = can be had for points)
  giveIntegral INT DEFAULT 0,
  inventory INT DEFAULT 0,
  KEY ix_goodsEntitys_goods (goods)
);

CREATE TABLE tb_goodsEntitysSpecifications (
  id INT AUTO_INCREMENT PRIMARY KEY,
  goodsEntitys INT,                          -- tb_goodsEntitys.id
  specifications INT,                        -- tb_specifications.id
  specificationsValue INT,                   -- tb_specificationsValue.id
  KEY ix_goodsEntitysSpecifications_goodsEntitys (goodsEntitys)
);

CREATE TABLE tb_goodsPromotion (
  id INT AUTO_INCREMENT PRIMARY KEY,
  promotionTitle VARCHAR(200),
  promotionType INT,                         -- 1..7
  limitAmount DECIMAL(18,2) NULL,
  floorAmount DECIMAL(18,2) NULL,
  discount DECIMAL(18,2) NULL,
  preferentialAmount DECIMAL(18,2) NULL,
  presentedIntegral INT NULL,
  isOverlap TINYINT(1) NULL,
  gift VARCHAR(200) NULL,
  dollarAmount DECIMAL(18,2) NULL,
  startTime DATETIME,
  endTime DATETIME,
  sortOrder INT DEFAULT 0,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL
);

CREATE TABLE tb_goodsType (
  id INT AUTO_INCREMENT PRIMARY KEY,
  typeName VARCHAR(100),
  languageVersion VARCHAR(10) DEFAULT 'zh-CN'
);

CREATE TABLE tb_groupBuy (
  id INT AUTO_INCREMENT PRIMARY KEY,
  groupBuyCategory INT,                      -- tb_groupBuyCategory.id
  groupBuyName VARCHAR(200),
  groupBuySummarized TEXT,
  costPrice DECIMAL(18,2) DEFAULT 0,
  originalPrice DECIMAL(18,2) DEFAULT 0,
  presentPrice DECIMAL(18,2) DEFAULT 0,
  inventory INT DEFAULT 0,
  groupBuyNumber INT DEFAULT 0,              -- buyers needed for the deal
  isShelves TINYINT(1) DEFAULT 1,
  pictures VARCHAR(1000),
  startTime DATETIME,
  endTime DATETIME,
  isFromFreight TINYINT(1) DEFAULT 0,
  freightTemplate INT,
  is7DayRefund TINYINT(1) DEFAULT 0,
  isExpiredRefund TINYINT(1) DEFAULT 0,
  remark TEXT,
  sortOrder INT DEFAULT 0,
  keywords VARCHAR(500),
  description VARCHAR(1000),
  creator INT,                               -- tb_admin.id
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL
);

CREATE TABLE tb_groupBuyCategory (
  id INT AUTO_INCREMENT PRIMARY KEY,
  categoryName VARCHAR(100),
  sortOrder INT DEFAULT 0,
  isShow TINYINT(1) DEFAULT 1,
  keywords VARCHAR(500),
  description VARCHAR(1000),
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL
);

CREATE TABLE tb_groupBuyOrder (
  id INT AUTO_INCREMENT PRIMARY KEY,
  orderNo VARCHAR(50),
  orderUser INT,                             -- tb_user.id
  orderStatus INT DEFAULT 0,
  deliveryStatus INT DEFAULT 0,
  payStatus INT DEFAULT 0,                   -- 1 = paid
  consignee VARCHAR(50),
  region VARCHAR(200),
  address VARCHAR(300),
  zipCode VARCHAR(20),
  telephone VARCHAR(50),
  mobile VARCHAR(50),
  postscript VARCHAR(1000),
  goodsTotal DECIMAL(18,2) DEFAULT 0,
  orderTotal DECIMAL(18,2) DEFAULT 0,
  deliveryWay VARCHAR(100),
  deliveryMoney DECIMAL(18,2) DEFAULT 0,
  payment VARCHAR(100),
  payBank VARCHAR(100),
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL,
  KEY ix_groupBuyOrder_orderNo (orderNo),
  KEY ix_groupBuyOrder_orderUser (orderUser)
);

CREATE TABLE tb_groupBuyOrderDetail (
  id INT AUTO_INCREMENT PRIMARY KEY,
  orderNo VARCHAR(50),
  groupBuy INT,                              -- tb_groupBuy.id
  price DECIMAL(18,2) DEFAULT 0,
  amount INT DEFAULT 0,
  KEY ix_groupBuyOrderDetail_orderNo (orderNo)
);

CREATE TABLE tb_groupBuyShoppingCart (
  id INT AUTO_INCREMENT PRIMARY KEY,
  `user` VARCHAR(100),                       -- member id, or the guest's cookie id while userType = 0
  userType INT DEFAULT 0,                    -- 0 = guest, 1 = member
  groupBuy INT,                              -- tb_groupBuy.id
  amount INT DEFAULT 1,
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_groupBuyShoppingCart_user (`user`)
);

CREATE TABLE tb_groupPower (
  id INT AUTO_INCREMENT PRIMARY KEY,
  adminGroup INT,                            -- tb_adminGroup.id
  menu INT,                                  -- tb_menu.id
  KEY ix_groupPower_adminGroup (adminGroup)
);

CREATE TABLE tb_inBox (
  id INT AUTO_INCREMENT PRIMARY KEY,
  sender VARCHAR(50),
  addressee VARCHAR(50),                     -- user name
  title VARCHAR(200),
  content TEXT,
  isRead TINYINT(1) DEFAULT 0,
  receiveTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  KEY ix_inBox_addressee (addressee)
);

CREATE TABLE tb_keyWords (
  id INT AUTO_INCREMENT PRIMARY KEY,
  keyWord VARCHAR(100),
  clickCount INT DEFAULT 0,
  isShow TINYINT(1) DEFAULT 1,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tb_languageVersion (
  id VARCHAR(10) PRIMARY KEY,                -- the language_version session value, e.g. zh-CN
  versionDescribe VARCHAR(50),
  versionLogo VARCHAR(200)
);

CREATE TABLE tb_logisticsCompany (
  id INT AUTO_INCREMENT PRIMARY KEY,
  logisticsCompanyName VARCHAR(100),
  logisticsCompanyUrl VARCHAR(200),
  sortOrder INT DEFAULT 0,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tb_mail (
  id INT AUTO_INCREMENT PRIMARY KEY,
  fromAddress VARCHAR(100),
  fromName VARCHAR(100),
  mailDomain VARCHAR(100),
  mailDomainPort VARCHAR(10),                -- the page stores the text box as typed
  mailServerUserName VARCHAR(100),
  mailServerPassWord VARCHAR(100),
  isEnabled TINYINT(1) DEFAULT 1,
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL
);

-- Admin menu read by backstage/left.aspx: parentMenu = 0 for the headings, else the heading's id.
CREATE TABLE tb_menu (
  id INT AUTO_INCREMENT PRIMARY KEY,
  menuName VARCHAR(50),
  menuUrl VARCHAR(200),
  parentMenu INT DEFAULT 0,
  KEY ix_menu_parentMenu (parentMenu)
);

CREATE TABLE tb_messageReply (
  id INT AUTO_INCREMENT PRIMARY KEY,
  onlineMessage INT,                         -- tb_onlineMessage.id
  replyTitle VARCHAR(200),
  replyContent TEXT,
  replyTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_messageReply_onlineMessage (onlineMessage)
);

CREATE TABLE tb_navigationCategory (
  id INT AUTO_INCREMENT PRIMARY KEY,
  category INT,                              -- tb_category.categoryIdentity
  navigationType INT,                        -- 0 menu, 1 news, 2 promotion, 3 module
  languageVersion VARCHAR(10) DEFAULT 'zh-CN'
);

CREATE TABLE tb_onlineMessage (
  id INT AUTO_INCREMENT PRIMARY KEY,
  messageUser VARCHAR(50),
  title VARCHAR(200),
  content TEXT,
  contact VARCHAR(100),
  messageTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  messageIP VARCHAR(50),
  isReply TINYINT(1) DEFAULT 0,
  isShow TINYINT(1) DEFAULT 0,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN'
);

CREATE TABLE tb_order (
  id INT AUTO_INCREMENT PRIMARY KEY,
  orderNo VARCHAR(50),
  orderUser INT,                             -- tb_user.id
  orderStatus INT DEFAULT 0,
  deliveryStatus INT DEFAULT 0,
  payStatus INT DEFAULT 0,                   -- 1 = paid
  consignee VARCHAR(50),
  region VARCHAR(200),
  address VARCHAR(300),
  zipCode VARCHAR(20),
  telephone VARCHAR(50),
  mobile VARCHAR(50),
  postscript VARCHAR(1000),
  orderRemark VARCHAR(1000),
  goodsTotal DECIMAL(18,2) DEFAULT 0,
  orderTotal DECIMAL(18,2) DEFAULT 0,
  deliveryWay VARCHAR(100),
  deliveryMoney DECIMAL(18,2) DEFAULT 0,
  payment VARCHAR(100),
  payBank VARCHAR(100),
  presentedIntegra INT DEFAULT 0,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL,
  KEY ix_order_orderNo (orderNo),
  KEY ix_order_orderUser (orderUser)
);

CREATE TABLE tb_orderGoodsEntitys (
  id INT AUTO_INCREMENT PRIMARY KEY,
  orderNo VARCHAR(50),
  goodsEntitys INT,                          -- tb_goodsEntitys.id
  price DECIMAL(18,2) DEFAULT 0,
  amount INT DEFAULT 0,
  KEY ix_orderGoodsEntitys_orderNo (orderNo)
);

CREATE TABLE tb_otherSettings (
  id INT AUTO_INCREMENT PRIMARY KEY,
  currencyName VARCHAR(50),
  monetaryLogo VARCHAR(50),
  currencySymbol VARCHAR(10),
  monetaryUnit VARCHAR(20),
  goodsPricePreciseDecimal INT,
  goodsPricePreciseWay INT,
  orderAmountPreciseDecimal INT,
  orderAmountPreciseWay INT,
  goodsInventoryAlarmNumber INT,
  modifyTime DATETIME NULL
);

CREATE TABLE tb_outBox (
  id INT AUTO_INCREMENT PRIMARY KEY,
  sender VARCHAR(50),
  addressee VARCHAR(50),
  title VARCHAR(200),
  content TEXT,
  sendTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  KEY ix_outBox_sender (sender)
);

CREATE TABLE tb_pointsFor (
  id INT AUTO_INCREMENT PRIMARY KEY,
  `name` VARCHAR(100),
  ifGift TINYINT(1) DEFAULT 0,
  `image` VARCHAR(200),
  exchangePoints INT DEFAULT 0,
  descript TEXT,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL
);

CREATE TABLE tb_pointsForOrder (
  id INT AUTO_INCREMENT PRIMARY KEY,
  orderNo VARCHAR(50),
  orderUser INT,                             -- tb_user.id
  orderStatus INT DEFAULT 0,
  deliveryStatus INT DEFAULT 0,
  payStatus INT DEFAULT 0,
  consignee VARCHAR(50),
  region VARCHAR(200),
  address VARCHAR(300),
  zipCode VARCHAR(20),
  telephone VARCHAR(50),
  mobile VARCHAR(50),
  postscript VARCHAR(1000),
  orderIntegral INT DEFAULT 0,
  goodsEntitys INT,                          -- tb_goodsEntitys.id
  amount INT DEFAULT 1,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  modifyTime DATETIME NULL,
  KEY ix_pointsForOrder_orderNo (orderNo)
);

CREATE TABLE tb_recruitment (
  id INT AUTO_INCREMENT PRIMARY KEY,
  jobTitle VARCHAR(100),
  workAddress VARCHAR(200),
  recruitmentCount INT DEFAULT 0,
  startDate DATETIME,
  endDate DATETIME,
  skill TEXT,
  isShow TINYINT(1) DEFAULT 1,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE tb_region (
  id INT AUTO_INCREMENT PRIMARY KEY,
  parentRegion INT DEFAULT 0,                -- 0 = province
  regionName VARCHAR(100),
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  KEY ix_region_parentRegion (parentRegion)
);

CREATE TABLE tb_shoppingCart (
  id INT AUTO_INCREMENT PRIMARY KEY,
  `user` VARCHAR(100),                       -- member id, or the guest's cookie id while userType = 0
  userType INT DEFAULT 0,                    -- 0 = guest, 1 = member
  goodsEntitys INT,                          -- tb_goodsEntitys.id
  amount INT DEFAULT 1,
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_shoppingCart_user (`user`)
);

CREATE TABLE tb_specifications (
  id INT AUTO_INCREMENT PRIMARY KEY,
  specificationsName VARCHAR(100),
  specificationsType INT DEFAULT 0,          -- text or image values
  showType INT DEFAULT 0,
  remark VARCHAR(500),
  languageVersion VARCHAR(10) DEFAULT 'zh-CN'
);

CREATE TABLE tb_specificationsValue (
  id INT AUTO_INCREMENT PRIMARY KEY,
  specifications INT,                        -- tb_specifications.id
  specificationsValueName VARCHAR(100),
  specificationsValueImage VARCHAR(200),
  KEY ix_specificationsValue_specifications (specifications)
);

-- Members. No createTime column on purpose: OrderService.GetExportOrderByTerm joins tb_order to tb_user
-- and names createTime (and the order columns) without a table prefix.
CREATE TABLE tb_user (
  id INT AUTO_INCREMENT PRIMARY KEY,
  userRank INT,                              -- tb_userRank.id
  userName VARCHAR(50),
  userPwd VARCHAR(50),                       -- MD5Encrypt, as tb_admin
  email VARCHAR(100),
  registerIP VARCHAR(50),
  registerTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  `money` DECIMAL(18,2) DEFAULT 0,
  payPoints INT DEFAULT 0,
  question VARCHAR(200),
  answer VARCHAR(200),
  nickName VARCHAR(50),
  sex INT,
  telephone VARCHAR(50),
  fax VARCHAR(50),
  mobile VARCHAR(50),
  address VARCHAR(300),
  qq VARCHAR(50),
  msn VARCHAR(100),
  wangwang VARCHAR(50),
  state TINYINT(1) DEFAULT 1,                -- 0 = locked (login.ashx answers 3)
  lastLoginTime DATETIME NULL,
  lastLoginIP VARCHAR(50),
  loginCount INT DEFAULT 0,
  modifyTime DATETIME NULL,
  languageVersion VARCHAR(10) DEFAULT 'zh-CN',
  UNIQUE KEY ux_user_userName (userName)    -- register.ashx/login.ashx take the name as the account (DetectionUser)
);

CREATE TABLE tb_userAddress (
  id INT AUTO_INCREMENT PRIMARY KEY,
  `user` INT,                                -- tb_user.id
  consignee VARCHAR(50),
  region VARCHAR(200),
  address VARCHAR(300),
  zipcode VARCHAR(20),
  telephone VARCHAR(50),
  mobile VARCHAR(50),
  isDefault TINYINT(1) DEFAULT 0,
  KEY ix_userAddress_user (`user`)
);

CREATE TABLE tb_userBrowse (
  id INT AUTO_INCREMENT PRIMARY KEY,
  `user` INT,                                -- tb_user.id
  goods INT,                                 -- tb_goods.id
  createTime DATETIME DEFAULT CURRENT_TIMESTAMP,
  KEY ix_userBrowse_goods (goods)
);

CREATE TABLE tb_userRank (
  id INT AUTO_INCREMENT PRIMARY KEY,
  rankName VARCHAR(50),
  points INT DEFAULT 0,
  discount DECIMAL(18,2) DEFAULT 0,
  isDefault TINYINT(1) DEFAULT 0,            -- the rank a new member gets (register.ashx)
  languageVersion VARCHAR(10) DEFAULT 'zh-CN'
);

-- =====================================================================================================
-- Views
-- =====================================================================================================

-- Articles with their type (admin article_list, storefront news_list). atId/parentIdStr drive the
-- "this type and everything under it" filter; an article whose type is gone counts as under the root.
CREATE VIEW view_article AS
SELECT a.id, a.articleTilte, a.articleType, a.articleType AS typeIdentity,
       IFNULL(t.id, '00000000-0000-0000-0000-000000000000') AS atId,
       t.typeName, t.parentId, IFNULL(t.parentIdStr, '') AS parentIdStr, t.rootId, t.depth,
       a.articleContent, a.author, a.keywords, a.description, a.clickCount, a.isShow,
       a.languageVersion, a.createTime, a.modifyTime
FROM tb_article a
LEFT JOIN tb_articleType t ON t.typeIdentity = a.articleType;

-- Brands attached to a category (BrandService: by categoryId GUID or by categoryIdentity).
CREATE VIEW view_categoryBrand AS
SELECT b.id, b.brandName, b.brandLogo, b.brandUrl, b.brandDescription, b.sortOrder, b.languageVersion,
       cb.id AS categoryBrandId, cb.category AS categoryIdentity, c.id AS categoryId
FROM tb_categoryBrand cb
JOIN tb_brand b ON b.id = cb.brand
LEFT JOIN tb_category c ON c.categoryIdentity = cb.category;

-- Delivery ways with the name of their default logistics company (admin delivery_way_list).
CREATE VIEW view_deliveryWay AS
SELECT d.id, d.deliveryWayName, d.defaultLogisticsCompany, l.logisticsCompanyName, l.logisticsCompanyUrl,
       d.sortOrder, d.introduce, d.languageVersion, d.createTime
FROM tb_deliveryWay d
LEFT JOIN tb_logisticsCompany l ON l.id = d.defaultLogisticsCompany;

-- Freight rules with template and delivery-way names (freightTemplate / deliveryWay are the names here).
CREATE VIEW view_freightWay AS
SELECT f.id, f.freightTemplate AS freightTemplateId, t.freightTemplateName AS freightTemplate,
       f.deliveryWay AS deliveryWayId, d.deliveryWayName AS deliveryWay, f.region,
       f.defaultFreight, f.increasedFreight, f.languageVersion, f.createTime
FROM tb_freightWay f
LEFT JOIN tb_freightTemplate t ON t.id = f.freightTemplate
LEFT JOIN tb_deliveryWay d ON d.id = f.deliveryWay;

-- One row per goods for the admin goods_list: lowest prices, total stock, the variants' codes.
CREATE VIEW view_goods AS
SELECT g.id, g.category, g.brand, g.goodsType, g.goodsName, g.goodsNo, g.origin,
       g.isBest, g.isNew, g.isTopSelling, g.isShelves, g.isPromote, g.isUserDiscount, g.isFromFreight,
       g.freightTemplate, g.isOrderFromFreight, g.isDiscount, g.isTotalReduce, g.isGifts, g.isSendIntegral,
       g.keywords, g.description, g.creator, g.languageVersion, g.createTime, g.modifyTime,
       e.salePrice, e.marketPrice, e.costPrice, IFNULL(e.inventory, 0) AS inventory, e.barCode, e.goodsArtno
FROM tb_goods g
LEFT JOIN (SELECT goods, MIN(salePrice) AS salePrice, MIN(marketPrice) AS marketPrice, MIN(costPrice) AS costPrice,
                  SUM(inventory) AS inventory, GROUP_CONCAT(barCode) AS barCode, GROUP_CONCAT(goodsArtno) AS goodsArtno
           FROM tb_goodsEntitys GROUP BY goods) e ON e.goods = g.id;

-- Storefront goods (the name is the code's spelling): one row per goods with a variant, carried by its
-- first variant (geid), first gallery image and rating (scores is NULL until someone rates it).
-- No `goods` or `user` column: FavoritesService joins it and names those without a prefix.
CREATE VIEW view_googsEntitys AS
SELECT g.id, e.id AS geid, g.category, g.brand, g.goodsType, g.goodsName, g.goodsNo, g.origin,
       g.isBest, g.isNew, g.isTopSelling, g.isShelves, g.isPromote, g.isUserDiscount, g.isFromFreight,
       g.freightTemplate, g.isOrderFromFreight, g.isDiscount, g.isTotalReduce, g.isGifts, g.isSendIntegral,
       g.keywords, g.description, g.creator, g.languageVersion, g.createTime,
       e.barCode, e.goodsArtno, e.goodsWeight, e.weightUnit, e.marketPrice, e.salePrice, e.costPrice,
       e.integral, e.giveIntegral, e.inventory,
       CASE WHEN e.integral > 0 THEN 1 ELSE 0 END AS isIntegral,
       (SELECT gg.thumbImg FROM tb_goodGallery gg WHERE gg.goods = g.id ORDER BY gg.id LIMIT 1) AS thumbImg,
       (SELECT gg.smallImg FROM tb_goodGallery gg WHERE gg.goods = g.id ORDER BY gg.id LIMIT 1) AS smallImg,
       (SELECT gg.imgAlt FROM tb_goodGallery gg WHERE gg.goods = g.id ORDER BY gg.id LIMIT 1) AS imgAlt,
       (SELECT COUNT(*) FROM tb_commodityScore s WHERE s.goods = g.id) AS scoreNumber,
       (SELECT CAST(AVG(s.scores) AS DECIMAL(10,1)) FROM tb_commodityScore s WHERE s.goods = g.id) AS scores
FROM tb_goods g
JOIN (SELECT goods, MIN(id) AS geid FROM tb_goodsEntitys GROUP BY goods) f ON f.goods = g.id
JOIN tb_goodsEntitys e ON e.id = f.geid;

-- Group buys with how many units paid orders have bought.
CREATE VIEW view_groupBuy AS
SELECT g.id, g.groupBuyCategory, g.groupBuyName, g.groupBuySummarized, g.costPrice, g.originalPrice,
       g.presentPrice, g.inventory, g.groupBuyNumber, g.isShelves, g.pictures, g.startTime, g.endTime,
       g.isFromFreight, g.freightTemplate, g.is7DayRefund, g.isExpiredRefund, g.remark, g.sortOrder,
       g.keywords, g.description, g.creator, g.languageVersion, g.createTime, g.modifyTime,
       IFNULL(b.buyCount, 0) AS buyCount
FROM tb_groupBuy g
LEFT JOIN (SELECT d.groupBuy, SUM(d.amount) AS buyCount
           FROM tb_groupBuyOrderDetail d JOIN tb_groupBuyOrder o ON o.orderNo = d.orderNo
           WHERE o.payStatus = 1 GROUP BY d.groupBuy) b ON b.groupBuy = g.id;

-- Group-buy orders with the deal they are for (end time, buyers needed, bought so far).
CREATE VIEW view_groupBuyOrder AS
SELECT o.id, o.orderNo, o.orderUser, o.orderStatus, o.deliveryStatus, o.payStatus, o.consignee, o.region,
       o.address, o.zipCode, o.telephone, o.mobile, o.postscript, o.goodsTotal, o.orderTotal, o.deliveryWay,
       o.deliveryMoney, o.payment, o.payBank, o.languageVersion, o.createTime, o.modifyTime,
       d.groupBuy, g.groupBuyName, g.endTime, g.groupBuyNumber, IFNULL(g.buyCount, 0) AS buyCount
FROM tb_groupBuyOrder o
LEFT JOIN tb_groupBuyOrderDetail d ON d.orderNo = o.orderNo
LEFT JOIN view_groupBuy g ON g.id = d.groupBuy;

-- Orders with the member's name (order reports filter on it).
CREATE VIEW view_order AS
SELECT o.id, o.orderNo, o.orderUser, u.userName, u.email AS userEmail, o.orderStatus, o.deliveryStatus,
       o.payStatus, o.consignee, o.region, o.address, o.zipCode, o.telephone, o.mobile, o.postscript,
       o.orderRemark, o.goodsTotal, o.orderTotal, o.deliveryWay, o.deliveryMoney, o.payment, o.payBank,
       o.presentedIntegra, o.languageVersion, o.createTime, o.modifyTime
FROM tb_order o
LEFT JOIN tb_user u ON u.id = o.orderUser;

-- Specification values with their specification's name and type.
CREATE VIEW view_specificationsValue AS
SELECT v.id, v.specifications, s.specificationsName, s.specificationsType, s.showType,
       v.specificationsValueName, v.specificationsValueImage
FROM tb_specificationsValue v
LEFT JOIN tb_specifications s ON s.id = v.specifications;

-- Members with their rank's name (admin user_list).
CREATE VIEW view_user AS
SELECT u.id, u.userRank, r.rankName, u.userName, u.email, u.registerTime, u.registerIP, u.`money`,
       u.payPoints, u.nickName, u.sex, u.telephone, u.mobile, u.address, u.state, u.lastLoginTime,
       u.lastLoginIP, u.loginCount, u.languageVersion
FROM tb_user u
LEFT JOIN tb_userRank r ON r.id = u.userRank;

-- =====================================================================================================
-- Stored procedures
-- Every parameter is named p_ + the caller's SqlParameter name. Callers test ExecuteNonQuery(...) > 0:
-- MariaDB reports for a CALL the sum of the rows its statements affect, so the data change comes last
-- (only an OUT assignment may follow it) and lookups use SET v = (SELECT ...), which counts no rows
-- (SELECT ... INTO would count one). A call that changes nothing reports 0.
-- =====================================================================================================

DELIMITER $$

-- Paging (PageListService.GetPageList). doCount <> 0: one row, column Total. Otherwise page pageIndex
-- (1-based) of pageSize rows of strGetFields from tblName, ordered by fldName, descending when
-- orderType = 1 (ties broken by id when the table has one). strWhere may be NULL/empty.
CREATE PROCEDURE pro_GetPageList(
  IN p_tblName VARCHAR(255), IN p_strGetFields TEXT, IN p_fldName VARCHAR(255), IN p_pageSize INT,
  IN p_pageIndex INT, IN p_doCount INT, IN p_orderType INT, IN p_strWhere TEXT)
BEGIN
  DECLARE v_where TEXT DEFAULT '';
  DECLARE v_fields TEXT;
  DECLARE v_order TEXT DEFAULT '';
  DECLARE v_dir VARCHAR(5);
  DECLARE v_size INT;
  DECLARE v_index INT;
  SET v_where = TRIM(IFNULL(p_strWhere, ''));
  IF LOWER(LEFT(v_where, 4)) = 'and ' THEN SET v_where = TRIM(SUBSTRING(v_where, 5)); END IF;
  IF v_where <> '' THEN SET v_where = CONCAT(' WHERE ', v_where); END IF;
  IF IFNULL(p_doCount, 0) <> 0 THEN
    SET @pro_GetPageList_sql = CONCAT('SELECT COUNT(*) AS Total FROM ', p_tblName, v_where);
  ELSE
    SET v_fields = IFNULL(NULLIF(TRIM(p_strGetFields), ''), '*');
    SET v_size = IF(IFNULL(p_pageSize, 0) < 1, 20, p_pageSize);
    SET v_index = IF(IFNULL(p_pageIndex, 0) < 1, 1, p_pageIndex);
    SET v_dir = IF(IFNULL(p_orderType, 0) = 1, ' DESC', ' ASC');
    IF TRIM(IFNULL(p_fldName, '')) <> '' THEN
      SET v_order = CONCAT(' ORDER BY ', p_fldName, v_dir);
      IF LOWER(TRIM(p_fldName)) NOT IN ('id', '`id`')
         AND (SELECT COUNT(*) FROM information_schema.columns
              WHERE table_schema = DATABASE() AND table_name = LOWER(TRIM(p_tblName)) AND column_name = 'id') > 0 THEN
        SET v_order = CONCAT(v_order, ', id', v_dir);
      END IF;
    END IF;
    SET @pro_GetPageList_sql = CONCAT('SELECT ', v_fields, ' FROM ', p_tblName, v_where, v_order,
                                      ' LIMIT ', (v_index - 1) * v_size, ', ', v_size);
  END IF;
  PREPARE pro_GetPageList_stmt FROM @pro_GetPageList_sql;
  EXECUTE pro_GetPageList_stmt;
  DEALLOCATE PREPARE pro_GetPageList_stmt;
END$$

-- Cart line (ShoppingCartService.AddShoppingCart). Adds amount of a goods entity to the cart of `user`
-- (a member id, or a guest's cookie id with userType 0), merging with an existing line.
-- p_result: 1 = new line, 2 = amount added to the existing line, -1 = not enough stock (nothing written),
-- 0 = no such goods entity or its goods is off the shelf (nothing written).
CREATE PROCEDURE pro_addShoppingCart(
  IN p_user VARCHAR(100), IN p_userType INT, IN p_goodsEntitys INT, IN p_amount INT, OUT p_result INT)
BEGIN
  DECLARE v_amount INT DEFAULT GREATEST(IFNULL(p_amount, 1), 1);
  DECLARE v_inventory INT;
  DECLARE v_lineId INT;
  DECLARE v_inCart INT;
  SET v_inventory = (SELECT e.inventory FROM tb_goodsEntitys e JOIN tb_goods g ON g.id = e.goods
                     WHERE e.id = p_goodsEntitys AND g.isShelves = 1);
  SET v_lineId = (SELECT id FROM tb_shoppingCart WHERE `user` = p_user AND goodsEntitys = p_goodsEntitys
                  ORDER BY id LIMIT 1);
  SET v_inCart = IFNULL((SELECT amount FROM tb_shoppingCart WHERE id = v_lineId), 0);
  IF v_inventory IS NULL THEN
    SET p_result = 0;
  ELSEIF v_inCart + v_amount > v_inventory THEN
    SET p_result = -1;
  ELSEIF v_lineId IS NULL THEN
    SET p_result = 1;
    INSERT INTO tb_shoppingCart(`user`, userType, goodsEntitys, amount)
    VALUES (p_user, IFNULL(p_userType, 0), p_goodsEntitys, v_amount);
  ELSE
    SET p_result = 2;
    UPDATE tb_shoppingCart SET amount = amount + v_amount WHERE id = v_lineId;
  END IF;
END$$

-- Cart amount (ShoppingCartService.ModifyShoppingCartAmount): set line id to amount.
-- p_result: 1 = changed, -1 = not enough stock (unchanged), 0 = no such line or amount < 1.
CREATE PROCEDURE pro_modifyShoppingCart(IN p_id INT, IN p_amount INT, OUT p_result INT)
BEGIN
  DECLARE v_inventory INT;
  SET v_inventory = (SELECT e.inventory FROM tb_shoppingCart c JOIN tb_goodsEntitys e ON e.id = c.goodsEntitys
                     WHERE c.id = p_id);
  IF v_inventory IS NULL OR IFNULL(p_amount, 0) < 1 THEN
    SET p_result = 0;
  ELSEIF p_amount > v_inventory THEN
    SET p_result = -1;
  ELSE
    SET p_result = 1;
    UPDATE tb_shoppingCart SET amount = p_amount WHERE id = p_id;
  END IF;
END$$

-- Group-buy cart line (GroupBuyShoppingCartService.AddGroupBuyShoppingCart); codes as pro_addShoppingCart,
-- 0 also when the deal is off the shelf, not started or over.
CREATE PROCEDURE pro_addGroupBuyShoppingCart(
  IN p_user VARCHAR(100), IN p_userType INT, IN p_groupBuy INT, IN p_amount INT, OUT p_result INT)
BEGIN
  DECLARE v_amount INT DEFAULT GREATEST(IFNULL(p_amount, 1), 1);
  DECLARE v_inventory INT;
  DECLARE v_lineId INT;
  DECLARE v_inCart INT;
  SET v_inventory = (SELECT inventory FROM tb_groupBuy
                     WHERE id = p_groupBuy AND isShelves = 1
                       AND (startTime IS NULL OR startTime <= NOW()) AND (endTime IS NULL OR endTime > NOW()));
  SET v_lineId = (SELECT id FROM tb_groupBuyShoppingCart WHERE `user` = p_user AND groupBuy = p_groupBuy
                  ORDER BY id LIMIT 1);
  SET v_inCart = IFNULL((SELECT amount FROM tb_groupBuyShoppingCart WHERE id = v_lineId), 0);
  IF v_inventory IS NULL THEN
    SET p_result = 0;
  ELSEIF v_inCart + v_amount > v_inventory THEN
    SET p_result = -1;
  ELSEIF v_lineId IS NULL THEN
    SET p_result = 1;
    INSERT INTO tb_groupBuyShoppingCart(`user`, userType, groupBuy, amount)
    VALUES (p_user, IFNULL(p_userType, 0), p_groupBuy, v_amount);
  ELSE
    SET p_result = 2;
    UPDATE tb_groupBuyShoppingCart SET amount = amount + v_amount WHERE id = v_lineId;
  END IF;
END$$

-- Group-buy cart amount (GroupBuyShoppingCartService.ModifyGroupBuyShoppingCartAmount); codes as pro_modifyShoppingCart.
CREATE PROCEDURE pro_modifyGroupBuyShoppingCart(IN p_id INT, IN p_amount INT, OUT p_result INT)
BEGIN
  DECLARE v_inventory INT;
  SET v_inventory = (SELECT g.inventory FROM tb_groupBuyShoppingCart c JOIN tb_groupBuy g ON g.id = c.groupBuy
                     WHERE c.id = p_id);
  IF v_inventory IS NULL OR IFNULL(p_amount, 0) < 1 THEN
    SET p_result = 0;
  ELSEIF p_amount > v_inventory THEN
    SET p_result = -1;
  ELSE
    SET p_result = 1;
    UPDATE tb_groupBuyShoppingCart SET amount = p_amount WHERE id = p_id;
  END IF;
END$$

-- New goods (GoodsService.AddGoods): returns its id in p_id. The pages add tb_goodsCategory, variants,
-- gallery and attributes themselves afterwards.
CREATE PROCEDURE pro_goodsAdd(
  IN p_category VARCHAR(1000), IN p_brand INT, IN p_goodsType INT, IN p_goodsName VARCHAR(200),
  IN p_goodsNo VARCHAR(50), IN p_isBest INT, IN p_origin VARCHAR(100), IN p_isNew INT, IN p_isTopSelling INT,
  IN p_isShelves INT, IN p_isPromote INT, IN p_isUserDiscount INT, IN p_isFromFreight INT,
  IN p_freightTemplate INT, IN p_isOrderFromFreight INT, IN p_isDiscount INT, IN p_isTotalReduce INT,
  IN p_isGifts INT, IN p_isSendIntegral INT, IN p_keywords VARCHAR(500), IN p_description VARCHAR(1000),
  IN p_goodsRemark MEDIUMTEXT, IN p_creator INT, IN p_languageVersion VARCHAR(10), OUT p_id INT)
BEGIN
  INSERT INTO tb_goods(category, brand, goodsType, goodsName, goodsNo, isBest, origin, isNew, isTopSelling,
                       isShelves, isPromote, isUserDiscount, isFromFreight, freightTemplate, isOrderFromFreight,
                       isDiscount, isTotalReduce, isGifts, isSendIntegral, keywords, description, goodsRemark,
                       creator, languageVersion)
  VALUES (p_category, p_brand, p_goodsType, p_goodsName, p_goodsNo, IFNULL(p_isBest, 0), p_origin,
          IFNULL(p_isNew, 0), IFNULL(p_isTopSelling, 0), IFNULL(p_isShelves, 1), IFNULL(p_isPromote, 0),
          IFNULL(p_isUserDiscount, 0), IFNULL(p_isFromFreight, 0), p_freightTemplate,
          IFNULL(p_isOrderFromFreight, 0), IFNULL(p_isDiscount, 0), IFNULL(p_isTotalReduce, 0),
          IFNULL(p_isGifts, 0), IFNULL(p_isSendIntegral, 0), p_keywords, p_description, p_goodsRemark,
          p_creator, IFNULL(p_languageVersion, 'zh-CN'));
  SET p_id = LAST_INSERT_ID();
END$$

-- Edit goods (GoodsService.ModifyGoods).
CREATE PROCEDURE pro_goodsModify(
  IN p_category VARCHAR(1000), IN p_brand INT, IN p_goodsType INT, IN p_goodsName VARCHAR(200),
  IN p_goodsNo VARCHAR(50), IN p_isBest INT, IN p_origin VARCHAR(100), IN p_isNew INT, IN p_isTopSelling INT,
  IN p_isShelves INT, IN p_isPromote INT, IN p_isUserDiscount INT, IN p_isFromFreight INT,
  IN p_freightTemplate INT, IN p_isOrderFromFreight INT, IN p_isDiscount INT, IN p_isTotalReduce INT,
  IN p_isGifts INT, IN p_isSendIntegral INT, IN p_keywords VARCHAR(500), IN p_description VARCHAR(1000),
  IN p_goodsRemark MEDIUMTEXT, IN p_id INT)
BEGIN
  UPDATE tb_goods
  SET category = p_category, brand = p_brand, goodsType = p_goodsType, goodsName = p_goodsName,
      goodsNo = p_goodsNo, isBest = IFNULL(p_isBest, 0), origin = p_origin, isNew = IFNULL(p_isNew, 0),
      isTopSelling = IFNULL(p_isTopSelling, 0), isShelves = IFNULL(p_isShelves, 0),
      isPromote = IFNULL(p_isPromote, 0), isUserDiscount = IFNULL(p_isUserDiscount, 0),
      isFromFreight = IFNULL(p_isFromFreight, 0), freightTemplate = p_freightTemplate,
      isOrderFromFreight = IFNULL(p_isOrderFromFreight, 0), isDiscount = IFNULL(p_isDiscount, 0),
      isTotalReduce = IFNULL(p_isTotalReduce, 0), isGifts = IFNULL(p_isGifts, 0),
      isSendIntegral = IFNULL(p_isSendIntegral, 0), keywords = p_keywords, description = p_description,
      goodsRemark = p_goodsRemark, modifyTime = NOW()
  WHERE id = p_id;
END$$

-- New category (CategoryService.AddCategory, backstage/category.aspx): id is the caller's new GUID,
-- parentId the parent's GUID or the root GUID. Sets parentIdStr/depth/rootId; returns categoryIdentity.
-- Nothing is written (p_categoryIdentity = 0) when the parent does not exist.
CREATE PROCEDURE pro_categoryAdd(
  IN p_id CHAR(36), IN p_parentId CHAR(36), IN p_categoryName VARCHAR(100), IN p_sortOrder INT,
  IN p_keywords VARCHAR(500), IN p_description VARCHAR(1000), IN p_isShow INT, IN p_languageVersion VARCHAR(10),
  OUT p_categoryIdentity INT)
BEGIN
  DECLARE v_root CHAR(36) DEFAULT '00000000-0000-0000-0000-000000000000';
  DECLARE v_id CHAR(36) DEFAULT IFNULL(NULLIF(TRIM(p_id), ''), UUID());
  DECLARE v_parent CHAR(36) DEFAULT IFNULL(NULLIF(TRIM(p_parentId), ''), '00000000-0000-0000-0000-000000000000');
  DECLARE v_parentIdStr VARCHAR(2000);
  DECLARE v_depth INT;
  DECLARE v_rootId CHAR(36);
  SET p_categoryIdentity = 0;
  IF v_parent = v_root THEN
    SET v_parentIdStr = v_root, v_depth = 0, v_rootId = v_id;
  ELSE
    SET v_parentIdStr = (SELECT CONCAT(parentIdStr, ',', id) FROM tb_category WHERE id = v_parent);
    SET v_depth = (SELECT depth + 1 FROM tb_category WHERE id = v_parent);
    SET v_rootId = (SELECT IFNULL(rootId, id) FROM tb_category WHERE id = v_parent);
  END IF;
  IF v_parentIdStr IS NOT NULL THEN
    INSERT INTO tb_category(id, parentId, parentIdStr, rootId, depth, categoryName, sortOrder, keywords,
                            description, isShow, languageVersion)
    VALUES (v_id, v_parent, v_parentIdStr, v_rootId, v_depth, p_categoryName, IFNULL(p_sortOrder, 0),
            p_keywords, p_description, IFNULL(p_isShow, 1), IFNULL(p_languageVersion, 'zh-CN'));
    SET p_categoryIdentity = LAST_INSERT_ID();
  END IF;
END$$

-- Edit category (CategoryService.ModifyCategory). A new parentId moves the category with its subtree
-- (parentIdStr/depth/rootId follow); a move under itself or its own subtree is refused (0 rows).
CREATE PROCEDURE pro_categoryModify(
  IN p_id CHAR(36), IN p_parentId CHAR(36), IN p_categoryName VARCHAR(100), IN p_sortOrder INT,
  IN p_keywords VARCHAR(500), IN p_description VARCHAR(1000), IN p_isShow INT)
BEGIN
  DECLARE v_root CHAR(36) DEFAULT '00000000-0000-0000-0000-000000000000';
  DECLARE v_oldParent CHAR(36);
  DECLARE v_newParent CHAR(36);
  DECLARE v_oldStr VARCHAR(2000);
  DECLARE v_newStr VARCHAR(2000);
  DECLARE v_oldDepth INT;
  DECLARE v_newDepth INT;
  DECLARE v_newRoot CHAR(36);
  DECLARE v_ok INT DEFAULT 1;
  SET v_oldParent = (SELECT parentId FROM tb_category WHERE id = p_id);
  SET v_newParent = IFNULL(NULLIF(TRIM(p_parentId), ''), v_oldParent);
  IF v_oldParent IS NOT NULL AND v_newParent <> v_oldParent THEN
    SET v_oldStr = (SELECT parentIdStr FROM tb_category WHERE id = p_id);
    SET v_oldDepth = (SELECT depth FROM tb_category WHERE id = p_id);
    IF v_newParent = v_root THEN
      SET v_newStr = v_root, v_newDepth = 0, v_newRoot = p_id;
    ELSE
      SET v_newStr = (SELECT CONCAT(parentIdStr, ',', id) FROM tb_category
                      WHERE id = v_newParent AND id <> p_id AND parentIdStr NOT LIKE CONCAT('%', p_id, '%'));
      SET v_newDepth = (SELECT depth + 1 FROM tb_category WHERE id = v_newParent);
      SET v_newRoot = (SELECT IFNULL(rootId, id) FROM tb_category WHERE id = v_newParent);
    END IF;
    IF v_newStr IS NULL THEN
      SET v_ok = 0;
    ELSE
      UPDATE tb_category
      SET parentIdStr = CONCAT(v_newStr, SUBSTRING(parentIdStr, CHAR_LENGTH(v_oldStr) + 1)),
          depth = depth - v_oldDepth + v_newDepth, rootId = v_newRoot
      WHERE parentIdStr LIKE CONCAT('%', p_id, '%');
      UPDATE tb_category SET parentId = v_newParent, parentIdStr = v_newStr, depth = v_newDepth, rootId = v_newRoot
      WHERE id = p_id;
    END IF;
  END IF;
  IF v_ok = 1 THEN
    UPDATE tb_category
    SET categoryName = p_categoryName, sortOrder = IFNULL(p_sortOrder, 0), keywords = p_keywords,
        description = p_description, isShow = IFNULL(p_isShow, 1), modifyTime = NOW()
    WHERE id = p_id;
  END IF;
END$$

-- Delete category (CategoryService.DeleteCategory; the list page only offers leaves): the category, any
-- subtree, and the rows that point at them (brands, ads, navigation picks, goods links).
CREATE PROCEDURE pro_categoryDelete(IN p_id CHAR(36))
BEGIN
  IF (SELECT COUNT(*) FROM tb_category WHERE id = p_id) > 0 THEN
    DELETE FROM tb_categoryBrand WHERE category IN
      (SELECT categoryIdentity FROM tb_category WHERE id = p_id OR parentIdStr LIKE CONCAT('%', p_id, '%'));
    DELETE FROM tb_navigationCategory WHERE category IN
      (SELECT categoryIdentity FROM tb_category WHERE id = p_id OR parentIdStr LIKE CONCAT('%', p_id, '%'));
    DELETE FROM tb_goodsCategory WHERE category IN
      (SELECT categoryIdentity FROM tb_category WHERE id = p_id OR parentIdStr LIKE CONCAT('%', p_id, '%'));
    DELETE FROM tb_categoryAd WHERE category IN
      (SELECT id FROM tb_category WHERE id = p_id OR parentIdStr LIKE CONCAT('%', p_id, '%'));
    DELETE FROM tb_category WHERE id = p_id OR parentIdStr LIKE CONCAT('%', p_id, '%');
  END IF;
END$$

-- New article (ArticleService.AddArticle, backstage/article.aspx); articleType = the type's typeIdentity.
CREATE PROCEDURE pro_articleAdd(
  IN p_articleTilte VARCHAR(200), IN p_articleType INT, IN p_articleContent MEDIUMTEXT, IN p_author VARCHAR(50),
  IN p_keywords VARCHAR(500), IN p_description VARCHAR(1000), IN p_isShow INT, IN p_languageVersion VARCHAR(10))
BEGIN
  INSERT INTO tb_article(articleTilte, articleType, articleContent, author, keywords, description, isShow,
                         languageVersion)
  VALUES (p_articleTilte, IFNULL(p_articleType, 0), p_articleContent, p_author, p_keywords, p_description,
          IFNULL(p_isShow, 1), IFNULL(p_languageVersion, 'zh-CN'));
END$$

-- Edit article (ArticleService.ModifyArticle).
CREATE PROCEDURE pro_articleModify(
  IN p_id INT, IN p_articleTilte VARCHAR(200), IN p_articleType INT, IN p_articleContent MEDIUMTEXT,
  IN p_author VARCHAR(50), IN p_keywords VARCHAR(500), IN p_description VARCHAR(1000), IN p_isShow INT)
BEGIN
  UPDATE tb_article
  SET articleTilte = p_articleTilte, articleType = IFNULL(p_articleType, 0), articleContent = p_articleContent,
      author = p_author, keywords = p_keywords, description = p_description, isShow = IFNULL(p_isShow, 1),
      modifyTime = NOW()
  WHERE id = p_id;
END$$

-- New article type (ArticleTypeService.AddArticleType): as pro_categoryAdd; a missing id gets a new GUID.
CREATE PROCEDURE pro_articleTypeAdd(
  IN p_id CHAR(36), IN p_parentId CHAR(36), IN p_typeName VARCHAR(100), IN p_sortOrder INT,
  IN p_keywords VARCHAR(500), IN p_description VARCHAR(1000), IN p_isShow INT, IN p_languageVersion VARCHAR(10))
BEGIN
  DECLARE v_root CHAR(36) DEFAULT '00000000-0000-0000-0000-000000000000';
  DECLARE v_id CHAR(36) DEFAULT IFNULL(NULLIF(TRIM(p_id), ''), UUID());
  DECLARE v_parent CHAR(36) DEFAULT IFNULL(NULLIF(TRIM(p_parentId), ''), '00000000-0000-0000-0000-000000000000');
  DECLARE v_parentIdStr VARCHAR(2000);
  DECLARE v_depth INT;
  DECLARE v_rootId CHAR(36);
  IF v_parent = v_root THEN
    SET v_parentIdStr = v_root, v_depth = 0, v_rootId = v_id;
  ELSE
    SET v_parentIdStr = (SELECT CONCAT(parentIdStr, ',', id) FROM tb_articleType WHERE id = v_parent);
    SET v_depth = (SELECT depth + 1 FROM tb_articleType WHERE id = v_parent);
    SET v_rootId = (SELECT IFNULL(rootId, id) FROM tb_articleType WHERE id = v_parent);
  END IF;
  IF v_parentIdStr IS NOT NULL THEN
    INSERT INTO tb_articleType(id, parentId, parentIdStr, rootId, depth, typeName, sortOrder, keywords,
                               description, isShow, languageVersion)
    VALUES (v_id, v_parent, v_parentIdStr, v_rootId, v_depth, p_typeName, IFNULL(p_sortOrder, 0), p_keywords,
            p_description, IFNULL(p_isShow, 1), IFNULL(p_languageVersion, 'zh-CN'));
  END IF;
END$$

-- Edit article type (ArticleTypeService.ModifyArticleType): as pro_categoryModify.
CREATE PROCEDURE pro_articleTypeModify(
  IN p_id CHAR(36), IN p_parentId CHAR(36), IN p_typeName VARCHAR(100), IN p_sortOrder INT,
  IN p_keywords VARCHAR(500), IN p_description VARCHAR(1000), IN p_isShow INT)
BEGIN
  DECLARE v_root CHAR(36) DEFAULT '00000000-0000-0000-0000-000000000000';
  DECLARE v_oldParent CHAR(36);
  DECLARE v_newParent CHAR(36);
  DECLARE v_oldStr VARCHAR(2000);
  DECLARE v_newStr VARCHAR(2000);
  DECLARE v_oldDepth INT;
  DECLARE v_newDepth INT;
  DECLARE v_newRoot CHAR(36);
  DECLARE v_ok INT DEFAULT 1;
  SET v_oldParent = (SELECT parentId FROM tb_articleType WHERE id = p_id);
  SET v_newParent = IFNULL(NULLIF(TRIM(p_parentId), ''), v_oldParent);
  IF v_oldParent IS NOT NULL AND v_newParent <> v_oldParent THEN
    SET v_oldStr = (SELECT parentIdStr FROM tb_articleType WHERE id = p_id);
    SET v_oldDepth = (SELECT depth FROM tb_articleType WHERE id = p_id);
    IF v_newParent = v_root THEN
      SET v_newStr = v_root, v_newDepth = 0, v_newRoot = p_id;
    ELSE
      SET v_newStr = (SELECT CONCAT(parentIdStr, ',', id) FROM tb_articleType
                      WHERE id = v_newParent AND id <> p_id AND parentIdStr NOT LIKE CONCAT('%', p_id, '%'));
      SET v_newDepth = (SELECT depth + 1 FROM tb_articleType WHERE id = v_newParent);
      SET v_newRoot = (SELECT IFNULL(rootId, id) FROM tb_articleType WHERE id = v_newParent);
    END IF;
    IF v_newStr IS NULL THEN
      SET v_ok = 0;
    ELSE
      UPDATE tb_articleType
      SET parentIdStr = CONCAT(v_newStr, SUBSTRING(parentIdStr, CHAR_LENGTH(v_oldStr) + 1)),
          depth = depth - v_oldDepth + v_newDepth, rootId = v_newRoot
      WHERE parentIdStr LIKE CONCAT('%', p_id, '%');
      UPDATE tb_articleType SET parentId = v_newParent, parentIdStr = v_newStr, depth = v_newDepth, rootId = v_newRoot
      WHERE id = p_id;
    END IF;
  END IF;
  IF v_ok = 1 THEN
    UPDATE tb_articleType
    SET typeName = p_typeName, sortOrder = IFNULL(p_sortOrder, 0), keywords = p_keywords,
        description = p_description, isShow = IFNULL(p_isShow, 1), modifyTime = NOW()
    WHERE id = p_id;
  END IF;
END$$

-- Delete article type (ArticleTypeService.DeleteArticleType; article_type_list only offers leaves):
-- the type, any subtree, and their articles.
CREATE PROCEDURE pro_articleTypeDelete(IN p_id CHAR(36))
BEGIN
  IF (SELECT COUNT(*) FROM tb_articleType WHERE id = p_id) > 0 THEN
    DELETE FROM tb_article WHERE articleType IN
      (SELECT typeIdentity FROM tb_articleType WHERE id = p_id OR parentIdStr LIKE CONCAT('%', p_id, '%'));
    DELETE FROM tb_articleType WHERE id = p_id OR parentIdStr LIKE CONCAT('%', p_id, '%');
  END IF;
END$$

-- Reply to a goods comment (CommentReplyService.AddCommentReply).
CREATE PROCEDURE pro_commentReplyAdd(
  IN p_goodsComments INT, IN p_replyUser VARCHAR(50), IN p_content TEXT, IN p_isShow INT)
BEGIN
  INSERT INTO tb_commentReply(goodsComments, replyUser, content, isShow)
  VALUES (p_goodsComments, p_replyUser, p_content, IFNULL(p_isShow, 1));
END$$

-- Job application (ApplyingforaJobService.AddApplyingforaJob, cn/recruitment/applyingfora_job).
CREATE PROCEDURE pro_applyingforaJobAdd(
  IN p_recruitment INT, IN p_name VARCHAR(50), IN p_age INT, IN p_sex INT, IN p_account VARCHAR(100),
  IN p_degree VARCHAR(50), IN p_professiona VARCHAR(100), IN p_telphone VARCHAR(50), IN p_email VARCHAR(100),
  IN p_workExperience TEXT, IN p_remark TEXT, IN p_languageVersion VARCHAR(10))
BEGIN
  INSERT INTO tb_applyingforaJob(recruitment, `name`, age, sex, account, degree, professiona, telphone, email,
                                 workExperience, remark, languageVersion)
  VALUES (p_recruitment, p_name, p_age, p_sex, p_account, p_degree, p_professiona, p_telphone, p_email,
          p_workExperience, p_remark, IFNULL(p_languageVersion, 'zh-CN'));
END$$

-- Goods comment (GoodsCommentService.AddGoodsComment, goods_comment.ashx).
CREATE PROCEDURE pro_goodsCommentAdd(
  IN p_user INT, IN p_goods INT, IN p_contact VARCHAR(100), IN p_content TEXT, IN p_commentIP VARCHAR(50))
BEGIN
  INSERT INTO tb_goodsComment(`user`, goods, contact, content, commentIP)
  VALUES (p_user, p_goods, p_contact, p_content, p_commentIP);
END$$

-- New group buy (GroupBuyService.AddGroupBuy).
CREATE PROCEDURE pro_groupBuyAdd(
  IN p_groupBuyCategory INT, IN p_groupBuyName VARCHAR(200), IN p_groupBuySummarized TEXT,
  IN p_costPrice DECIMAL(18,2), IN p_originalPrice DECIMAL(18,2), IN p_presentPrice DECIMAL(18,2),
  IN p_inventory INT, IN p_groupBuyNumber INT, IN p_isShelves INT, IN p_pictures VARCHAR(1000),
  IN p_startTime DATETIME, IN p_endTime DATETIME, IN p_isFromFreight INT, IN p_freightTemplate INT,
  IN p_is7DayRefund INT, IN p_isExpiredRefund INT, IN p_remark TEXT, IN p_sortOrder INT,
  IN p_keywords VARCHAR(500), IN p_description VARCHAR(1000), IN p_creator INT, IN p_languageVersion VARCHAR(10))
BEGIN
  INSERT INTO tb_groupBuy(groupBuyCategory, groupBuyName, groupBuySummarized, costPrice, originalPrice,
                          presentPrice, inventory, groupBuyNumber, isShelves, pictures, startTime, endTime,
                          isFromFreight, freightTemplate, is7DayRefund, isExpiredRefund, remark, sortOrder,
                          keywords, description, creator, languageVersion)
  VALUES (p_groupBuyCategory, p_groupBuyName, p_groupBuySummarized, IFNULL(p_costPrice, 0),
          IFNULL(p_originalPrice, 0), IFNULL(p_presentPrice, 0), IFNULL(p_inventory, 0),
          IFNULL(p_groupBuyNumber, 0), IFNULL(p_isShelves, 1), p_pictures, p_startTime, p_endTime,
          IFNULL(p_isFromFreight, 0), p_freightTemplate, IFNULL(p_is7DayRefund, 0), IFNULL(p_isExpiredRefund, 0),
          p_remark, IFNULL(p_sortOrder, 0), p_keywords, p_description, p_creator, IFNULL(p_languageVersion, 'zh-CN'));
END$$

-- Edit group buy (GroupBuyService.ModifyGroupBuy); pictures NULL keeps the old ones.
CREATE PROCEDURE pro_groupBuyModify(
  IN p_id INT, IN p_groupBuyCategory INT, IN p_groupBuyName VARCHAR(200), IN p_groupBuySummarized TEXT,
  IN p_costPrice DECIMAL(18,2), IN p_originalPrice DECIMAL(18,2), IN p_presentPrice DECIMAL(18,2),
  IN p_inventory INT, IN p_groupBuyNumber INT, IN p_isShelves INT, IN p_pictures VARCHAR(1000),
  IN p_startTime DATETIME, IN p_endTime DATETIME, IN p_isFromFreight INT, IN p_freightTemplate INT,
  IN p_is7DayRefund INT, IN p_isExpiredRefund INT, IN p_remark TEXT, IN p_sortOrder INT,
  IN p_keywords VARCHAR(500), IN p_description VARCHAR(1000))
BEGIN
  UPDATE tb_groupBuy
  SET groupBuyCategory = p_groupBuyCategory, groupBuyName = p_groupBuyName, groupBuySummarized = p_groupBuySummarized,
      costPrice = IFNULL(p_costPrice, 0), originalPrice = IFNULL(p_originalPrice, 0),
      presentPrice = IFNULL(p_presentPrice, 0), inventory = IFNULL(p_inventory, 0),
      groupBuyNumber = IFNULL(p_groupBuyNumber, 0), isShelves = IFNULL(p_isShelves, 0),
      pictures = IFNULL(p_pictures, pictures), startTime = p_startTime, endTime = p_endTime,
      isFromFreight = IFNULL(p_isFromFreight, 0), freightTemplate = p_freightTemplate,
      is7DayRefund = IFNULL(p_is7DayRefund, 0), isExpiredRefund = IFNULL(p_isExpiredRefund, 0), remark = p_remark,
      sortOrder = IFNULL(p_sortOrder, 0), keywords = p_keywords, description = p_description, modifyTime = NOW()
  WHERE id = p_id;
END$$

-- Search keyword (KeyWordsService.AddKeyWords from the storefront header; the SqlParameter is
-- spelled @kewWord): counts a click on a known keyword, else records it (shown, clickCount 1).
CREATE PROCEDURE pro_keyWordsAdd(IN p_kewWord VARCHAR(100), IN p_languageVersion VARCHAR(10))
BEGIN
  DECLARE v_id INT;
  DECLARE v_lang VARCHAR(10) DEFAULT IFNULL(p_languageVersion, 'zh-CN');
  IF TRIM(IFNULL(p_kewWord, '')) <> '' THEN
    SET v_id = (SELECT id FROM tb_keyWords WHERE keyWord = TRIM(p_kewWord) AND languageVersion = v_lang
                ORDER BY id LIMIT 1);
    IF v_id IS NULL THEN
      INSERT INTO tb_keyWords(keyWord, clickCount, isShow, languageVersion) VALUES (TRIM(p_kewWord), 1, 1, v_lang);
    ELSE
      UPDATE tb_keyWords SET clickCount = clickCount + 1 WHERE id = v_id;
    END IF;
  END IF;
END$$

-- New member rank (UserRankService.AddUserRank); a new default rank takes the default from the others.
CREATE PROCEDURE pro_userRankAdd(
  IN p_rankName VARCHAR(50), IN p_points INT, IN p_discount DECIMAL(18,2), IN p_isDefault INT,
  IN p_languageVersion VARCHAR(10))
BEGIN
  IF IFNULL(p_isDefault, 0) = 1 THEN
    UPDATE tb_userRank SET isDefault = 0 WHERE isDefault = 1 AND languageVersion = IFNULL(p_languageVersion, 'zh-CN');
  END IF;
  INSERT INTO tb_userRank(rankName, points, discount, isDefault, languageVersion)
  VALUES (p_rankName, IFNULL(p_points, 0), IFNULL(p_discount, 0), IFNULL(p_isDefault, 0),
          IFNULL(p_languageVersion, 'zh-CN'));
END$$

-- Edit member rank (UserRankService.ModifyUserRank); as pro_userRankAdd for the default flag.
CREATE PROCEDURE pro_userRankModify(
  IN p_id INT, IN p_rankName VARCHAR(50), IN p_points INT, IN p_discount DECIMAL(18,2), IN p_isDefault INT,
  IN p_languageVersion VARCHAR(10))
BEGIN
  DECLARE v_lang VARCHAR(10);
  SET v_lang = IFNULL(p_languageVersion, (SELECT languageVersion FROM tb_userRank WHERE id = p_id));
  IF IFNULL(p_isDefault, 0) = 1 THEN
    UPDATE tb_userRank SET isDefault = 0 WHERE isDefault = 1 AND id <> p_id AND languageVersion = v_lang;
  END IF;
  UPDATE tb_userRank
  SET rankName = p_rankName, points = IFNULL(p_points, 0), discount = IFNULL(p_discount, 0),
      isDefault = IFNULL(p_isDefault, 0)
  WHERE id = p_id;
END$$

-- New points-exchange gift (PointsForService.AddPointsFor).
CREATE PROCEDURE pro_pointsForAdd(
  IN p_name VARCHAR(100), IN p_ifGift INT, IN p_image VARCHAR(200), IN p_exchangePoints INT,
  IN p_descript TEXT, IN p_languageVersion VARCHAR(10))
BEGIN
  INSERT INTO tb_pointsFor(`name`, ifGift, `image`, exchangePoints, descript, languageVersion)
  VALUES (p_name, IFNULL(p_ifGift, 0), p_image, IFNULL(p_exchangePoints, 0), p_descript,
          IFNULL(p_languageVersion, 'zh-CN'));
END$$

-- Edit points-exchange gift (PointsForService.ModifyPointsFor); image NULL keeps the old picture.
CREATE PROCEDURE pro_pointsForModify(
  IN p_id INT, IN p_name VARCHAR(100), IN p_ifGift INT, IN p_image VARCHAR(200), IN p_exchangePoints INT,
  IN p_descript TEXT)
BEGIN
  UPDATE tb_pointsFor
  SET `name` = p_name, ifGift = IFNULL(p_ifGift, 0), `image` = IFNULL(p_image, `image`),
      exchangePoints = IFNULL(p_exchangePoints, 0), descript = p_descript, modifyTime = NOW()
  WHERE id = p_id;
END$$

-- Save a draft message (DraftBoxService.AddDraftBox).
CREATE PROCEDURE pro_draftBox_add(
  IN p_sender VARCHAR(50), IN p_addressee VARCHAR(500), IN p_title VARCHAR(200), IN p_content TEXT,
  IN p_languageVersion VARCHAR(10))
BEGIN
  INSERT INTO tb_draftBox(sender, addressee, title, content, languageVersion)
  VALUES (p_sender, p_addressee, p_title, p_content, IFNULL(p_languageVersion, 'zh-CN'));
END$$

-- Balance movement (ExpenseRecordsService.AddExpenseRecords, the Alipay/PayPal top-up pages): books the
-- record and moves the member's balance: expenseType 0 (top-up) adds expenseMoney, other types take it off.
-- (The pages only write tb_user.money themselves when a promotion adds points, from the balance read
-- before this call, which gives the same balance.)
CREATE PROCEDURE pro_expenseRecordsAdd(
  IN p_orderNo VARCHAR(50), IN p_expenseUser INT, IN p_expenseType INT, IN p_expenseMoney DECIMAL(18,2),
  IN p_expenseRemark VARCHAR(500))
BEGIN
  UPDATE tb_user
  SET `money` = IFNULL(`money`, 0) + CASE WHEN IFNULL(p_expenseType, 0) = 0 THEN IFNULL(p_expenseMoney, 0)
                                          ELSE -ABS(IFNULL(p_expenseMoney, 0)) END
  WHERE id = p_expenseUser;
  INSERT INTO tb_expenseRecords(orderNo, expenseUser, expenseType, expenseMoney, expenseRemark)
  VALUES (p_orderNo, p_expenseUser, IFNULL(p_expenseType, 0), IFNULL(p_expenseMoney, 0), p_expenseRemark);
END$$

-- Send a site message (OutBoxService.SendEmail, backstage send_message / group_send_message): a copy in
-- the sender's out box and one in the addressee's (user name) in box.
CREATE PROCEDURE pro_sendEmail(
  IN p_sender VARCHAR(50), IN p_addressee VARCHAR(50), IN p_title VARCHAR(200), IN p_content TEXT,
  IN p_languageVersion VARCHAR(10))
BEGIN
  INSERT INTO tb_outBox(sender, addressee, title, content, languageVersion)
  VALUES (p_sender, p_addressee, p_title, p_content, IFNULL(p_languageVersion, 'zh-CN'));
  INSERT INTO tb_inBox(sender, addressee, title, content, isRead, languageVersion)
  VALUES (p_sender, p_addressee, p_title, p_content, 0, IFNULL(p_languageVersion, 'zh-CN'));
END$$

-- Wipe the shop (InitializeService.Initialize, backstage/initialize.ashx, which then empties the upload
-- folders): all business data goes. Kept: administrators, their groups and rights, the menu, the
-- settings/reference tables (tb_mail, tb_otherSettings, tb_region) and the system article types and
-- articles that the admin lists offer no delete for. DELETE rather than TRUNCATE: the
-- identities go on counting, so new rows do not fall on the ids the admin lists protect as "system"
-- entries (article types 1-8, 20, 21; articles 1-15, 36, 37).
CREATE PROCEDURE pro_initialize()
BEGIN
  DELETE FROM tb_applyingforaJob;
  DELETE FROM tb_attributeValue;
  DELETE FROM tb_attributes;
  DELETE FROM tb_brand;
  DELETE FROM tb_categoryAd;
  DELETE FROM tb_categoryBrand;
  DELETE FROM tb_category;
  DELETE FROM tb_commentReply;
  DELETE FROM tb_commodityScore;
  DELETE FROM tb_customerService;
  DELETE FROM tb_customNavigation;
  DELETE FROM tb_deliveryWay;
  DELETE FROM tb_discount;
  DELETE FROM tb_draftBox;
  DELETE FROM tb_exchangeGoods;
  DELETE FROM tb_expenseRecords;
  DELETE FROM tb_favorites;
  DELETE FROM tb_freightWay;
  DELETE FROM tb_freightTemplate;
  DELETE FROM tb_frendLink;
  DELETE FROM tb_goodGallery;
  DELETE FROM tb_goodsAttribute;
  DELETE FROM tb_goodsCategory;
  DELETE FROM tb_goodsComment;
  DELETE FROM tb_goodsEntitysSpecifications;
  DELETE FROM tb_goodsEntitys;
  DELETE FROM tb_goods;
  DELETE FROM tb_goodsPromotion;
  DELETE FROM tb_goodsType;
  DELETE FROM tb_groupBuyShoppingCart;
  DELETE FROM tb_groupBuyOrderDetail;
  DELETE FROM tb_groupBuyOrder;
  DELETE FROM tb_groupBuy;
  DELETE FROM tb_groupBuyCategory;
  DELETE FROM tb_inBox;
  DELETE FROM tb_outBox;
  DELETE FROM tb_keyWords;
  DELETE FROM tb_logisticsCompany;
  DELETE FROM tb_messageReply;
  DELETE FROM tb_onlineMessage;
  DELETE FROM tb_navigationCategory;
  DELETE FROM tb_orderGoodsEntitys;
  DELETE FROM tb_order;
  DELETE FROM tb_pointsForOrder;
  DELETE FROM tb_pointsFor;
  DELETE FROM tb_recruitment;
  DELETE FROM tb_shoppingCart;
  DELETE FROM tb_specificationsValue;
  DELETE FROM tb_specifications;
  DELETE FROM tb_userAddress;
  DELETE FROM tb_userBrowse;
  DELETE FROM tb_user;
  DELETE FROM tb_userRank;
  DELETE FROM tb_article WHERE NOT (id BETWEEN 1 AND 15 OR id IN (36, 37));
  DELETE FROM tb_articleType WHERE NOT (typeIdentity BETWEEN 1 AND 8 OR typeIdentity IN (20, 21));
END$$

-- A goods or goods entity goes with its own rows (GoodsService.DeleteGoods and DeleteGoodsEntitys are
-- plain DELETEs; backstage/goods_list.aspx deletes the gallery's image files itself): no variant, whose
-- barcode and article number Goods_ajax.CheckBarCode/CheckGoodsArtno would still count, no gallery row
-- pointing at a deleted file, no attribute, category link or specification row is left behind.
CREATE TRIGGER tr_goods_delete AFTER DELETE ON tb_goods FOR EACH ROW
BEGIN
  DELETE FROM tb_goodsEntitys WHERE goods = OLD.id;
  DELETE FROM tb_goodGallery WHERE goods = OLD.id;
  DELETE FROM tb_goodsAttribute WHERE goods = OLD.id;
  DELETE FROM tb_goodsCategory WHERE goods = OLD.id;
END$$

CREATE TRIGGER tr_goodsEntitys_delete AFTER DELETE ON tb_goodsEntitys FOR EACH ROW
BEGIN
  DELETE FROM tb_goodsEntitysSpecifications WHERE goodsEntitys = OLD.id;
END$$

DELIMITER ;

-- =====================================================================================================
-- Seed rows
-- =====================================================================================================

-- Administrator group 1: left.aspx treats GroupId 1 as the super administrator (it alone gets the
-- "初始化网站" button); isSupplier 0, so left.aspx lists every menu entry the group has a tb_groupPower row for.
INSERT INTO tb_adminGroup(id, groupName, isSupplier, remark) VALUES (1, '超级管理员', 0, '系统内置，拥有全部菜单权限');

-- Administrator admin / admin: userPwd = DataEncryption.MD5Encrypt("admin") = upper-case hex MD5.
INSERT INTO tb_admin(id, adminGroup, userName, userPwd, email, `name`, depart, registerIP, state)
VALUES (1, 1, 'admin', UPPER(MD5('admin')), 'admin@localhost', '管理员', '', '127.0.0.1', 1);

-- Admin menu (backstage/left.aspx): the headings first, then each heading's pages, one row per list or
-- settings page under /backstage/ that Web has (edit pages are reached from their lists). Ids follow
-- that natural order, pages added later the next ids; left.aspx's trial lock (lock_level 13,14,15,19,22,23,24,27,28,36,39,47,50,52) is
-- left in force, so entries that land on those ids show "体验版此功能未开通！" instead of a link.
INSERT INTO tb_menu(id, menuName, menuUrl, parentMenu) VALUES
  (1, '商品管理', '', 0),
  (2, '订单管理', '', 0),
  (3, '会员管理', '', 0),
  (4, '文章管理', '', 0),
  (5, '系统设置', '', 0),
  (6, '商品列表', 'goods_list.aspx', 1),
  (7, '添加商品', 'goods_add.aspx', 1),
  (8, '商品分类', 'category_list.aspx', 1),
  (9, '商品品牌', 'brand_list.aspx', 1),
  (10, '配送方式', 'delivery_way_list.aspx', 2),
  (11, '物流公司', 'logistics_company_list.aspx', 2),
  (12, '会员列表', 'user_list.aspx', 3),
  (13, '会员等级', 'user_rank_list.aspx', 3),
  (14, '发送消息', 'send_message.aspx', 3),
  (15, '群发消息', 'group_send_message.aspx', 3),
  (16, '文章列表', 'article_list.aspx', 4),
  (17, '文章分类', 'article_type_list.aspx', 4),
  (18, '招聘信息', 'recruitment_list.aspx', 4),
  (19, '基本设置', 'basic_set.aspx', 5),
  (20, '系统公告', 'system_notice.aspx', 5),
  (21, '广告设置', 'advertising_set.aspx', 5),
  (22, '导航分类', 'navigation_category_set.aspx', 5),
  (23, '自定义导航', 'custom_navigation_list.aspx', 5),
  (24, '友情链接', 'frend_link_list.aspx', 5),
  (25, '邮件服务器', 'mail_list.aspx', 5),
  (26, '管理员列表', 'admin_list.aspx', 5),
  (27, '订单列表', 'order_list.aspx', 2),
  (28, '关键词', 'key_words_list.aspx', 5);

-- Group 1 may see every menu entry.
INSERT INTO tb_groupPower(adminGroup, menu) SELECT 1, id FROM tb_menu ORDER BY id;

-- System article types (the ones article_type_list offers no delete for: typeIdentity 1-8, 20, 21). The
-- storefront finds them by name: 帮助中心 and 资讯中心 at the top (help_list, news_list, footer, goods),
-- and under them 新手指南, 选购指南, 如何购买, 配送说明, 如何付款/退款, 售后服务, 帮助中心 (footer, goods) and
-- 促销活动 (module_navigation). There is no page to add types, so the admin hangs articles under these.
INSERT INTO tb_articleType(typeIdentity, id, parentId, parentIdStr, rootId, depth, typeName, sortOrder) VALUES
  (1, 'A0000000-0000-0000-0000-000000000001', '00000000-0000-0000-0000-000000000000', '00000000-0000-0000-0000-000000000000', 'A0000000-0000-0000-0000-000000000001', 0, '帮助中心', 1),
  (2, 'A0000000-0000-0000-0000-000000000002', 'A0000000-0000-0000-0000-000000000001', '00000000-0000-0000-0000-000000000000,A0000000-0000-0000-0000-000000000001', 'A0000000-0000-0000-0000-000000000001', 1, '新手指南', 1),
  (3, 'A0000000-0000-0000-0000-000000000003', 'A0000000-0000-0000-0000-000000000001', '00000000-0000-0000-0000-000000000000,A0000000-0000-0000-0000-000000000001', 'A0000000-0000-0000-0000-000000000001', 1, '选购指南', 2),
  (4, 'A0000000-0000-0000-0000-000000000004', 'A0000000-0000-0000-0000-000000000001', '00000000-0000-0000-0000-000000000000,A0000000-0000-0000-0000-000000000001', 'A0000000-0000-0000-0000-000000000001', 1, '如何购买', 3),
  (5, 'A0000000-0000-0000-0000-000000000005', 'A0000000-0000-0000-0000-000000000001', '00000000-0000-0000-0000-000000000000,A0000000-0000-0000-0000-000000000001', 'A0000000-0000-0000-0000-000000000001', 1, '配送说明', 4),
  (6, 'A0000000-0000-0000-0000-000000000006', 'A0000000-0000-0000-0000-000000000001', '00000000-0000-0000-0000-000000000000,A0000000-0000-0000-0000-000000000001', 'A0000000-0000-0000-0000-000000000001', 1, '如何付款/退款', 5),
  (7, 'A0000000-0000-0000-0000-000000000007', 'A0000000-0000-0000-0000-000000000001', '00000000-0000-0000-0000-000000000000,A0000000-0000-0000-0000-000000000001', 'A0000000-0000-0000-0000-000000000001', 1, '售后服务', 6),
  (8, 'A0000000-0000-0000-0000-000000000008', 'A0000000-0000-0000-0000-000000000001', '00000000-0000-0000-0000-000000000000,A0000000-0000-0000-0000-000000000001', 'A0000000-0000-0000-0000-000000000001', 1, '帮助中心', 7),
  (20, 'A0000000-0000-0000-0000-000000000020', '00000000-0000-0000-0000-000000000000', '00000000-0000-0000-0000-000000000000', 'A0000000-0000-0000-0000-000000000020', 0, '资讯中心', 2),
  (21, 'A0000000-0000-0000-0000-000000000021', 'A0000000-0000-0000-0000-000000000020', '00000000-0000-0000-0000-000000000000,A0000000-0000-0000-0000-000000000020', 'A0000000-0000-0000-0000-000000000020', 1, '促销活动', 1);
