-- EvreTix schema: members, administrators and their roles.
-- The stand-in runs every db/*.sql in name order into a new database; one file per area.
-- Passwords are kept as lower-case hex MD5 of their UTF-8 text.
CREATE TABLE ZL_User (
    UserID INT IDENTITY(1,1) PRIMARY KEY,
    UserName NVARCHAR(50) NOT NULL,
    UserPwd NVARCHAR(64) NOT NULL,
    Email NVARCHAR(100) NOT NULL DEFAULT '',
    GroupID INT NOT NULL DEFAULT 1,
    Purse FLOAT NOT NULL DEFAULT 0,
    SilverCoin FLOAT NOT NULL DEFAULT 0,
    UserExp FLOAT NOT NULL DEFAULT 0,
    UserPoint FLOAT NOT NULL DEFAULT 0,
    BonusLine INT NOT NULL DEFAULT 0,
    ParentUserID NVARCHAR(50) NOT NULL DEFAULT '0',
    RegTime DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE ZL_Role (
    RoleID INT IDENTITY(1,1) PRIMARY KEY,
    RoleName NVARCHAR(50) NOT NULL,
    model NVARCHAR(MAX) NOT NULL DEFAULT '',
    adManage NVARCHAR(MAX) NOT NULL DEFAULT '',
    adzone NVARCHAR(MAX) NOT NULL DEFAULT ''
)
GO
CREATE TABLE ZL_Manager (
    AdminID INT IDENTITY(1,1) PRIMARY KEY,
    AdminName NVARCHAR(50) NOT NULL,
    AdminPassword NVARCHAR(64) NOT NULL,
    AdminRole INT NOT NULL DEFAULT 1
)
GO
INSERT INTO ZL_Role (RoleName, model, adManage, adzone) VALUES ('超级管理员', 'EmailManage', 'ADManage', 'ADManage')
GO
-- the administrator: admin / EvreTix@2026
INSERT INTO ZL_Manager (AdminName, AdminPassword, AdminRole) VALUES ('admin', 'dd138dbd42646440d557532f06d29cfa', 1)
GO
