-- Member money: history, managed funds and their bonuses, cash and exchange requests, groups, units, pay platforms.
CREATE TABLE ZL_User_ExpHis (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    UserID INT NOT NULL DEFAULT 0,
    score INT NOT NULL DEFAULT 0,
    detail NVARCHAR(500) NOT NULL DEFAULT '',
    ScoreType INT NOT NULL DEFAULT 0,
    Operator INT NOT NULL DEFAULT 0,
    HisTime DATETIME DEFAULT GETDATE()
)
GO
-- MyType 1 balance, 2 present (BindID = its balance deposit); MyState 0 open, -1 withdrawn or void
CREATE TABLE ZL_Deposit (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    MyType INT NOT NULL DEFAULT 1,
    Money MONEY NOT NULL DEFAULT 0,
    UserID INT NOT NULL,
    UserName NVARCHAR(50) NOT NULL DEFAULT '',
    BonusPer FLOAT NOT NULL DEFAULT 0,
    Remark NVARCHAR(500) NOT NULL DEFAULT '',
    BindID INT NOT NULL DEFAULT 0,
    MyState INT NOT NULL DEFAULT 0,
    CDate DATETIME DEFAULT GETDATE()
)
GO
-- bonus rows of the deposits; MyStatus 1 = paid
CREATE TABLE ZL_C_fhmx (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    UserID INT NOT NULL,
    DepID INT NOT NULL DEFAULT 0,
    Money MONEY NOT NULL DEFAULT 0,
    MyStatus INT NOT NULL DEFAULT 1,
    Remark NVARCHAR(500) NOT NULL DEFAULT '',
    CDate DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE ZL_Cash (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    UserID INT NOT NULL,
    Money MONEY NOT NULL DEFAULT 0,
    YName NVARCHAR(50) NOT NULL DEFAULT '',
    Account NVARCHAR(100) NOT NULL DEFAULT '',
    Bank NVARCHAR(100) NOT NULL DEFAULT '',
    PeopleName NVARCHAR(50) NOT NULL DEFAULT '',
    Remark NVARCHAR(500) NOT NULL DEFAULT '',
    Status INT NOT NULL DEFAULT 0,
    CDate DATETIME DEFAULT GETDATE()
)
GO
-- MType 0 managed funds, 1 group upgrade
CREATE TABLE ZL_User_Consume (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    UserID INT NOT NULL,
    PUserID INT NOT NULL DEFAULT 0,
    AMount MONEY NOT NULL DEFAULT 0,
    Detail NVARCHAR(500) NOT NULL DEFAULT '',
    BindID INT NOT NULL DEFAULT 0,
    MType INT NOT NULL DEFAULT 0,
    CDate DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE ZL_Temp (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    UserID INT NOT NULL,
    UseType INT NOT NULL DEFAULT 0,
    Str1 NVARCHAR(500) NOT NULL DEFAULT '',
    Str2 NVARCHAR(500) NOT NULL DEFAULT '',
    Str3 NVARCHAR(500) NOT NULL DEFAULT '',
    Describe NVARCHAR(500) NOT NULL DEFAULT '',
    CDate DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE ZL_Group (
    GroupID INT IDENTITY(1,1) PRIMARY KEY,
    GroupName NVARCHAR(50) NOT NULL,
    UpSIcon FLOAT NOT NULL DEFAULT 0,
    UpGradeMoney FLOAT NOT NULL DEFAULT 0,
    UpPoint FLOAT NOT NULL DEFAULT 0
)
GO
INSERT INTO ZL_Group (GroupName) VALUES ('客户')
GO
INSERT INTO ZL_Group (GroupName) VALUES ('经理')
GO
INSERT INTO ZL_Group (GroupName) VALUES ('总监')
GO
INSERT INTO ZL_Group (GroupName) VALUES ('总裁')
GO
INSERT INTO ZL_Group (GroupName) VALUES ('股东')
GO
-- spread units: UserID spread ChildID, a new manager, while in group GroupID
CREATE TABLE ZL_Ex_UnitWhere (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    UserID INT NOT NULL,
    ChildID INT NOT NULL DEFAULT 0,
    GroupID INT NOT NULL DEFAULT 0,
    IsSpread BIT NOT NULL DEFAULT 1,
    CDate DATETIME DEFAULT GETDATE()
)
GO
-- weekly unit rows: the member's own and his children's consume of the week
CREATE TABLE ZL_User_UnitWeek (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    UserID INT NOT NULL,
    AMount MONEY NOT NULL DEFAULT 0,
    ChildAMount MONEY NOT NULL DEFAULT 0,
    CDate DATETIME DEFAULT GETDATE()
)
GO
-- promotion bonuses: UserID was paid Money for ChildID's upgrade to GroupID
CREATE TABLE ZL_User_PromoBonus (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    UserID INT NOT NULL,
    ChildID INT NOT NULL DEFAULT 0,
    ChildName NVARCHAR(50) NOT NULL DEFAULT '',
    GroupID INT NOT NULL DEFAULT 0,
    Money MONEY NOT NULL DEFAULT 0,
    CDate DATETIME DEFAULT GETDATE()
)
GO
-- PayClass 22 智付 (/PayOnline/OrderPay.aspx), 24 中鸿信支付
CREATE TABLE ZL_PayPlat (
    PayPlatID INT IDENTITY(1,1) PRIMARY KEY,
    PayPlatName NVARCHAR(50) NOT NULL,
    PayClass INT NOT NULL,
    IsDefault BIT NOT NULL DEFAULT 0
)
GO
INSERT INTO ZL_PayPlat (PayPlatName, PayClass, IsDefault) VALUES ('智付', 22, 1)
GO
-- a member with a parent left group 1: the parent (in group @gid) has spread a new manager
CREATE PROCEDURE P_NewManage @uid INT, @gid INT AS BEGIN
INSERT INTO ZL_Ex_UnitWhere (UserID, ChildID, GroupID, IsSpread) SELECT CAST(ParentUserID AS INT), UserID, @gid, 1 FROM ZL_User WHERE UserID = @uid;
END
GO
-- pays the parent of member @uid 10% of the member's new group's price as a promotion bonus
CREATE PROCEDURE P_UserRecommend @uid INT AS BEGIN
INSERT INTO ZL_User_PromoBonus (UserID, ChildID, ChildName, GroupID, Money) SELECT CAST(U.ParentUserID AS INT), U.UserID, U.UserName, U.GroupID, G.UpGradeMoney * 0.1 FROM ZL_User U INNER JOIN ZL_Group G ON G.GroupID = U.GroupID WHERE U.UserID = @uid;
INSERT INTO ZL_User_ExpHis (UserID, score, detail, ScoreType) SELECT CAST(U.ParentUserID AS INT), G.UpGradeMoney * 0.1, '推荐奖', 1 FROM ZL_User U INNER JOIN ZL_Group G ON G.GroupID = U.GroupID WHERE U.UserID = @uid;
UPDATE ZL_User SET Purse = Purse + (SELECT G.UpGradeMoney * 0.1 FROM ZL_User U INNER JOIN ZL_Group G ON G.GroupID = U.GroupID WHERE U.UserID = @uid) WHERE UserID = (SELECT CAST(ParentUserID AS INT) FROM ZL_User WHERE UserID = @uid);
END
GO
