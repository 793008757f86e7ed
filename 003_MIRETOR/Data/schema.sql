-- Local master data of MIRETOR (the Access database MIRETOR.mdb beside the exe).
-- Run by the database stand-in (stubs/MIRETOR/OleDb) when it creates a new database file.
-- Text compares without regard to case, as in Access.

CREATE TABLE DBUpdateLog (
    UpdatedOn DATETIME,
    UpdatedBy TEXT(1) COLLATE NOCASE
);

CREATE TABLE ChangeFeeMaster (
    Airlinename TEXT COLLATE NOCASE,
    AirlineCode TEXT COLLATE NOCASE,
    ChangeFeeType TEXT COLLATE NOCASE,
    TaxCode TEXT COLLATE NOCASE,
    RFIC TEXT COLLATE NOCASE,
    RFISC TEXT COLLATE NOCASE,
    Description TEXT COLLATE NOCASE,
    STax TEXT COLLATE NOCASE,
    STaxCollectedAs TEXT COLLATE NOCASE,
    STaxCode TEXT COLLATE NOCASE,
    Servicetax TEXT COLLATE NOCASE,
    CountryCode TEXT COLLATE NOCASE,
    DomInt TEXT COLLATE NOCASE
);

CREATE TABLE ClassDescriptionMaster (
    CabinClass TEXT COLLATE NOCASE,
    ClassDescription TEXT COLLATE NOCASE
);

CREATE TABLE RefundGSTMaster (
    AirlineCode TEXT COLLATE NOCASE,
    AirlineName TEXT COLLATE NOCASE,
    EconomySCGSTRate DOUBLE,
    OtherSCGSTRate DOUBLE,
    RAF DOUBLE,
    RAFRate DOUBLE,
    DomInt TEXT COLLATE NOCASE,
    CountryCode TEXT COLLATE NOCASE
);

-- Stored payment cards (clsCommon.GetCardDetails); CCNumber holds the encrypted number.
CREATE TABLE CardMaster (
    PCC TEXT COLLATE NOCASE,
    CCID TEXT COLLATE NOCASE,
    BankName TEXT COLLATE NOCASE,
    CCType TEXT COLLATE NOCASE,
    CCNumber TEXT,
    CCExp TEXT,
    CCVNumber TEXT
);
