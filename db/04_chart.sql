-- Charts: the chart popup (manage/Flex/Chart.aspx) and page (AddChart.aspx) add and
-- edit them through the two procedures, with the same seven parameters.
CREATE TABLE zl_chart (
    ChartID INT IDENTITY(1,1) PRIMARY KEY,
    ChartTitle NVARCHAR(255),
    ChartType NVARCHAR(255),
    ChartUnit NVARCHAR(255),
    ChartWidth INT,
    ChartHeight INT,
    CharData NTEXT
)
GO
CREATE PROCEDURE PR_Chart_Add @ChartID INT, @ChartTitle NVARCHAR(255), @ChartType NVARCHAR(255), @ChartUnit NVARCHAR(255), @ChartWidth INT, @ChartHeight INT, @CharData NTEXT
AS
BEGIN
    INSERT INTO zl_chart (ChartTitle, ChartType, ChartUnit, ChartWidth, ChartHeight, CharData) VALUES (@ChartTitle, @ChartType, @ChartUnit, @ChartWidth, @ChartHeight, @CharData);
END
GO
CREATE PROCEDURE PR_Chart_Upadte @ChartID INT, @ChartTitle NVARCHAR(255), @ChartType NVARCHAR(255), @ChartUnit NVARCHAR(255), @ChartWidth INT, @ChartHeight INT, @CharData NTEXT
AS
BEGIN
    UPDATE zl_chart SET ChartTitle=@ChartTitle, ChartType=@ChartType, ChartUnit=@ChartUnit, ChartWidth=@ChartWidth, ChartHeight=@ChartHeight, CharData=@CharData WHERE ChartID=@ChartID;
END
GO
