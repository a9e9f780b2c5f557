-- Mailing list (addresses and their types) and the mail templates of bulk mail.
CREATE TABLE ZL_MailType (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    TypeName NVARCHAR(50) NOT NULL
)
GO
CREATE TABLE ZL_MailReceive (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    ReEmail NVARCHAR(255) NOT NULL,
    Type INT NOT NULL DEFAULT 0,
    FromName NVARCHAR(50) NOT NULL DEFAULT '',
    CreateTime DATETIME DEFAULT GETDATE()
)
GO
CREATE TABLE ZL_MailTemp (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    TempName NVARCHAR(100) NOT NULL,
    Content NTEXT
)
GO
