-- Flex designer: products, their template classes, gift templates, template pages and the pictures of page elements.
CREATE TABLE ZL_MuProduct (
    p_ID INT IDENTITY(1,1) PRIMARY KEY,
    p_Name NVARCHAR(100) NOT NULL,
    p_num INT NOT NULL DEFAULT 0,
    p_Type INT NOT NULL DEFAULT 1,
    p_IspageTemplate INT NOT NULL DEFAULT 0,
    p_info NVARCHAR(MAX) NOT NULL DEFAULT '',
    p_DoublePage INT NOT NULL DEFAULT 1
)
GO
CREATE TABLE ZL_MuClass (
    cl_ID INT IDENTITY(1,1) PRIMARY KEY,
    cl_Name NVARCHAR(100) NOT NULL,
    cl_Num INT NOT NULL DEFAULT 0,
    cl_PClass INT NOT NULL DEFAULT 0,
    cl_GuiGe NVARCHAR(50) NOT NULL DEFAULT '',
    cl_Paiban INT NOT NULL DEFAULT 0,
    cl_Class NVARCHAR(50) NOT NULL DEFAULT ''
)
GO
-- Mu_Guige: the template's size, "height|width"
CREATE TABLE ZL_MuTemp (
    Mu_ID INT IDENTITY(1,1) PRIMARY KEY,
    Mu_Title NVARCHAR(100) NOT NULL,
    Mu_Num INT NOT NULL DEFAULT 0,
    Mu_Class INT NOT NULL DEFAULT 0,
    Mu_PClass INT NOT NULL DEFAULT 0,
    Mu_Guige NVARCHAR(50) NOT NULL DEFAULT ''
)
GO
-- U_PageUrl: "picture1|picture2" under the upload folder; U_Xml: items + {xml_content} + the editor's html
CREATE TABLE ZL_MuPage (
    U_PageID INT IDENTITY(1,1) PRIMARY KEY,
    U_Class INT NOT NULL DEFAULT 0,
    U_Pagenum INT NOT NULL DEFAULT 0,
    U_PageUrl NVARCHAR(500) NOT NULL DEFAULT '',
    U_PClass INT NOT NULL DEFAULT 0,
    U_Tid INT NOT NULL DEFAULT 0,
    U_Xml NVARCHAR(MAX) NOT NULL DEFAULT ''
)
GO
CREATE TABLE ZL_MuPic (
    p_ID INT IDENTITY(1,1) PRIMARY KEY,
    p_pic1 NVARCHAR(500) NOT NULL DEFAULT '',
    p_pic2 NVARCHAR(500) NOT NULL DEFAULT '',
    p_picid NVARCHAR(100) NOT NULL DEFAULT '',
    p_tempid INT NOT NULL DEFAULT 0,
    p_addtime DATETIME DEFAULT GETDATE()
)
GO
