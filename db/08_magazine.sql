-- Members' e-magazines: pictures and FileName.xml live in the folder Url
-- (ClientBin/Magazine/<UserID>/<MagName>, relative to the site).
CREATE TABLE ZL_UserMagazine (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    UserID INT NOT NULL DEFAULT 0,
    MagName NVARCHAR(255) NOT NULL DEFAULT '',
    MagPic NVARCHAR(255) NOT NULL DEFAULT '',
    Synopsis NTEXT,
    CreatTime DATETIME DEFAULT GETDATE(),
    Url NVARCHAR(255) NOT NULL DEFAULT '',
    MusicUrl NVARCHAR(255) NOT NULL DEFAULT '',
    IsOpen INT NOT NULL DEFAULT 1,
    Backgroud NVARCHAR(255) NOT NULL DEFAULT '',
    IsRepeat INT NOT NULL DEFAULT 0,
    Magclass NVARCHAR(255) NOT NULL DEFAULT ''
)
GO
