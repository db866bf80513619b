-- The two tables the program maps through LINQ to SQL (tRDP1000Device, tTagDataTbl), in plain SQL
-- that the stand-in SQL Server of stubs/SqlServer runs to create a new catalog.
CREATE TABLE dbo.tblRdpProduction (
    SerialNum int NOT NULL PRIMARY KEY,
    PartNum int NOT NULL,
    FirmwareVers nvarchar(50),
    EmailAddress nvarchar(100),
    EmailFrequency int NOT NULL,
    ProductionDate datetime NOT NULL,
    Notes nvarchar(500),
    ProblemReported nvarchar(500),
    ProblemNotes nvarchar(500),
    JobNum int NOT NULL
);

CREATE TABLE dbo.TblRecordedStationData (
    DetDateTime nvarchar(50) NOT NULL,
    TagCode nvarchar(50) NOT NULL,
    FileName nvarchar(255) NOT NULL,
    DetNum nvarchar(50),
    DspVer nvarchar(50),
    BitPrd nvarchar(50),
    EstPRI nvarchar(50),
    EventNum nvarchar(50),
    FileFormatVer nvarchar(50),
    Filtered nvarchar(50),
    FilterType nvarchar(50),
    FirmwareVer nvarchar(50),
    LogStartDate nvarchar(50),
    LogEndDate nvarchar(50),
    Multipath nvarchar(50),
    NominalPRI nvarchar(50),
    Pressure nvarchar(50),
    RecSerialNum nvarchar(50),
    SigStr nvarchar(50),
    SitePt1 nvarchar(50),
    SitePt2 nvarchar(50),
    SitePt3 nvarchar(50),
    Temp nvarchar(50),
    Threshold nvarchar(50),
    Tilt nvarchar(50),
    TimeSinceLastDet nvarchar(50),
    ImportTime nvarchar(50),
    VBatt nvarchar(50),
    AvePRI nvarchar(50),
    ReleaseDate nvarchar(50),
    Notes nvarchar(500),
    PRIMARY KEY (DetDateTime, TagCode, FileName)
);
