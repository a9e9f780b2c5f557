-- Goals (MIS). Goals are made by pages outside this program (AddTarget.aspx); the pages here read them.
-- ZL_Mis: the goals page reads a child's progress as column 2 (Rate) and its status as column 7
-- (Status, 2 = finished): keep that column order. Type: 1 personal, 2 team (the search box).
CREATE TABLE ZL_Mis (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Title NVARCHAR(255) NOT NULL DEFAULT '',
    Rate INT NOT NULL DEFAULT 0,
    ParentID INT NOT NULL DEFAULT 0,
    Inputer NVARCHAR(50) NOT NULL DEFAULT '',
    Joiner NVARCHAR(255) NOT NULL DEFAULT '',
    Pic NVARCHAR(255) NOT NULL DEFAULT '',
    Status INT NOT NULL DEFAULT 0,
    Type INT NOT NULL DEFAULT 1,
    ComTime DATETIME DEFAULT GETDATE(),
    limitTime DATETIME,
    Content NTEXT
)
GO
-- a goal's entries: Type 4 memo, 5 plan, 7 project file, 8 mail; MID is the goal (0: not attached yet)
CREATE TABLE ZL_MisInfo (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    MID INT NOT NULL DEFAULT 0,
    Type INT NOT NULL DEFAULT 4,
    Title NVARCHAR(255) NOT NULL DEFAULT '',
    Content NTEXT,
    Inputer NVARCHAR(50) NOT NULL DEFAULT '',
    CreateTime DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE ZL_MisApproval (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    MID INT NOT NULL DEFAULT 0,
    Inputer NVARCHAR(50) NOT NULL DEFAULT '',
    Result NVARCHAR(50) NOT NULL DEFAULT '',
    Content NTEXT,
    ApprovalTime DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE ZL_MisMail (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    MID INT NOT NULL DEFAULT 0,
    UserID INT NOT NULL DEFAULT 0,
    Title NVARCHAR(255) NOT NULL DEFAULT '',
    Receiver NVARCHAR(255) NOT NULL DEFAULT '',
    Content NTEXT,
    SendTime DATETIME DEFAULT GETDATE()
)
GO
