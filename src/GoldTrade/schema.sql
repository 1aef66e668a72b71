-- Tables of the game-gold trading platform, one per model class that the data access maps
-- (DAL.Database.SqlServe.Table): one column per property, keyed by Guid.

CREATE TABLE AccountCouponInfo (
    CouponCode NVARCHAR(200),
    CouponEnable INT,
    CouponPercent DECIMAL(18,4),
    CouponStatus INT,
    CouponTimeEnd DATETIME,
    CouponTimeStart DATETIME,
    CreateTime DATETIME,
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    RateType INT,
    Used BIT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE AccountGameConfig (
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Name NVARCHAR(200),
    Potence INT,
    ShowType INT,
    Type INT,
    TypeIndex INT,
    TypeName NVARCHAR(200),
    WebSiteGuid NVARCHAR(200)
);
CREATE TABLE AccountInfo (
    AccountDescription NVARCHAR(200),
    AccountFromType INT,
    AccountIndex INT,
    AccountName NVARCHAR(200),
    AccountSaleType INT,
    AccountType INT,
    AskingPrice DECIMAL(18,4),
    ConversionTime DATETIME,
    CostPrice DECIMAL(18,4),
    CountryGuid UNIQUEIDENTIFIER,
    CreateInTime DATETIME,
    CreateOutTime DATETIME,
    Discount DECIMAL(18,4),
    FromWhereTime DATETIME,
    GameServerCode NVARCHAR(200),
    GivingPrice DECIMAL(18,4),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ID NVARCHAR(200),
    IamgeUrl NVARCHAR(200),
    Integral DECIMAL(18,4),
    KeyGuidList NVARCHAR(200),
    ModifyTime DATETIME,
    OperateName NVARCHAR(200),
    OrderGuid NVARCHAR(200),
    Password NVARCHAR(200),
    PropertyGuidList NVARCHAR(200),
    RealID NVARCHAR(200),
    Remark NVARCHAR(200),
    Revision INT,
    RoleLevel INT,
    RoleName NVARCHAR(200),
    SalePrice DECIMAL(18,4),
    SaleWhere INT,
    SoldStatus INT,
    Status INT,
    StockPay DECIMAL(18,4),
    StockPrice DECIMAL(18,4),
    WebSiteGuid NVARCHAR(200)
);
CREATE TABLE AccountManageInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ManageName NVARCHAR(200)
);
CREATE TABLE AccountOperationLog (
    AccountGuid UNIQUEIDENTIFIER,
    CreateTime DATETIME,
    CreateUserCode NVARCHAR(200),
    CreateUserName NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    LogContent NVARCHAR(200),
    OperationType INT,
    Remark NVARCHAR(200)
);
CREATE TABLE AccountOrderLog (
    CreateTime DATETIME,
    CreateUsername NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidOrder UNIQUEIDENTIFIER,
    LogContent NVARCHAR(200),
    OrderStatus INT
);
CREATE TABLE AccountOutData (
    ADPrice DECIMAL(18,4),
    CBPrice DECIMAL(18,4),
    CreateTime DATETIME,
    CreateUser NVARCHAR(200),
    FromWhere INT,
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    OtherPrice DECIMAL(18,4),
    RefundPrice DECIMAL(18,4),
    Remark NVARCHAR(200),
    SaleWhere INT,
    UseTime DATETIME
);
CREATE TABLE AccountPlayerInfo (
    CreateTime DATETIME,
    Email NVARCHAR(200),
    FullName NVARCHAR(200),
    GameServer NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Manageguid UNIQUEIDENTIFIER,
    OrderCode NVARCHAR(200),
    PlayerLevel INT,
    PlayerStatus INT,
    PlayerType INT,
    PriceEmail NVARCHAR(200),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE AccountProperty (
    AccountGameConfigGuid UNIQUEIDENTIFIER,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ImageName NVARCHAR(200),
    Value NVARCHAR(200)
);
CREATE TABLE AccountPropertyValue (
    AccountGuid UNIQUEIDENTIFIER,
    ConfigTypeName NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ImageName NVARCHAR(200),
    Type INT,
    Value NVARCHAR(200)
);
CREATE TABLE AccountSaleOrderInfo (
    AccountInfoGuid UNIQUEIDENTIFIER,
    Address NVARCHAR(200),
    Code NVARCHAR(200),
    CouponCode NVARCHAR(200),
    CouponStatus INT,
    CouponValue DECIMAL(18,4),
    CreateTime DATETIME,
    FromUrl NVARCHAR(200),
    FullName NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    IP NVARCHAR(200),
    OperateName NVARCHAR(200),
    OrderType INT,
    PayMethod NVARCHAR(200),
    PaypalEmail NVARCHAR(200),
    Phone NVARCHAR(200),
    Remark NVARCHAR(200),
    SaleTotalPrice DECIMAL(18,4),
    SaleTotalValue DECIMAL(18,4),
    Status INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE AccountStockInfo (
    AccountId NVARCHAR(200),
    AccountName NVARCHAR(200),
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    PayTime NVARCHAR(200),
    PaypalEmail NVARCHAR(200),
    PlayerName NVARCHAR(200),
    PlayerPhone NVARCHAR(200),
    RoleName NVARCHAR(200),
    StockPrice DECIMAL(18,4)
);
CREATE TABLE AccountStockOrderInfo (
    AccountInfoGuid UNIQUEIDENTIFIER,
    Address NVARCHAR(200),
    AskingPrice DECIMAL(18,4),
    Code NVARCHAR(200),
    CreateTime DATETIME,
    FromUrl NVARCHAR(200),
    FullName NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    GivingPrice DECIMAL(18,4),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    IP NVARCHAR(200),
    OperateName NVARCHAR(200),
    OrderType INT,
    PayMethod NVARCHAR(200),
    PaypalEmail NVARCHAR(200),
    Phone NVARCHAR(200),
    Remark NVARCHAR(200),
    Status INT,
    StockTotalValue DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE AdjustedDataInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    AdjustedDate DATETIME,
    AdjustedValue DECIMAL(18,4),
    Remark NVARCHAR(200),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE BudgetInfo (
    Accrual DECIMAL(18,4),
    AdRate DECIMAL(18,4),
    EndTiem DATETIME,
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    InCome DECIMAL(18,4),
    Proffer DECIMAL(18,4),
    StartTiem DATETIME
);
CREATE TABLE CRMOrderInfo (
    CharacterName NVARCHAR(200),
    Code NVARCHAR(200),
    CouponCode NVARCHAR(200),
    CreateIP NVARCHAR(200),
    CreateTime DATETIME,
    Email NVARCHAR(200),
    ExtendFlags INT,
    Fullname NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    GivenValue DECIMAL(18,4),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidManage UNIQUEIDENTIFIER,
    GuidPlayer UNIQUEIDENTIFIER,
    Handing DECIMAL(18,4),
    LockUserCode NVARCHAR(200),
    LockUserName NVARCHAR(200),
    OrderType INT,
    Owner NVARCHAR(200),
    PayMethod NVARCHAR(200),
    PhoneOne NVARCHAR(200),
    PhoneTwo NVARCHAR(200),
    Price DECIMAL(18,4),
    PriceEmail NVARCHAR(200),
    PriceTime DATETIME,
    Remark NVARCHAR(200),
    SaleTotalPrice DECIMAL(18,4),
    SaleTotalValue DECIMAL(18,4),
    Status INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE CharacterInfo (
    Account NVARCHAR(200),
    CharacterName NVARCHAR(200),
    CustomerGuid UNIQUEIDENTIFIER,
    Extend1 NVARCHAR(200),
    Extend2 NVARCHAR(200),
    Extend3 NVARCHAR(200),
    GameServerInfo NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    PassWord NVARCHAR(200),
    Profession INT,
    Race INT,
    Remark NVARCHAR(200),
    Sex INT,
    WowarmoryLink NVARCHAR(200)
);
CREATE TABLE CharacterLog (
    CharacterName NVARCHAR(200),
    CreateTime DATETIME,
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    OperateUserCode NVARCHAR(200),
    OperateUserName NVARCHAR(200),
    OrderCode NVARCHAR(200),
    OrderGuid UNIQUEIDENTIFIER
);
CREATE TABLE CityInfo (
    CityCNName NVARCHAR(200),
    CityName NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ProvinceGuid UNIQUEIDENTIFIER
);
CREATE TABLE ContactLog (
    ContactType NVARCHAR(200),
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidPlayer UNIQUEIDENTIFIER,
    LogContent NVARCHAR(200),
    ManageName NVARCHAR(200),
    PlayerInfo INT,
    Status INT
);
CREATE TABLE CountryInfo (
    CountryCNName NVARCHAR(200),
    CountryName NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY
);
CREATE TABLE CustomerInfo (
    City NVARCHAR(200),
    ContactCount INT,
    Country NVARCHAR(200),
    CreateTime DATETIME,
    CreateUser NVARCHAR(200),
    Email NVARCHAR(200),
    Extend1 NVARCHAR(200),
    Extend2 NVARCHAR(200),
    Extend3 NVARCHAR(200),
    FullName NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    MSN NVARCHAR(200),
    PayEmail NVARCHAR(200),
    Phone NVARCHAR(200),
    Remark NVARCHAR(200),
    Status INT,
    UserLevel INT
);
CREATE TABLE CustomerOrder (
    CharacterGuid UNIQUEIDENTIFIER,
    CharacterName NVARCHAR(200),
    CreateIp NVARCHAR(200),
    CreateTime DATETIME,
    CustomerGuid UNIQUEIDENTIFIER,
    Extend1 NVARCHAR(200),
    Extend2 NVARCHAR(200),
    Extend3 NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    OrderCode NVARCHAR(200),
    OrderTime DATETIME,
    OrderType NVARCHAR(200),
    PayMethod NVARCHAR(200),
    Preferential NVARCHAR(200),
    ProductName NVARCHAR(200),
    ProductValue DECIMAL(18,4),
    TotalPrice DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE DayOfManageInfo (
    EndTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ManageGuid UNIQUEIDENTIFIER,
    StartTime DATETIME
);
CREATE TABLE DeptInfo (
    DeptCode NVARCHAR(200),
    DeptName NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidDept UNIQUEIDENTIFIER,
    Status INT
);
CREATE TABLE EmailTask (
    Addtime DATETIME,
    Body NVARCHAR(200),
    Degree INT,
    Description NVARCHAR(200),
    Enabled BIT,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Interval INT,
    IsBodyHtml BIT,
    MailTaskName NVARCHAR(200),
    MailTaskType NVARCHAR(200),
    StrDatetime DATETIME,
    Subject NVARCHAR(200),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE GameAccountInfo (
    AccountName NVARCHAR(200),
    AccountStatus INT,
    CreateTime DATETIME,
    CreateUsercode NVARCHAR(200),
    CreateUsername NVARCHAR(200),
    DisableReason NVARCHAR(200),
    DisableTime DATETIME,
    DisableUsercode NVARCHAR(200),
    DisableUsername NVARCHAR(200),
    FormType INT,
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    MaxStore INT,
    Type INT
);
CREATE TABLE GameAccountPartInfo (
    AccountEmail NVARCHAR(200),
    CharacterName NVARCHAR(200),
    Comments NVARCHAR(200),
    DisableReason NVARCHAR(200),
    DisableTime DATETIME,
    DisableUsercode NVARCHAR(200),
    DisableUsername NVARCHAR(200),
    FormType INT,
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidGameAccount UNIQUEIDENTIFIER,
    "Index" INT,
    IsB2B INT,
    PartStatus INT,
    StoragePriceAvg DECIMAL(18,4),
    StorageValue DECIMAL(18,4)
);
CREATE TABLE GameInfo (
    Code NVARCHAR(200),
    GameCoinMark NVARCHAR(200),
    GameCoinUnit NVARCHAR(200),
    GameIndex INT,
    GameNameMain NVARCHAR(200),
    GameNameMicro NVARCHAR(200),
    GameNameOther NVARCHAR(200),
    GameStatus INT,
    Guid UNIQUEIDENTIFIER PRIMARY KEY
);
CREATE TABLE GameServerExtendConfig (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    IsAutoChannel BIT
);
CREATE TABLE GameServerInfo (
    Code NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ItemID INT,
    ServerNameMain NVARCHAR(200),
    ServerNameOther NVARCHAR(200),
    ServerStatus INT
);
CREATE TABLE GoldPriceConfigEntity (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Name NVARCHAR(200),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE GoldSaleStockConfig (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE ItemOrderInfo (
    CharacterName NVARCHAR(200),
    Comments NVARCHAR(200),
    CreateTime DATETIME,
    Email NVARCHAR(200),
    FullName NVARCHAR(200),
    GameCode NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    GameServerName NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    OrderCode NVARCHAR(200),
    PhoneOne NVARCHAR(200),
    PhoneTwo NVARCHAR(200),
    SaleTotalPrice DECIMAL(18,4),
    SaleTotalValue DECIMAL(18,4),
    State INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE ItemOrderLog (
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    LogText NVARCHAR(200),
    OrderGuid UNIQUEIDENTIFIER,
    UserName NVARCHAR(200)
);
CREATE TABLE ItemProductInfo (
    GameServerCode NVARCHAR(200),
    GameServerName NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ItemName NVARCHAR(200),
    ItemPhotoUrl NVARCHAR(200),
    ItemPrice DECIMAL(18,4),
    ItemRemark NVARCHAR(200),
    ItemShowIndex INT,
    ItemTypeGuid UNIQUEIDENTIFIER,
    ItemValue DECIMAL(18,4),
    State NVARCHAR(200),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE ItemSaleConfig (
    GameCode NVARCHAR(200),
    GameName NVARCHAR(200),
    GameSummary NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    State NVARCHAR(200),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE Itm_OrderInfo (
    AccountName NVARCHAR(200),
    Address NVARCHAR(200),
    Aftercouponprice DECIMAL(18,4),
    CharClass NVARCHAR(200),
    CharLevel INT,
    CharName NVARCHAR(200),
    Code NVARCHAR(200),
    Country NVARCHAR(200),
    CountryCode NVARCHAR(200),
    Couponcode NVARCHAR(200),
    Couponguid UNIQUEIDENTIFIER,
    CreateIP NVARCHAR(200),
    CreateTime DATETIME,
    Email NVARCHAR(200),
    FromUrl NVARCHAR(200),
    FullName NVARCHAR(200),
    GCOrderID INT,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    OperatorName NVARCHAR(200),
    OriginMType NVARCHAR(200),
    OriginTotalPrice DECIMAL(18,4),
    Password NVARCHAR(200),
    PayMethod NVARCHAR(200),
    PhoneNum NVARCHAR(200),
    Remark NVARCHAR(200),
    ServerCode NVARCHAR(200),
    StartTime DATETIME,
    Status INT,
    SupporterName NVARCHAR(200),
    TotalPrice DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE Itm_OrderLogInfo (
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    LogContent NVARCHAR(200),
    OperatorName NVARCHAR(200),
    OrderGuid UNIQUEIDENTIFIER,
    OrderStatus INT
);
CREATE TABLE Itm_OrderPaymentInfo (
    AccountValue NVARCHAR(200),
    Address NVARCHAR(200),
    AddressCheck INT,
    Country NVARCHAR(200),
    CreditCardType NVARCHAR(200),
    CurrencyType NVARCHAR(200),
    EmailCheck INT,
    FaxNum NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Handing DECIMAL(18,4),
    ItemName NVARCHAR(200),
    OperatorName NVARCHAR(200),
    OperatorTime DATETIME,
    OrderGuid UNIQUEIDENTIFIER,
    ParentTxnId NVARCHAR(200),
    PayTime DATETIME,
    PaymentEmail NVARCHAR(200),
    PaymentID NVARCHAR(200),
    PaymentIP NVARCHAR(200),
    PhoneNum NVARCHAR(200),
    Price DECIMAL(18,4),
    Status NVARCHAR(200),
    UserName NVARCHAR(200),
    ZipCode NVARCHAR(200)
);
CREATE TABLE Itm_OrderProductInfo (
    Amount DECIMAL(18,4),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Price DECIMAL(18,4),
    ProductName NVARCHAR(200)
);
CREATE TABLE LogHandleInfo (
    Command NVARCHAR(200),
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    LogContent BLOB,
    Username NVARCHAR(200)
);
CREATE TABLE ManageInfo (
    Aim NVARCHAR(200),
    Coupon NVARCHAR(200),
    CreateTime DATETIME,
    Email NVARCHAR(200),
    FaceBook NVARCHAR(200),
    GroupGuid UNIQUEIDENTIFIER,
    Gtalk NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    MSN NVARCHAR(200),
    ManageGuid UNIQUEIDENTIFIER,
    ManageName NVARCHAR(200),
    MySpace NVARCHAR(200),
    Remark NVARCHAR(200),
    Yahoo NVARCHAR(200)
);
CREATE TABLE MissionStockAuroPriceElement (
    Code NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Name NVARCHAR(200),
    Summary NVARCHAR(200)
);
CREATE TABLE MissionStockAutoPriceInfo (
    Code NVARCHAR(200),
    Condition1 NVARCHAR(200),
    Condition2 NVARCHAR(200),
    CreateTime DATETIME,
    Enabled BIT,
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    LastRunTime DATETIME,
    MissionName NVARCHAR(200),
    Period INT,
    PriceChange NVARCHAR(200),
    Type INT,
    ValidEndTime DATETIME,
    ValidStartTime DATETIME,
    WebsiteMark NVARCHAR(200)
);
CREATE TABLE ModuleInfo (
    Code NVARCHAR(200),
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Name NVARCHAR(200),
    Status INT
);
CREATE TABLE OrderColorInfo (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    OrderColor NVARCHAR(200),
    OrderItem NVARCHAR(200),
    OrderSign BLOB,
    OrderSort INT,
    OrderStatus INT,
    OrderType INT,
    SiteWebMark NVARCHAR(200)
);
CREATE TABLE PLBudgetInfo (
    Accrual DECIMAL(18,4),
    AdRate DECIMAL(18,4),
    EndTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    InCome DECIMAL(18,4),
    Proffer DECIMAL(18,4),
    StartTime DATETIME
);
CREATE TABLE PLGameConfig (
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    LevelPrice DECIMAL(18,4),
    LevelType INT,
    LoseHour INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE PLGameLevel (
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidProfession UNIQUEIDENTIFIER,
    LevelBegin INT,
    LevelEnd INT,
    LevelLPrice DECIMAL(18,4),
    LevelTime DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE PLGameProfession (
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ProfessionName NVARCHAR(200)
);
CREATE TABLE PLItemName (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidType UNIQUEIDENTIFIER,
    ItemName NVARCHAR(200),
    ItemSort INT,
    Remark NVARCHAR(200)
);
CREATE TABLE PLItemPriceInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidItemName UNIQUEIDENTIFIER,
    ItemBegin INT,
    ItemEnd INT,
    ItemIndex INT,
    ItemPrice DECIMAL(18,4),
    ItemTime INT
);
CREATE TABLE PLItemProperty (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidItemType UNIQUEIDENTIFIER,
    PropertyLevel INT,
    PropertyName NVARCHAR(200)
);
CREATE TABLE PLItemSeries (
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    SeriesDescribe NVARCHAR(200),
    SeriesIndex INT,
    SeriesName NVARCHAR(200),
    SeriesStatus INT,
    SeriesType INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE PLItemType (
    Comments NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidSeries UNIQUEIDENTIFIER,
    ItemTypeDescribe1 NVARCHAR(200),
    ItemTypeDescribe2 NVARCHAR(200),
    ItemTypeDescribe3 NVARCHAR(200),
    ItemTypeDescribe4 NVARCHAR(200),
    ItemTypeIndex INT,
    ItemTypeName NVARCHAR(200),
    ItemTypePrice DECIMAL(18,4),
    ItemTypeStatus INT,
    ItemTypeTime DECIMAL(18,4),
    ItemTypeType INT
);
CREATE TABLE PLLevelConfig (
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    LevelPrice DECIMAL(18,4),
    LevelType INT,
    LoseHour INT,
    PriceRate DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE PLOrderClient (
    AccountPassword NVARCHAR(200),
    AccountUserCode NVARCHAR(200),
    CharacterName NVARCHAR(200),
    ClientBeginTime DATETIME,
    ClientComments NVARCHAR(200),
    ClientEndTime DATETIME,
    ClientLimitTime INT,
    ClientPrice DECIMAL(18,4),
    ClientReport NVARCHAR(200),
    ClientTime DATETIME,
    ClientUserName NVARCHAR(200),
    CreateTime DATETIME,
    GameServerCode NVARCHAR(200),
    Grade NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidClient UNIQUEIDENTIFIER,
    GuidOrder UNIQUEIDENTIFIER,
    GuidProducts NVARCHAR(200),
    ItemContent NVARCHAR(200),
    OrderCode NVARCHAR(200),
    OtherPrice DECIMAL(18,4),
    PaymentPrice DECIMAL(18,4),
    Status INT
);
CREATE TABLE PLOrderInfo (
    AccountPassword NVARCHAR(200),
    AccountUserCode NVARCHAR(200),
    CharacterLevel INT,
    CharacterName NVARCHAR(200),
    CharacterProfession NVARCHAR(200),
    ClientIP NVARCHAR(200),
    Code NVARCHAR(200),
    Comments NVARCHAR(200),
    CreateTime DATETIME,
    Email NVARCHAR(200),
    Flag INT,
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidClient UNIQUEIDENTIFIER,
    OrderContent NVARCHAR(200),
    OrderFlag INT,
    OrderGrade INT,
    OrderZone NVARCHAR(200),
    PayMethod NVARCHAR(200),
    PhoneNumber NVARCHAR(200),
    PlayerBeginTime DATETIME,
    PlayerEndTime DATETIME,
    PlayerFullname NVARCHAR(200),
    Status INT,
    SysUserCode NVARCHAR(200),
    SysUserName NVARCHAR(200),
    TotalPrice DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE PLOrderLog (
    CreateTime DATETIME,
    CreateUsername NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidOrder UNIQUEIDENTIFIER,
    LogContent NVARCHAR(200),
    Status INT
);
CREATE TABLE PLOrderProduct (
    Assigned BIT,
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidOrder UNIQUEIDENTIFIER,
    ItemContent NVARCHAR(200),
    ItemName NVARCHAR(200),
    ItemPrice DECIMAL(18,4),
    ItemType INT
);
CREATE TABLE PLPackage (
    CreateTime DATETIME,
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    PackageComtent NVARCHAR(200),
    PackageIndex INT,
    PackageName NVARCHAR(200),
    PackagePrice DECIMAL(18,4),
    PackageStatus INT,
    PackageTimeLimit REAL,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE PLPackageItem (
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidPackage UNIQUEIDENTIFIER,
    ItemContent NVARCHAR(200),
    ItemName NVARCHAR(200),
    ItemPrice DECIMAL(18,4),
    ItemTimeLimit REAL
);
CREATE TABLE PaymentPaypal (
    AccountValue NVARCHAR(200),
    CreditCardNumber NVARCHAR(200),
    CreditcardType NVARCHAR(200),
    CurrencyType NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidOrder UNIQUEIDENTIFIER,
    Handing DECIMAL(18,4),
    ItemName NVARCHAR(200),
    OperateTime DATETIME,
    OperateUserName NVARCHAR(200),
    PTxnID NVARCHAR(200),
    Price DECIMAL(18,4),
    PriceAddress NVARCHAR(200),
    PriceAddressChecked INT,
    PriceCountry NVARCHAR(200),
    PriceEmail NVARCHAR(200),
    PriceEmailChecked INT,
    PriceFax NVARCHAR(200),
    PriceFullname NVARCHAR(200),
    PriceIP NVARCHAR(200),
    PriceId NVARCHAR(200),
    PricePhone NVARCHAR(200),
    PriceStatus NVARCHAR(200),
    PriceTime DATETIME,
    PriceZipCode NVARCHAR(200),
    RealAmount DECIMAL(18,4),
    Mind NVARCHAR(200)
);
CREATE TABLE PeerSiteSaleInfo (
    CreateTime DATETIME,
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    PGuid UNIQUEIDENTIFIER,
    Price DECIMAL(18,4)
);
CREATE TABLE PlayerInfo (
    ADFrom NVARCHAR(200),
    AssignTime DATETIME,
    CharLevel INT,
    CharacterName NVARCHAR(200),
    ContactCount INT,
    Createtime DATETIME,
    Email NVARCHAR(200),
    FounderName NVARCHAR(200),
    FullName NVARCHAR(200),
    GKXFXG NVARCHAR(200),
    GKXGPD NVARCHAR(200),
    GMZBCP NVARCHAR(200),
    GMZBCPJE DECIMAL(18,4),
    GMZBCPQK NVARCHAR(200),
    GameProfession NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ItemDemand NVARCHAR(200),
    LastBuyTime DATETIME,
    LastCoupon NVARCHAR(200),
    LastTime DATETIME,
    ManageGuid UNIQUEIDENTIFIER,
    ManageName NVARCHAR(200),
    OnlineInfo NVARCHAR(200),
    OtherDemand NVARCHAR(200),
    PaypalEmail NVARCHAR(200),
    Phone NVARCHAR(200),
    PlayerContact NVARCHAR(200),
    PlayerIM NVARCHAR(200),
    PlayerLevel NVARCHAR(200),
    PlayerType INT,
    PromotionType NVARCHAR(200),
    Remark NVARCHAR(200),
    Saler NVARCHAR(200),
    Status INT,
    TaskDay INT,
    VisitCheckId INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE PlayerLog (
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidPlayer UNIQUEIDENTIFIER,
    LogContent NVARCHAR(200),
    LogType INT,
    ManageName NVARCHAR(200),
    Status INT
);
CREATE TABLE PlayerStatusInfo (
    CharName NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ManageGuid UNIQUEIDENTIFIER,
    ReceiveTime DATETIME,
    ServerExp INT,
    Status NVARCHAR(200),
    StatusRemark NVARCHAR(200)
);
CREATE TABLE ProvinceInfo (
    CountryGuid UNIQUEIDENTIFIER,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ProvinceCNName NVARCHAR(200),
    ProvinceName NVARCHAR(200)
);
CREATE TABLE RoleGameServerRelation (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidRole UNIQUEIDENTIFIER
);
CREATE TABLE RoleInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidDept UNIQUEIDENTIFIER,
    RoleName NVARCHAR(200),
    Status INT
);
CREATE TABLE RoleModuleRelation (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidModule UNIQUEIDENTIFIER,
    GuidRole UNIQUEIDENTIFIER
);
CREATE TABLE RoleSiteRaletion (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidRole UNIQUEIDENTIFIER,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE SaleConfig (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    SaleStatus INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE SaleCouponInfo (
    AccessMode INT,
    CouponCheckCode NVARCHAR(200),
    CouponCode NVARCHAR(200),
    CouponEnable INT,
    CouponPercent DECIMAL(18,4),
    CouponStatus INT,
    CouponTimeEnd DATETIME,
    CouponTimeStart DATETIME,
    CouponValue DECIMAL(18,4),
    CreateTime DATETIME,
    DiscountType INT,
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Used BIT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE SaleOrderEmailInfo (
    Body NVARCHAR(200),
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    OrderGuid UNIQUEIDENTIFIER,
    OrderType NVARCHAR(200),
    Subject NVARCHAR(200),
    ToEmail NVARCHAR(200)
);
CREATE TABLE SaleOrderInfo (
    Address NVARCHAR(200),
    AdvertiseType INT,
    BonusValue DECIMAL(18,4),
    BrowserLanguage NVARCHAR(200),
    CharacterName NVARCHAR(200),
    Code NVARCHAR(200),
    Comments NVARCHAR(200),
    Country NVARCHAR(200),
    CountryCode NVARCHAR(200),
    CouponCode NVARCHAR(200),
    CreateIP NVARCHAR(200),
    CreateTime DATETIME,
    Email NVARCHAR(200),
    Evaluation NVARCHAR(200),
    ExtendFlags INT,
    ExtendStatus NVARCHAR(200),
    Flag INT,
    FromUrl NVARCHAR(200),
    Fullname NVARCHAR(200),
    GCOrderID INT,
    GameServerCode NVARCHAR(200),
    GameServerID INT,
    GivenValue DECIMAL(18,4),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    IntroducerEmail NVARCHAR(200),
    LocalPriceTime DATETIME,
    LockStatus INT,
    LockUserCode NVARCHAR(200),
    LockUserName NVARCHAR(200),
    OnlineInfo NVARCHAR(200),
    OrderCheckStatus INT,
    OrderRate DECIMAL(18,4),
    OrderRateName NVARCHAR(200),
    OrderType INT,
    OriginMType NVARCHAR(200),
    OriginTotalPrice DECIMAL(18,4),
    OriginalPrice DECIMAL(18,4),
    PayMethod NVARCHAR(200),
    PhoneOne NVARCHAR(200),
    PhoneTwo NVARCHAR(200),
    PlanTime DATETIME,
    PromotionGuid UNIQUEIDENTIFIER,
    PromotionType INT,
    RelationShip NVARCHAR(200),
    ResendGivenValue DECIMAL(18,4),
    ResendNumber DECIMAL(18,4),
    ResendStatus INT,
    SaleTotalPrice DECIMAL(18,4),
    SaleTotalValue DECIMAL(18,4),
    Status INT,
    TranStates INT,
    WebSiteMark NVARCHAR(200),
    HandleUserGuid INT,
    HandleUserName NVARCHAR(200),
    HandleUserCode NVARCHAR(200),
    PayTime DATETIME,
    AutoUpdateTime DATETIME,
    RestStatusTime DATETIME,
    CrmOrderType INT
);
CREATE TABLE SaleOrderLog (
    CreateTime DATETIME,
    CreateUserCode NVARCHAR(200),
    CreateUsername NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidOrder UNIQUEIDENTIFIER,
    LogConetent NVARCHAR(200),
    OrderStatus INT,
    OrderTime DATETIME,
    State INT
);
CREATE TABLE SaleOrderNote (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    NoteContent NVARCHAR(200),
    NoteName NVARCHAR(200),
    NoteType INT
);
CREATE TABLE SaleOrderProduct (
    BonusGuid UNIQUEIDENTIFIER,
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidOrder UNIQUEIDENTIFIER,
    ProductName NVARCHAR(200),
    ProductNumber DECIMAL(18,4),
    ProductPrice DECIMAL(18,4)
);
CREATE TABLE SaleOrderPromotion (
    BonusEnjoy DECIMAL(18,4),
    BonusValues DECIMAL(18,4),
    CouponCode NVARCHAR(200),
    CouponEnjoy DECIMAL(18,4),
    CouponStatus INT,
    CouponValue DECIMAL(18,4),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    SpecialEnjoy DECIMAL(18,4),
    SpecialPrice DECIMAL(18,4),
    SpecialValue DECIMAL(18,4)
);
CREATE TABLE SalePrice (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidProduct UNIQUEIDENTIFIER,
    SaleProductPrice DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE SalePriceRelation (
    CreateTime DATETIME,
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    SiteChild NVARCHAR(200),
    SiteFather NVARCHAR(200),
    SiteRatio DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE SalePriceSpecial (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    SpecialPrice DECIMAL(18,4),
    SpecialStatus INT,
    SpecialValue DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE SaleProductBonus (
    BaseValues DECIMAL(18,4),
    BonusProduct NVARCHAR(200),
    BonusType INT,
    BonusValues DECIMAL(18,4),
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    State INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE SaleProductInfo (
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ProductIndex INT,
    ProductName NVARCHAR(200),
    ProductRatio DECIMAL(18,4),
    ProductStatus INT,
    ProductValue DECIMAL(18,4),
    ServerBonusGuid UNIQUEIDENTIFIER,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE SearchAccountInfo (
    AccountName NVARCHAR(200),
    AccountPassWord NVARCHAR(200),
    AccountStatus INT,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    StatusCount INT
);
CREATE TABLE ServerCodeAccount (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    SearchAccountGuid UNIQUEIDENTIFIER
);
CREATE TABLE StockAccountPartInfo (
    GameAccountPartName NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE StockChannelInfo (
    ChannelPrice DECIMAL(18,4),
    ChannelStatus INT,
    ChannelValue DECIMAL(18,4),
    CharacterName NVARCHAR(200),
    ClientName NVARCHAR(200),
    Comments NVARCHAR(200),
    CreateTime DATETIME,
    CreateUsername NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidClient UNIQUEIDENTIFIER,
    GuidOrder UNIQUEIDENTIFIER,
    LockUserCode NVARCHAR(200),
    LockUserName NVARCHAR(200),
    OrderCode NVARCHAR(200)
);
CREATE TABLE StockGameInfo (
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    LimitBig DECIMAL(18,4),
    LimitSmall DECIMAL(18,4),
    TradeAddress NVARCHAR(200),
    TradeTimeLimit INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE StockGameServerInfo (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    StorageSafeValue DECIMAL(18,4),
    StorageSaveStatus INT,
    StorageSaveValue DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE StockOrderInfo (
    AccountBank NVARCHAR(200),
    AccountCode NVARCHAR(200),
    AccountName NVARCHAR(200),
    BuyType INT,
    CharacterName NVARCHAR(200),
    Code NVARCHAR(200),
    CreateIP NVARCHAR(200),
    CreateTime DATETIME,
    CreateUserName NVARCHAR(200),
    GameAccountNickname NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    GoodsTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidGameAccountPart UNIQUEIDENTIFIER,
    GuidUser UNIQUEIDENTIFIER,
    Linkman NVARCHAR(200),
    LockUserCode NVARCHAR(200),
    LockUserName NVARCHAR(200),
    MSNQQ NVARCHAR(200),
    OrderRate DECIMAL(18,4),
    OrderRateName NVARCHAR(200),
    PayID NVARCHAR(200),
    PayTime DATETIME,
    PhoneOne NVARCHAR(200),
    PhoneTwo NVARCHAR(200),
    PlanTime DATETIME,
    ReadPrice DECIMAL(18,4),
    ReadValue DECIMAL(18,4),
    Remark NVARCHAR(200),
    SaleOrderCode NVARCHAR(200),
    Status INT,
    StockInUserName NVARCHAR(200),
    StockOrderType INT,
    StockTotalPrice DECIMAL(18,4),
    StockTotalValue DECIMAL(18,4),
    TradePwd NVARCHAR(200),
    WebSiteMark NVARCHAR(200),
    WebUserArea NVARCHAR(200),
    WebUserName NVARCHAR(200)
);
CREATE TABLE StockOrderLog (
    CreateTime DATETIME,
    CreateUsercode NVARCHAR(200),
    CreateUsername NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidOrder UNIQUEIDENTIFIER,
    LogContent NVARCHAR(200),
    OrderStatus INT
);
CREATE TABLE StockValuePrice (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    HandPrice DECIMAL(18,4),
    SetStockValue DECIMAL(18,4),
    StockPrice DECIMAL(18,4),
    StockStatus INT,
    StockType INT,
    StockValue DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE StorageCheckInfo (
    CheckTime DATETIME,
    CheckUser NVARCHAR(200),
    Comments NVARCHAR(200),
    CreateTime DATETIME,
    CreateUsername NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidGameAccountPart UNIQUEIDENTIFIER,
    Status INT,
    StorageOldValue DECIMAL(18,4),
    StorageRealValue DECIMAL(18,4),
    vCharacterName NVARCHAR(200)
);
CREATE TABLE StorageHandleLog (
    CreateTime DATETIME,
    CreateUserCode NVARCHAR(200),
    CreateUserName NVARCHAR(200),
    EndTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    LockUserCode NVARCHAR(200),
    LockUserName NVARCHAR(200),
    OrderCode NVARCHAR(200),
    OrderGuid UNIQUEIDENTIFIER,
    OrderTime DATETIME,
    OutValue DECIMAL(18,4),
    StartTime DATETIME,
    Status INT,
    UserName NVARCHAR(200)
);
CREATE TABLE StorageInInfo (
    CreateTime DATETIME,
    CreateUsername NVARCHAR(200),
    FormType INT,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidGameAccountPart UNIQUEIDENTIFIER,
    GuidOrder UNIQUEIDENTIFIER,
    Remark NVARCHAR(200),
    Status INT,
    StockOrderAvg DECIMAL(18,4),
    StorageInAvg DECIMAL(18,4),
    StorageInValue DECIMAL(18,4),
    StorageType INT,
    TradePrice DECIMAL(18,4),
    TradeValue DECIMAL(18,4),
    storageRate DECIMAL(18,4),
    storageRateName NVARCHAR(200)
);
CREATE TABLE StorageOutInfo (
    Comments NVARCHAR(200),
    CreateTime DATETIME,
    CreateUserCode NVARCHAR(200),
    CreateUsername NVARCHAR(200),
    CustomerPrice DECIMAL(18,4),
    FormType INT,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidGameAccountPart UNIQUEIDENTIFIER,
    GuidOrder UNIQUEIDENTIFIER,
    Status INT,
    StorageAvg DECIMAL(18,4),
    StorageType INT,
    TradeValue DECIMAL(18,4)
);
CREATE TABLE SysRemindInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    RemindCreateTime DATETIME,
    RemindDescription NVARCHAR(200),
    RemindTime DATETIME,
    RemindType INT,
    RemindUserGuid UNIQUEIDENTIFIER,
    Status INT,
    TargetCode NVARCHAR(200),
    TargetDeptGuid UNIQUEIDENTIFIER,
    TargetGuid UNIQUEIDENTIFIER,
    UserName NVARCHAR(200)
);
CREATE TABLE SystemMoneyRate (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    MoneyName NVARCHAR(200),
    MoneyRate DECIMAL(18,4),
    MoneyUnit NVARCHAR(200)
);
CREATE TABLE TaskInfo (
    Comment NVARCHAR(200),
    ContactCyc INT,
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ManageName NVARCHAR(200),
    PlayerLevel NVARCHAR(200),
    Status INT,
    TaskColor NVARCHAR(200),
    TaskType INT
);
CREATE TABLE UserGiftsInfo (
    GiftsDescription NVARCHAR(200),
    GiftsImageName NVARCHAR(200),
    GiftsName NVARCHAR(200),
    GiftsType INT,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ImageByte NVARCHAR(200)
);
CREATE TABLE UserRoleRelation (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidRole UNIQUEIDENTIFIER,
    GuidUser UNIQUEIDENTIFIER
);
CREATE TABLE UserSystemInfo (
    CreateTime DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidDept UNIQUEIDENTIFIER,
    Password NVARCHAR(200),
    Status INT,
    UserCode NVARCHAR(200),
    Username NVARCHAR(200)
);
CREATE TABLE UserWebGameServer (
    CreateTime DATETIME,
    GameServerCode NVARCHAR(200),
    GameServerStorageImplementationPrice DECIMAL(18,4),
    GameServerStoragePrice DECIMAL(18,4),
    GameServerStorageRemarks NVARCHAR(200),
    GameServerStorageSlots NVARCHAR(200),
    GameServerStroageValue DECIMAL(18,4),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidUser UNIQUEIDENTIFIER,
    UserName NVARCHAR(200),
    UserType INT
);
CREATE TABLE UserWebInfo (
    AccountBand NVARCHAR(200),
    AccountCode NVARCHAR(200),
    AccountName NVARCHAR(200),
    Address NVARCHAR(200),
    BirthdayTime DATETIME,
    City NVARCHAR(200),
    CommanyName NVARCHAR(200),
    Comments NVARCHAR(200),
    Country NVARCHAR(200),
    Email NVARCHAR(200),
    FeastDay DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidUser UNIQUEIDENTIFIER,
    LinkMan NVARCHAR(200),
    MSNQQ NVARCHAR(200),
    PhoneOne NVARCHAR(200),
    PhoneTwo NVARCHAR(200),
    Province NVARCHAR(200),
    UserLevel NVARCHAR(200),
    ZipCode NVARCHAR(200)
);
CREATE TABLE UserWebLogin (
    CreateTime DATETIME,
    Fullname NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Integral INT,
    LoginCount INT,
    Password NVARCHAR(200),
    Status INT,
    UserLevel NVARCHAR(200),
    UserType INT,
    Username NVARCHAR(200),
    WebSiteMark NVARCHAR(200),
    lastLogiinIp NVARCHAR(200),
    lastLoginTime DATETIME
);
CREATE VIEW ViewSaleHistoryOrder AS
    SELECT o.Guid, o.Code, o.BrowserLanguage, o.CreateIP, o.Email, o.GameServerCode, o.OrderRate, o.PhoneOne, o.SaleTotalPrice, o.SaleTotalValue,
        (SELECT SUM(p.Price) FROM PaymentPaypal p WHERE p.GuidOrder = o.Guid) AS Price
    FROM SaleOrderInfo o;
CREATE VIEW ViewStockOrderInfo AS SELECT o.*, i.Comments FROM StockOrderInfo o LEFT JOIN UserWebInfo i ON i.GuidUser = o.GuidUser;
CREATE TABLE WOWAccountInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY
);
CREATE TABLE WebSiteBaseInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    InfoContent NVARCHAR(200),
    InfoIndex INT,
    InfoName NVARCHAR(200),
    WebSiteMark NVARCHAR(200),
    infoType INT
);
CREATE TABLE WebSiteCDK (
    CDKName NVARCHAR(200),
    CDKPrice DECIMAL(18,4),
    CDKTYPE UNIQUEIDENTIFIER,
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE WebSiteCDKType (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    TypeCode NVARCHAR(200),
    TypeName NVARCHAR(200)
);
CREATE TABLE WebSiteFeedback (
    CreateIP NVARCHAR(200),
    CreateTime DATETIME,
    FeedbackContent NVARCHAR(200),
    FeedbackName NVARCHAR(200),
    FeedbackPost NVARCHAR(200),
    FeedbackReturn NVARCHAR(200),
    FeedbackReturnContent NVARCHAR(200),
    FeedbackUsername NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidUserWeb UNIQUEIDENTIFIER,
    WebSiteMark NVARCHAR(200),
    WebUserName NVARCHAR(200)
);
CREATE TABLE WebSiteFlowStats (
    FlowValue DECIMAL(18,4),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    OperatorName NVARCHAR(200),
    TimePoint DATETIME,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE WebSiteGame (
    GameCode NVARCHAR(200),
    GameSummary NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ShowIndex INT,
    SiteTypeStatus INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE WebSiteGuestInfo (
    CreateTime DATETIME,
    Date DATETIME,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    VisitorsCount INT,
    VisitorsIPCount INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE WebSiteInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidManage UNIQUEIDENTIFIER,
    SiteDomain NVARCHAR(200),
    SiteMark NVARCHAR(200),
    SiteMoney NVARCHAR(200),
    SiteName NVARCHAR(200),
    SiteStatus INT,
    SiteType INT
);
CREATE TABLE WebSiteNewsInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    NewsContent NVARCHAR(200),
    NewsStatus INT,
    NewsTime DATETIME,
    NewsTitle NVARCHAR(200),
    NewsType NVARCHAR(200),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE WebSiteNewsType (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    TypeCode NVARCHAR(200),
    TypeName NVARCHAR(200),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE WebSiteQQ (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    QQName NVARCHAR(200),
    QQNumber NVARCHAR(200),
    QQSort INT,
    QQType UNIQUEIDENTIFIER,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE WebSiteQQType (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    QQTypeCode NVARCHAR(200),
    QQTypeName NVARCHAR(200)
);
CREATE TABLE WebSiteScript (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    WebSiteCode NVARCHAR(200),
    WebSiteMark NVARCHAR(200),
    WebSiteName NVARCHAR(200),
    WebSiteType NVARCHAR(200),
    WebSiteTypeName NVARCHAR(200),
    webSiteRemark NVARCHAR(200)
);
CREATE TABLE WebSiteVoteInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Status INT,
    VoteItem INT,
    VoteTitle NVARCHAR(200),
    VoteType INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE WebSiteVoteResult (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidVote UNIQUEIDENTIFIER,
    VoteResult INT,
    voteContent NVARCHAR(200)
);
-- CRM
CREATE TABLE ManageGroup (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GroupName NVARCHAR(200)
);
CREATE TABLE VisitCheckInfo (
    Pid INT PRIMARY KEY,
    Checked INT,
    CheckerName NVARCHAR(200),
    CreateTime DATETIME,
    CurrentUserGuid UNIQUEIDENTIFIER,
    ManagerName NVARCHAR(200),
    OperatorName NVARCHAR(200),
    PassedTime DATETIME,
    Picture BLOB,
    PlayerGuid UNIQUEIDENTIFIER,
    ResendUserGuid UNIQUEIDENTIFIER,
    ResendUserName NVARCHAR(200),
    Status INT,
    Summary NVARCHAR(200),
    Type INT
);
-- Stock
CREATE TABLE AccountBankInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY
);
CREATE TABLE GoldCheckLog (
    CheckNum DECIMAL(18,4),
    CreateTime DATETIME,
    GameServer NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    OperationUser NVARCHAR(200),
    OrderCode NVARCHAR(200),
    OrderGoldNum DECIMAL(18,4),
    Yielder NVARCHAR(200)
);
CREATE TABLE GoldMinAndMaxPrice (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    MaxPrice DECIMAL(18,4),
    MinPrice DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE MissionGameServerConfig (
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    MissionGuid UNIQUEIDENTIFIER,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE PeerWebSite (
    PGuid UNIQUEIDENTIFIER PRIMARY KEY,
    SiteName NVARCHAR(200),
    SiteUrl NVARCHAR(200)
);
CREATE TABLE StockPriceHistory (
    CreateTime DATETIME,
    GameServerCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    StockPrice DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE UserWebInfoStorageDB (
    Guid UNIQUEIDENTIFIER PRIMARY KEY
);
-- Stock-outs with their sale order: MustPayMoney is the order's price before and FactPayMoney after
-- discounts; a stock-out's share of them is its part of the order's gold, or its quantity at the
-- wholesale CustomerPrice when one is set; its cost is its quantity at the average stock price.
CREATE VIEW ViewOutStorageListTable AS
SELECT o.Guid, o.GuidOrder, o.GuidGameAccountPart, o.Status, o.CreateTime AS StorageOutTime, o.CreateUsername AS UserName,
    o.CreateUserCode, o.TradeValue AS OutStorageSum, p.CharacterName, p.GameServerCode, substr(p.GameServerCode, 1, 3) AS GameCode,
    s.WebSiteMark, s.Code AS SaleOrderCode, s.CreateTime AS SaleOrderTime, s.Status AS OrderStatus, s.OrderType, s.Fullname AS Company,
    s.SaleTotalValue, s.GivenValue, s.BonusValue, s.OriginTotalPrice AS MustPayMoney, s.SaleTotalPrice AS FactPayMoney,
    s.OrderRateName AS storageRateName, o.TradeValue * o.StorageAvg AS OutStorageCost,
    s.OriginTotalPrice * o.TradeValue / NULLIF(s.SaleTotalValue, 0) AS OutStorageMustRateMoney, f.Money AS OutStorageFactRateMoney,
    f.Money - o.TradeValue * o.StorageAvg AS OutStorageProfit, (f.Money - o.TradeValue * o.StorageAvg) * 100 / NULLIF(f.Money, 0) AS OutStorageProfitRate
FROM StorageOutInfo o
    LEFT JOIN GameAccountPartInfo p ON p.Guid = o.GuidGameAccountPart
    LEFT JOIN SaleOrderInfo s ON s.Guid = o.GuidOrder
    LEFT JOIN (SELECT x.Guid, CASE WHEN x.CustomerPrice > 0 THEN x.TradeValue * x.CustomerPrice
        ELSE y.SaleTotalPrice * x.TradeValue / NULLIF(y.SaleTotalValue, 0) END AS Money
        FROM StorageOutInfo x LEFT JOIN SaleOrderInfo y ON y.Guid = x.GuidOrder) f ON f.Guid = o.Guid;
-- PL
CREATE TABLE PLCouponInfo (
    CouponCode NVARCHAR(200),
    CouponEnable INT,
    CouponPercent DECIMAL(18,4),
    CouponTimeEnd DATETIME,
    CouponTimeStart DATETIME,
    CouponType INT,
    CreateTime DATETIME,
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    IsUsed INT,
    RateType INT,
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE PLOrderPromotion (
    CouponGuid UNIQUEIDENTIFIER,
    CouponType INT,
    GuidOrder UNIQUEIDENTIFIER PRIMARY KEY
);
CREATE TABLE PLRecordData (
    ADRate DECIMAL(18,4),
    CBPrice DECIMAL(18,4),
    EffectTime DATETIME,
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    OperateUserName NVARCHAR(200),
    PLCost DECIMAL(18,4),
    REFUNDCost DECIMAL(18,4),
    REFUNDPrice DECIMAL(18,4),
    Regulate DECIMAL(18,4),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE PLItemConfig (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuidItem UNIQUEIDENTIFIER,
    ItemIndex INT,
    ItemType INT
);
CREATE TABLE EmailTemplates (
    Email NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    OrderCode NVARCHAR(200)
);
-- a studio's client order with the power-leveling order it belongs to
CREATE VIEW ViewPLClientOrderInfo AS
SELECT c.AccountPassword, c.AccountUserCode, c.CreateTime AS AssignTime, o.CharacterLevel, o.CharacterName,
    o.CharacterProfession, c.ClientBeginTime, c.ClientComments, c.ClientEndTime, o.ClientIP, c.ClientLimitTime,
    c.Guid AS ClientOrderGuid, c.Status AS ClientOrderStatus, c.ClientPrice, c.ClientReport, c.ClientTime,
    c.ClientUserName, o.Code, o.Comments, o.CreateTime, o.Email, o.Flag, o.GameServerCode, c.Grade, o.Guid,
    c.GuidClient, c.GuidProducts, c.ItemContent, c.ClientTime AS LocalPriceTime, c.OrderCode, o.OrderContent,
    o.OrderFlag, o.OrderGrade, o.OrderZone, c.OtherPrice, o.PayMethod, c.PaymentPrice, o.PlayerBeginTime,
    o.PlayerEndTime, o.PlayerFullname, o.Status, o.SysUserCode, o.SysUserName, o.TotalPrice, o.WebSiteMark
FROM PLOrderClient c JOIN PLOrderInfo o ON o.Guid = c.GuidOrder;
-- Sale
CREATE TABLE OldSaleOrderInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Code NVARCHAR(200),
    OnlyCode NVARCHAR(200),
    WebSiteMark NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    Email NVARCHAR(200),
    Fullname NVARCHAR(200),
    USAPhone NVARCHAR(200),
    ETCPhone NVARCHAR(200),
    PayMethod NVARCHAR(200),
    Comments NVARCHAR(200),
    CharacterName NVARCHAR(200),
    SaleValue DECIMAL(18,4),
    TotalPrice DECIMAL(18,4),
    BonusValue DECIMAL(18,4),
    GivenValue DECIMAL(18,4),
    Status INT,
    CreateTime DATETIME,
    CreateIP NVARCHAR(200),
    IELanguage NVARCHAR(200),
    FromeUrl NVARCHAR(200),
    PriceId NVARCHAR(200),
    Price DECIMAL(18,4),
    Handling DECIMAL(18,4),
    PriceTime DATETIME,
    PriceStatus NVARCHAR(200),
    PriceEmail NVARCHAR(200),
    PriceIP NVARCHAR(200),
    PriceCountry NVARCHAR(200),
    PricePhone NVARCHAR(200),
    PriceFax NVARCHAR(200),
    PriceZipCode NVARCHAR(200),
    PriceAddress NVARCHAR(200),
    PriceEmailChecked INT,
    PriceAdminTime DATETIME,
    PriceAdminUsername NVARCHAR(200),
    CheckAdminUsername NVARCHAR(200),
    StorageTime DATETIME,
    StorageAdminUsername NVARCHAR(200),
    ErrorTime DATETIME,
    ErrorAdminUsername NVARCHAR(200),
    ChargeBackTime DATETIME,
    ChargeBackAdminUsername NVARCHAR(200),
    RefundAdminUsername NVARCHAR(200),
    RefundPrice DECIMAL(18,4),
    IsResend INT,
    ResendNumber DECIMAL(18,4),
    LockTime DATETIME,
    LockAdminUsername NVARCHAR(200)
);
CREATE TABLE OldSaleOrderLog (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    SaleOrderGuid UNIQUEIDENTIFIER,
    OrderTime DATETIME,
    CreateTime DATETIME,
    CreateAdminUsername NVARCHAR(200),
    "text" NVARCHAR(200)
);
CREATE TABLE OldSaleOrderProduct (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    SaleOrderGuid UNIQUEIDENTIFIER,
    "name" NVARCHAR(200),
    Amount DECIMAL(18,4),
    Number DECIMAL(18,4)
);
CREATE TABLE SaleGoldPriceConfig (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Name NVARCHAR(200),
    Expression NVARCHAR(200),
    NoExpression NVARCHAR(200),
    Flag INT,
    PriceRate DECIMAL(18,4),
    Remark NVARCHAR(200),
    WebSiteMark NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    Priority INT,
    PriorityPriceType INT
);
-- Account
CREATE TABLE AccountIndexInfo (
    AccountGuid UNIQUEIDENTIFIER,
    AccountIndex INT,
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    WebSiteGuid UNIQUEIDENTIFIER
);
CREATE TABLE AccountRecordData (
    ADRate DECIMAL(18,4),
    CBPrice DECIMAL(18,4),
    CreateTime DATETIME,
    CreateUser NVARCHAR(200),
    EffectTime DATETIME,
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY
);
CREATE TABLE AccountRentPriceInfo (
    AccountGuid UNIQUEIDENTIFIER,
    Days INT,
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Price DECIMAL(18,4)
);
CREATE TABLE AccountSite (
    WebSiteGuid NVARCHAR(200) PRIMARY KEY
);
CREATE TABLE AccountType (
    EndLevel INT,
    EndPrice DECIMAL(18,4),
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    HotImageUrl NVARCHAR(200),
    Ishot NVARCHAR(200),
    Name NVARCHAR(200),
    Num INT,
    StartLevel INT,
    StartPrice DECIMAL(18,4),
    "Text" NVARCHAR(200),
    WebSite NVARCHAR(200)
);
CREATE TABLE ItemAdmin (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Password NVARCHAR(200),
    UserName NVARCHAR(200)
);
CREATE TABLE ItemOrderProduct (
    Number INT,
    OrderGuid UNIQUEIDENTIFIER,
    ProductGuid UNIQUEIDENTIFIER
);
CREATE TABLE ItemTypeInfo (
    GameCode NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    TypeName NVARCHAR(200)
);
-- Sys
CREATE TABLE SysUserLoginCheck (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    UserInfoGuid UNIQUEIDENTIFIER,
    LastLoginTime DATETIME,
    LoginIP NVARCHAR(200),
    LoginCount INT,
    LatestUpdatePwdTime DATETIME,
    Remark NVARCHAR(200)
);
CREATE VIEW ViewUserRoleRelation AS
    SELECT u.CreateTime, u.GuidDept, u.Password, r.Guid AS RoleGuid, r.RoleName, u.Status, u.UserCode, u.Guid AS UserGuid, u.Username
    FROM UserRoleRelation x JOIN UserSystemInfo u ON u.Guid = x.GuidUser JOIN RoleInfo r ON r.Guid = x.GuidRole;
CREATE VIEW ViewRoleGameServerRelation AS
    SELECT x.Guid, x.GuidRole AS RoleGuid, r.RoleName, x.GameServerCode FROM RoleGameServerRelation x JOIN RoleInfo r ON r.Guid = x.GuidRole;
CREATE VIEW ViewRoleSiteRaletion AS
    SELECT x.Guid, x.GuidRole AS RoleGuid, r.RoleName, x.WebSiteMark FROM RoleSiteRaletion x JOIN RoleInfo r ON r.Guid = x.GuidRole;
CREATE TABLE DealerInfo (
    AccountBand NVARCHAR(200),
    AccountCode NVARCHAR(200),
    AccountName NVARCHAR(200),
    Address NVARCHAR(200),
    BirthdayTime DATETIME,
    Booker NVARCHAR(200),
    City NVARCHAR(200),
    CommanyName NVARCHAR(200),
    Comments NVARCHAR(200),
    Country NVARCHAR(200),
    CreateTime DATETIME,
    Email NVARCHAR(200),
    FeastDay DATETIME,
    Fullname NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Integral INT,
    lastLogiinIp NVARCHAR(200),
    lastLoginTime DATETIME,
    LinkMan NVARCHAR(200),
    LoginCount INT,
    MSNQQ NVARCHAR(200),
    Password NVARCHAR(200),
    PhoneOne NVARCHAR(200),
    PhoneTwo NVARCHAR(200),
    Province NVARCHAR(200),
    Status INT,
    UserLevel NVARCHAR(200),
    Username NVARCHAR(200),
    UserType INT,
    WebSiteMark NVARCHAR(200),
    ZipCode NVARCHAR(200)
);
CREATE TABLE EmailServices (
    FromEmail NVARCHAR(200),
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Password NVARCHAR(200),
    SmtpPort INT,
    SmtpServer NVARCHAR(200),
    UserName NVARCHAR(200),
    WebSiteMark NVARCHAR(200)
);
CREATE TABLE DeptReportCost (
    F_Cost DECIMAL(18,4),
    F_CreateTime DATETIME,
    F_DeptName NVARCHAR(200),
    F_GameServerCode NVARCHAR(200),
    F_Guid UNIQUEIDENTIFIER PRIMARY KEY,
    F_Remark NVARCHAR(200),
    F_WebSiteMark NVARCHAR(200)
);
CREATE TABLE WebSiteManage (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    SiteManageCode NVARCHAR(200),
    SiteManageName NVARCHAR(200)
);
CREATE TABLE StockUserGameLevel (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GUserInfoGuid UNIQUEIDENTIFIER,
    GameLevelName NVARCHAR(200)
);
CREATE TABLE B2BAdjustedData (
    GameServerCode NVARCHAR(200) PRIMARY KEY,
    AdjustedValue DECIMAL(18,4),
    CreateTime DATETIME
);
CREATE VIEW ViewSiteGameInfo AS
    SELECT w.GameCode, g.GameCoinMark, g.GameCoinUnit, g.Guid AS GameGuid, g.GameIndex, g.GameNameMain, g.GameNameMicro, g.GameNameOther, g.GameStatus,
        w.GameSummary, w.Guid, w.SiteTypeStatus, w.WebSiteMark
    FROM WebSiteGame w JOIN GameInfo g ON g.Code = w.GameCode;
CREATE VIEW ViewWebUserInfo AS
    SELECT i.AccountBand, i.AccountCode, i.AccountName, i.Address, i.BirthdayTime, i.City, i.CommanyName, i.Comments, i.Country, l.CreateTime, i.Email,
        l.Fullname, l.Integral, l.lastLogiinIp, l.lastLoginTime, i.LinkMan, l.LoginCount, i.MSNQQ, l.Password, i.PhoneOne, i.PhoneTwo, i.Province, l.Status,
        i.Guid AS UserInfoGuid, l.Guid AS UserLoginGuid, l.UserLevel, l.UserType, l.Username, l.WebSiteMark, i.ZipCode
    FROM UserWebLogin l LEFT JOIN UserWebInfo i ON i.GuidUser = l.Guid;

CREATE TABLE GameAdvertisingInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    "Date" DATETIME,
    WebSiteMark NVARCHAR(200),
    GameCode NVARCHAR(200),
    ADType INT,
    ADSecondType INT,
    COS INT,
    Advertising DECIMAL(18,4),
    ADClicks INT,
    GameVisits INT,
    CreateTime DATETIME
);
CREATE TABLE WebSiteGuestLog (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GuestGuid UNIQUEIDENTIFIER,
    LogContent NVARCHAR(200),
    OperatorUserCode NVARCHAR(200),
    OperatorUserName NVARCHAR(200),
    CreateTime DATETIME
);
CREATE TABLE SaleGoldPriceSet (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    Name NVARCHAR(200),
    Type INT,
    WebsiteMark NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    CreateTime DATETIME
);
CREATE TABLE SalePriceConfig (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ConfigGuid UNIQUEIDENTIFIER,
    GuidProduct UNIQUEIDENTIFIER,
    SaleProductPrice DECIMAL(18,4)
);
CREATE TABLE GoldSalePriceUpdateLog (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    WebSiteMark NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    OldPrice DECIMAL(18,4),
    NewPrice DECIMAL(18,4),
    OperateUserName NVARCHAR(200),
    CreateTime DATETIME
);
CREATE TABLE SalePrice2 (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ConfigGuid UNIQUEIDENTIFIER,
    GuidProduct UNIQUEIDENTIFIER,
    WebSiteMark NVARCHAR(200),
    GameServerCode NVARCHAR(200),
    SaleProductPrice DECIMAL(18,4)
);
CREATE TABLE SaleGoldConfigGiftInfo (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    ConfigGuid UNIQUEIDENTIFIER,
    ProductGuid UNIQUEIDENTIFIER,
    GiftValue DECIMAL(18,4)
);
CREATE TABLE GameServerAutoBuy (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    GameServerCode NVARCHAR(200),
    Flag INT
);
CREATE TABLE B2BPriceSet (
    Guid UNIQUEIDENTIFIER PRIMARY KEY,
    UserGuid UNIQUEIDENTIFIER,
    GameServerCode NVARCHAR(200),
    PriceConfig DECIMAL(18,4)
);
