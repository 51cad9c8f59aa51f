-- The TTMS export template (SanadMaliat.SaveAccess copies it and fills these five tables). Here the file is a SQLite
-- database (the System.Data.OleDb stand-in writes to SQLite); TTMS.mdb is built from this script with
--   sqlite3 src/Scripts/TTMS.mdb < src/Scripts/TTMS.sql
CREATE TABLE Foroush_Detail (Radif TEXT, KalaKhadamatName TEXT, BargashtType INTEGER, Price INTEGER, MaliatArzeshAfzoodeh INTEGER,
  AvarezArzeshAfzoodeh INTEGER, SayerAvarez INTEGER, TakhfifPrice INTEGER, HCKharidarTypeCode INTEGER, KharidarPostCode TEXT,
  KharidarPerCityCode TEXT, KharidarTell TEXT, KharidarAddress TEXT, KharidarName TEXT, KharidarLastNameSherkatName TEXT,
  KharidarEconomicNO TEXT, KharidarNationalCode TEXT, HCKharidarType1Code INTEGER, StateCode TEXT, CityCode TEXT, FactorNo TEXT,
  FactorDate TEXT);
CREATE TABLE Foroush (Code TEXT, HCFaslTypeCode TEXT, HCYearCode TEXT);
CREATE TABLE Kharid_Detail (Radif TEXT, KalaKhadamatName TEXT, BargashtType INTEGER, Price INTEGER, MaliatArzeshAfzoodeh INTEGER,
  AvarezArzeshAfzoodeh INTEGER, SayerAvarez INTEGER, TakhfifPrice INTEGER, HCForoushandeTypeCode INTEGER, ForoushandePostCode TEXT,
  ForoushandePerCityCode TEXT, ForoushandeTell TEXT, ForoushandeAddress TEXT, ForoushandeName TEXT, ForoushandeLastNameSherkatName TEXT,
  ForoushandeEconomicNO TEXT, ForoushandeNationalCode TEXT, HCForoushandeType1Code INTEGER, StateCode TEXT, CityCode TEXT, FactorNo TEXT,
  FactorDate TEXT, VajhType INTEGER, SarFaslType INTEGER);
CREATE TABLE Kharid (Code TEXT, HCFaslTypeCode TEXT, HCYearCode TEXT);
CREATE TABLE Moshakhasat (companyNameField TEXT, oldEconomicNoField TEXT, newEconomicNoField TEXT, nationalCodeField TEXT,
  taxPayerTypeField INTEGER, postalCodeField TEXT, telCodeField TEXT, telNoField TEXT, faxNoField TEXT, registrationNoField TEXT,
  Address TEXT, ShahrCode TEXT, EdareKolCode INTEGER, UserName TEXT, SabteNam INTEGER, MoadyName TEXT, Tabeiat INTEGER);
