-- ==================================================================================================================
-- schema/core.sql: the suite's own tables, saved queries and system data (config, modules, preferences, trial,
-- users, associations, licences, activation key formats, countries, states ...).
--
-- THE FORMAT OF schema/*.sql (this file and each module's schema/<module>.sql)
--   install/ makes the two Access databases from these files: core.sql first, then the others by file name. Each
--   statement runs through the Access engine's stand-in (stubs/OleDb), so it is written in Access SQL, as the
--   suite's own code writes it.
--   * "-- @database system", "-- @database user" or "-- @database both" says which database the statements after
--     it go to: system = EOSSystem.accdb (under InstallDirectory, what the program ships), user = EOSUser.accdb
--     (under UserDataDirectory, the user's own rows; a user table has a CHANGECODE column where the DAO class
--     merges its rows over the system table's). Every file names its database before its first statement.
--   * "-- @link NAME TABLE" (after "-- @database user"): the user database reads the system database's TABLE as its
--     linked table NAME, as Access links a table of another file (a row of MSysObjects, Type 6, the file's path).
--   * A statement ends with ";" at the end of a line and may run over several lines; blank lines and lines starting
--     with "--" between statements are comments. One statement at a time, as Access takes them.
--   * Tables: CREATE TABLE with Access types: LONG (Int32), SHORT, BYTE, DOUBLE, SINGLE, CURRENCY, DATETIME,
--     YESNO (Boolean, kept -1/0), TEXT(n), MEMO (long text), COUNTER (a number the engine gives new rows).
--     Text compares without regard to case, as in Access.
--   * Saved queries: CREATE PROCEDURE NAME (@Param1 LONG, @Param2 TEXT(255)) AS <one statement>;
--     The parameters are bound by position: the order declared is the order of the DAO class's parameter array
--     (its *_INDEX slots). Values always come in as parameters (@Name); a query without parameters has no list.
--   * Rows: INSERT INTO TABLE (COLUMNS) VALUES (...); with true/false for Yes/No columns.
--   * Where a database already has a table, install keeps it and skips that table's CREATE and INSERTs; saved
--     queries are always written anew.
--
-- SERVERS ON THIS MACHINE (stand-ins, see stubs/): the website settings in CONFIG point at the HTTP stand-in on
-- 127.0.0.1 port 8790 (update check, download, activation ...), the e-mail settings at the SMTP stand-in on
-- 127.0.0.1 port 8725.
-- ==================================================================================================================

-- @database system

-- ------------------------------------------------------------------------------------------------------------------
-- CONFIG: the suite's settings as KEYNAME/KEYVALUE rows; MODULEID 0 is the suite itself, the other ids a module's
-- own (the Configs of easyModules' ConfigDAO, the UpdateDAO and easyThreads' ConfigDAO, the UpdateDAO's
-- Config_System, easyModules' Config_Module).
-- ------------------------------------------------------------------------------------------------------------------
CREATE TABLE CONFIG (KEYID LONG PRIMARY KEY, MODULEID LONG NOT NULL, KEYNAME TEXT(255) NOT NULL, KEYVALUE MEMO);

CREATE PROCEDURE CONFIG_SELECT_ALL AS SELECT KEYID, MODULEID, KEYNAME, KEYVALUE FROM CONFIG ORDER BY KEYID;
CREATE PROCEDURE CONFIG_SELECT (@KeyID LONG) AS SELECT KEYID, MODULEID, KEYNAME, KEYVALUE FROM CONFIG WHERE KEYID = @KeyID;
CREATE PROCEDURE CONFIG_SELECT_BYNAME (@KeyName TEXT(255)) AS SELECT KEYID, MODULEID, KEYNAME, KEYVALUE FROM CONFIG WHERE KEYNAME = @KeyName;
CREATE PROCEDURE CONFIG_SELECT_BYMODULE (@ModuleID LONG) AS SELECT KEYID, MODULEID, KEYNAME, KEYVALUE FROM CONFIG WHERE MODULEID = @ModuleID ORDER BY KEYID;

INSERT INTO CONFIG VALUES (1, 0, 'COMPANYNAME', 'Bluebell Software');
INSERT INTO CONFIG VALUES (2, 0, 'PROGRAMNAME', 'Easy Organizer Suite(TM)');
INSERT INTO CONFIG VALUES (3, 0, 'COPYRIGHT', 'Copyright (C) Bluebell Software. All rights reserved.');
INSERT INTO CONFIG VALUES (4, 0, 'WARNING', 'This program is protected by copyright law and international treaties.');
INSERT INTO CONFIG VALUES (5, 0, 'PHONE_CUSTOMERSERVICE', '555-0100');
INSERT INTO CONFIG VALUES (6, 0, 'TRIALPERIODDAYS', '30');
INSERT INTO CONFIG VALUES (7, 0, 'DIRECTORY_TRIALFILE', '/My Documents');
INSERT INTO CONFIG VALUES (8, 0, 'DIRECTORY_TEMP', '/tmp/');
INSERT INTO CONFIG VALUES (9, 0, 'DIRECTORY_USERLICENSE', '/My Documents');
INSERT INTO CONFIG VALUES (10, 0, 'DIRECTORY_DEFAULT_BACKUP', '/My Documents/My Easy Organizer Suite Backups');
INSERT INTO CONFIG VALUES (11, 0, 'EMAIL_SMTPSERVER', '127.0.0.1');
INSERT INTO CONFIG VALUES (12, 0, 'EMAIL_PORT', '8725');
INSERT INTO CONFIG VALUES (13, 0, 'EMAIL_USERNAME', 'suite');
INSERT INTO CONFIG VALUES (14, 0, 'EMAIL_PASSWORD', '');
INSERT INTO CONFIG VALUES (15, 0, 'EMAIL_SUPPORT', 'support@easyorganizersuite.zz');
INSERT INTO CONFIG VALUES (16, 0, 'EMAIL_ACTIVATION', 'activation@easyorganizersuite.zz');
INSERT INTO CONFIG VALUES (17, 0, 'EMAIL_SALES', 'sales@easyorganizersuite.zz');
INSERT INTO CONFIG VALUES (18, 0, 'EMAIL_CUSTOMERSERVICE', 'customerservice@easyorganizersuite.zz');
INSERT INTO CONFIG VALUES (19, 0, 'EMAIL_UNKNOWN', 'unknown@easyorganizersuite.zz');
INSERT INTO CONFIG VALUES (20, 0, 'EXTENSION_IMAGEFILES', 'bmp,gif,jpg,jpeg,png,tif,tiff');
INSERT INTO CONFIG VALUES (21, 0, 'EXTENSION_EMBROIDERYFILES', 'pes,dst,exp,jef,pcs,sew,xxx');
INSERT INTO CONFIG VALUES (22, 0, 'FILE_PROGRAM', 'easySuite.exe');
INSERT INTO CONFIG VALUES (23, 0, 'FILE_HELP', 'Help/easySuite.chm');
INSERT INTO CONFIG VALUES (24, 0, 'FILE_ERRORLOG', 'ErrorLog.txt');
INSERT INTO CONFIG VALUES (25, 0, 'FILE_REPAIRERRORLOG', 'RepairErrorLog.txt');
INSERT INTO CONFIG VALUES (26, 0, 'FILE_UPDATECONFIG', 'update.ini');
INSERT INTO CONFIG VALUES (27, 0, 'FILE_UPDATEERRORLOG', 'UpdateErrorLog.txt');
INSERT INTO CONFIG VALUES (28, 0, 'FILE_UPGRADECONFIG', 'upgrade.ini');
INSERT INTO CONFIG VALUES (29, 0, 'FILE_UPGRADEERRORLOG', 'UpgradeErrorLog.txt');
INSERT INTO CONFIG VALUES (30, 0, 'FILE_USERLICENSE', 'EOSLicense.lic');
INSERT INTO CONFIG VALUES (31, 0, 'FILE_DEFAULTUSERLICENSE', 'EOSDefaultLicense.lic');
INSERT INTO CONFIG VALUES (32, 0, 'FILE_USERDB', 'EOSUser.accdb');
INSERT INTO CONFIG VALUES (33, 0, 'FILE_SYSTEMDB', 'EOSSystem.accdb');
INSERT INTO CONFIG VALUES (34, 0, 'WEBSITE_ACTIVATE', 'http://127.0.0.1:8790/activate?');
INSERT INTO CONFIG VALUES (35, 0, 'WEBSITE_CHECKFORUPDATES', 'http://127.0.0.1:8790/checkforupdates?');
INSERT INTO CONFIG VALUES (36, 0, 'WEBSITE_CHECKFORUPGRADE', 'http://127.0.0.1:8790/checkforupgrade?');
INSERT INTO CONFIG VALUES (37, 0, 'WEBSITE_DATACOLLECTIONPOLICY', 'http://127.0.0.1:8790/datacollectionpolicy');
INSERT INTO CONFIG VALUES (38, 0, 'WEBSITE_DOWNLOADUPDATE', 'http://127.0.0.1:8790/downloadupdate/EOSUpdate.zip');
INSERT INTO CONFIG VALUES (39, 0, 'WEBSITE_DOWNLOADUPGRADE', 'http://127.0.0.1:8790/downloadupgrade');
INSERT INTO CONFIG VALUES (40, 0, 'WEBSITE_HOME', 'http://127.0.0.1:8790/');
INSERT INTO CONFIG VALUES (41, 0, 'WEBSITE_PURCHASE', 'http://127.0.0.1:8790/purchase');
INSERT INTO CONFIG VALUES (42, 0, 'WEBSITE_PURCHASEEDITIONUPGRADE', 'http://127.0.0.1:8790/purchaseeditionupgrade');
INSERT INTO CONFIG VALUES (43, 0, 'WEBSITE_PURCHASESERVICEAGREEMENT', 'http://127.0.0.1:8790/purchaseserviceagreement');
INSERT INTO CONFIG VALUES (44, 0, 'WEBSITE_REGISTER', 'http://127.0.0.1:8790/register');
INSERT INTO CONFIG VALUES (45, 0, 'WEBSITE_UPDATES', 'http://127.0.0.1:8790/updates');
INSERT INTO CONFIG VALUES (46, 0, 'WEBSITE_WELCOME', 'http://127.0.0.1:8790/welcome');
INSERT INTO CONFIG VALUES (47, 0, 'DEFAULTIMAGE', 'noimage.png');

-- ------------------------------------------------------------------------------------------------------------------
-- MODULE: the seven modules, with the ids ModulePicker opens them by (Modules of the UpdateDAO and the suite's
-- ConfigDAO).
-- ------------------------------------------------------------------------------------------------------------------
CREATE TABLE MODULE (MODULEID LONG PRIMARY KEY, MODULENAME TEXT(255) NOT NULL, MODULEDESCRIPTION MEMO, MODULEIMAGEINDEXVALUE LONG,
  MODULESHORTCUT TEXT(50), MODULECOMPONENTNAME TEXT(255), MODULESEQUENCE LONG, MODULETRIALFILENAME TEXT(255), MODULEVERSION TEXT(50),
  MODULEBUILD TEXT(50), MODULEISINCLUDED YESNO, MODULEISACTIVE YESNO);

CREATE PROCEDURE MODULE_SELECT_ALL AS SELECT * FROM MODULE ORDER BY MODULESEQUENCE, MODULEID;
CREATE PROCEDURE MODULE_SELECT (@ModuleID LONG) AS SELECT * FROM MODULE WHERE MODULEID = @ModuleID;
CREATE PROCEDURE MODULE_SELECT_BYNAME (@ModuleName TEXT(255)) AS SELECT * FROM MODULE WHERE MODULENAME = @ModuleName;

INSERT INTO MODULE VALUES (1, 'easyThreads', 'Thread charts, inventory, favourites and thread matching.', 1, 'Alt1', 'easyThreads', 1, 'easyThreads.trl', '5.0', '5000', true, true);
INSERT INTO MODULE VALUES (2, 'easyEmbFile', 'Embroidery design files.', 2, 'Alt2', 'easyEmbFile', 2, 'easyEmbFile.trl', '5.0', '5000', true, true);
INSERT INTO MODULE VALUES (3, 'zalteRex', 'Projects.', 3, 'Alt3', 'zalteRex', 3, 'zalteRex.trl', '5.0', '5000', true, true);
INSERT INTO MODULE VALUES (5, 'easyFabrics', 'Fabrics, inventory and wish lists.', 5, 'Alt5', 'easyFabrics', 4, 'easyFabrics.trl', '5.0', '5000', true, true);
INSERT INTO MODULE VALUES (6, 'easyQuiltPatterns', 'Quilt patterns.', 6, 'Alt6', 'easyQuiltPatterns', 5, 'easyQuiltPatterns.trl', '5.0', '5000', true, true);
INSERT INTO MODULE VALUES (7, 'easyWebsites', 'Websites.', 7, 'Alt7', 'easyWebsites', 6, 'easyWebsites.trl', '5.0', '5000', true, true);
INSERT INTO MODULE VALUES (19, 'easySewingPatterns', 'Sewing patterns.', 19, 'Alt9', 'easySewingPatterns', 7, 'easySewingPatterns.trl', '5.0', '5000', true, true);

-- ------------------------------------------------------------------------------------------------------------------
-- BUNDLEPACK: packs of modules sold together, with the formats of their keys (BundlePacks of the UpdateDAO and the
-- suite's ConfigDAO).
-- ------------------------------------------------------------------------------------------------------------------
CREATE TABLE BUNDLEPACK (BUNDLEPACKID LONG PRIMARY KEY, BUNDLEPACKNAME TEXT(255) NOT NULL, BUNDLEPACKIMAGEINDEXVALUE LONG, BUNDLEPACKSHORTCUT TEXT(50),
  BUNDLEPACKISINCLUDED YESNO, BUNDLEPACKISACTIVE YESNO, BUNDLEPACKLICENSEFORMAT_STANDARD TEXT(255), BUNDLEPACKLICENSEFORMAT_EDITIONUPGRADE TEXT(255),
  BUNDLEPACKLICENSEFORMAT_PRO TEXT(255), BUNDLEPACKCONFIRMATIONCODEFORMAT_STANDARD TEXT(255), BUNDLEPACKCONFIRMATIONCODEFORMAT_EDITIONUPGRADE TEXT(255),
  BUNDLEPACKCONFIRMATIONCODEFORMAT_PRO TEXT(255));

CREATE PROCEDURE BUNDLEPACK_SELECT_ALL AS SELECT * FROM BUNDLEPACK ORDER BY BUNDLEPACKID;
CREATE PROCEDURE BUNDLEPACK_SELECT (@BundlePackID LONG) AS SELECT * FROM BUNDLEPACK WHERE BUNDLEPACKID = @BundlePackID;
CREATE PROCEDURE BUNDLEPACK_SELECT_BYNAME (@BundlePackName TEXT(255)) AS SELECT * FROM BUNDLEPACK WHERE BUNDLEPACKNAME = @BundlePackName;

INSERT INTO BUNDLEPACK VALUES (1, 'Easy Organizer Suite', 0, 'Alt0', true, true, '?????-?????-?????-?????-61???-?????', '?????-?????-?????-?????-63???-?????',
  '?????-?????-?????-?????-62???-?????', '?????-?????-?????-?????-61???-?????', '?????-?????-?????-?????-63???-?????', '?????-?????-?????-?????-62???-?????');

-- ------------------------------------------------------------------------------------------------------------------
-- ACTIVATIONKEYFORMAT: the shape of each kind of activation key and confirmation code, per module (PACKTYPEID 1)
-- or bundle pack (PACKTYPEID 2). KEYTYPEID follows ActivationManager.KeyType: 1 StandardEdition, 2 ProEdition,
-- 3 ProEditionUpgrade, 4 Gold, 5 Silver, 6 BronzeServiceAgreement. In a format "?" is any letter, the field before
-- the last starts with the number of fields and the key type (ActivationKeyManager).
-- ------------------------------------------------------------------------------------------------------------------
CREATE TABLE ACTIVATIONKEYFORMAT (ACTIVATIONKEYFORMATID LONG PRIMARY KEY, ACTIVATIONKEYFORMATPACKTYPEID LONG NOT NULL, ACTIVATIONKEYFORMATPACKID LONG NOT NULL,
  ACTIVATIONKEYFORMATKEYTYPEID LONG NOT NULL, ACTIVATIONKEYFORMATACTIVATIONKEY TEXT(255), ACTIVATIONKEYFORMATCONFIRMATIONCODE TEXT(255));

CREATE PROCEDURE ACTIVATIONKEYFORMAT_SELECT_ALL AS SELECT * FROM ACTIVATIONKEYFORMAT ORDER BY ACTIVATIONKEYFORMATID;
CREATE PROCEDURE ACTIVATIONKEYFORMAT_SELECT (@ActivationKeyFormatID LONG) AS SELECT * FROM ACTIVATIONKEYFORMAT WHERE ACTIVATIONKEYFORMATID = @ActivationKeyFormatID;
CREATE PROCEDURE ACTIVATIONKEYFORMAT_SELECT_BYPACKTYPE (@ActivationKeyFormatPackTypeID LONG) AS SELECT * FROM ACTIVATIONKEYFORMAT WHERE ACTIVATIONKEYFORMATPACKTYPEID = @ActivationKeyFormatPackTypeID ORDER BY ACTIVATIONKEYFORMATID;
CREATE PROCEDURE ACTIVATIONKEYFORMAT_SELECT_BYPACK (@ActivationKeyFormatPackTypeID LONG, @ActivationKeyFormatPackID LONG) AS SELECT * FROM ACTIVATIONKEYFORMAT WHERE ACTIVATIONKEYFORMATPACKTYPEID = @ActivationKeyFormatPackTypeID AND ACTIVATIONKEYFORMATPACKID = @ActivationKeyFormatPackID ORDER BY ACTIVATIONKEYFORMATID;
CREATE PROCEDURE ACTIVATIONKEYFORMAT_SELECT_BYKEYTYPE (@ActivationKeyFormatKeyTypeID LONG) AS SELECT * FROM ACTIVATIONKEYFORMAT WHERE ACTIVATIONKEYFORMATKEYTYPEID = @ActivationKeyFormatKeyTypeID ORDER BY ACTIVATIONKEYFORMATID;

INSERT INTO ACTIVATIONKEYFORMAT VALUES (1, 1, 1, 1, '?????-?????-?????-?????-61???-?????', '?????-?????-?????-?????-61???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (2, 1, 1, 2, '?????-?????-?????-?????-62???-?????', '?????-?????-?????-?????-62???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (3, 1, 1, 3, '?????-?????-?????-?????-63???-?????', '?????-?????-?????-?????-63???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (4, 1, 2, 1, '?????-?????-?????-?????-61???-?????', '?????-?????-?????-?????-61???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (5, 1, 2, 2, '?????-?????-?????-?????-62???-?????', '?????-?????-?????-?????-62???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (6, 1, 3, 1, '?????-?????-?????-?????-61???-?????', '?????-?????-?????-?????-61???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (7, 1, 5, 1, '?????-?????-?????-?????-61???-?????', '?????-?????-?????-?????-61???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (8, 1, 6, 1, '?????-?????-?????-?????-61???-?????', '?????-?????-?????-?????-61???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (9, 1, 7, 1, '?????-?????-?????-?????-61???-?????', '?????-?????-?????-?????-61???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (10, 1, 19, 1, '?????-?????-?????-?????-61???-?????', '?????-?????-?????-?????-61???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (11, 2, 1, 4, '?????-?????-?????-?????-64???-?????', '?????-?????-?????-?????-64???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (12, 2, 1, 5, '?????-?????-?????-?????-65???-?????', '?????-?????-?????-?????-65???-?????');
INSERT INTO ACTIVATIONKEYFORMAT VALUES (13, 2, 1, 6, '?????-?????-?????-?????-66???-?????', '?????-?????-?????-?????-66???-?????');

-- ------------------------------------------------------------------------------------------------------------------
-- FILENAME, WEBSITEURL: named files and web pages (FileNames, WebsiteURLs of the UpdateDAO and the suite's
-- ConfigDAO).
-- ------------------------------------------------------------------------------------------------------------------
CREATE TABLE FILENAME (FILENAMEID LONG PRIMARY KEY, NAME TEXT(255) NOT NULL, [VALUE] TEXT(255));

CREATE PROCEDURE FILENAME_SELECT_ALL AS SELECT * FROM FILENAME ORDER BY FILENAMEID;
CREATE PROCEDURE FILENAME_SELECT (@FileNameID LONG) AS SELECT * FROM FILENAME WHERE FILENAMEID = @FileNameID;
CREATE PROCEDURE FILENAME_SELECT_BYNAME (@FileNameName TEXT(255)) AS SELECT * FROM FILENAME WHERE NAME = @FileNameName;

INSERT INTO FILENAME VALUES (1, 'SYSTEMDB', 'EOSSystem.accdb');
INSERT INTO FILENAME VALUES (2, 'USERDB', 'EOSUser.accdb');
INSERT INTO FILENAME VALUES (3, 'HELP', 'easySuite.chm');
INSERT INTO FILENAME VALUES (4, 'ERRORLOG', 'ErrorLog.txt');
-- The update program Check For Updates (CheckForUpdatesWizardForm) runs: the update zip (WEBSITE_DOWNLOADUPDATE)
-- holds it under the zip's name.
INSERT INTO FILENAME VALUES (5, 'Update', 'EOSUpdate.exe');

CREATE TABLE WEBSITEURL (WEBSITEURLID LONG PRIMARY KEY, WEBSITEURLNAME TEXT(255) NOT NULL, WEBSITEURLVALUE TEXT(255));

CREATE PROCEDURE WEBSITEURL_SELECT_ALL AS SELECT * FROM WEBSITEURL ORDER BY WEBSITEURLID;
CREATE PROCEDURE WEBSITEURL_SELECT (@WebsiteUrlID LONG) AS SELECT * FROM WEBSITEURL WHERE WEBSITEURLID = @WebsiteUrlID;
CREATE PROCEDURE WEBSITEURL_SELECT_BYNAME (@WebsiteUrlName TEXT(255)) AS SELECT * FROM WEBSITEURL WHERE WEBSITEURLNAME = @WebsiteUrlName;

INSERT INTO WEBSITEURL VALUES (1, 'HOME', 'http://127.0.0.1:8790/');
INSERT INTO WEBSITEURL VALUES (2, 'CHECKFORUPDATES', 'http://127.0.0.1:8790/checkforupdates');
INSERT INTO WEBSITEURL VALUES (3, 'DOWNLOADUPDATE', 'http://127.0.0.1:8790/downloadupdate');
INSERT INTO WEBSITEURL VALUES (4, 'ACTIVATE', 'http://127.0.0.1:8790/activate');
INSERT INTO WEBSITEURL VALUES (5, 'PURCHASE', 'http://127.0.0.1:8790/purchase');
INSERT INTO WEBSITEURL VALUES (6, 'REGISTER', 'http://127.0.0.1:8790/register');

-- ------------------------------------------------------------------------------------------------------------------
-- COUNTRY, STATE, PURCHASEDFROM: the lists of the registration form (the suite's ConfigDAO's Countries, States,
-- PurchasedFroms).
-- ------------------------------------------------------------------------------------------------------------------
CREATE TABLE COUNTRY (COUNTRYID COUNTER PRIMARY KEY, COUNTRYNAME TEXT(255) NOT NULL);

CREATE PROCEDURE COUNTRY_SELECT_ALL AS SELECT COUNTRYNAME FROM COUNTRY ORDER BY COUNTRYNAME;
CREATE PROCEDURE COUNTRY_SELECT_BYNAME (@CountryName TEXT(255)) AS SELECT COUNTRYNAME FROM COUNTRY WHERE COUNTRYNAME = @CountryName;

INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Australia');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Austria');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Belgium');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Canada');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Cote d''Ivoire');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Denmark');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Finland');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('France');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Germany');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Ireland');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Italy');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Japan');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Mexico');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Netherlands');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('New Zealand');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Norway');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('South Africa');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Spain');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Sweden');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('Switzerland');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('United Kingdom');
INSERT INTO COUNTRY (COUNTRYNAME) VALUES ('United States');

CREATE TABLE STATE (STATEID COUNTER PRIMARY KEY, STATENAME TEXT(255) NOT NULL);

CREATE PROCEDURE STATE_SELECT_ALL AS SELECT STATENAME FROM STATE ORDER BY STATENAME;
CREATE PROCEDURE STATE_SELECT_BYNAME (@StateName TEXT(255)) AS SELECT STATENAME FROM STATE WHERE STATENAME = @StateName;

INSERT INTO STATE (STATENAME) VALUES ('Alabama');
INSERT INTO STATE (STATENAME) VALUES ('Alaska');
INSERT INTO STATE (STATENAME) VALUES ('Arizona');
INSERT INTO STATE (STATENAME) VALUES ('Arkansas');
INSERT INTO STATE (STATENAME) VALUES ('California');
INSERT INTO STATE (STATENAME) VALUES ('Colorado');
INSERT INTO STATE (STATENAME) VALUES ('Connecticut');
INSERT INTO STATE (STATENAME) VALUES ('Delaware');
INSERT INTO STATE (STATENAME) VALUES ('District of Columbia');
INSERT INTO STATE (STATENAME) VALUES ('Florida');
INSERT INTO STATE (STATENAME) VALUES ('Georgia');
INSERT INTO STATE (STATENAME) VALUES ('Hawaii');
INSERT INTO STATE (STATENAME) VALUES ('Idaho');
INSERT INTO STATE (STATENAME) VALUES ('Illinois');
INSERT INTO STATE (STATENAME) VALUES ('Indiana');
INSERT INTO STATE (STATENAME) VALUES ('Iowa');
INSERT INTO STATE (STATENAME) VALUES ('Kansas');
INSERT INTO STATE (STATENAME) VALUES ('Kentucky');
INSERT INTO STATE (STATENAME) VALUES ('Louisiana');
INSERT INTO STATE (STATENAME) VALUES ('Maine');
INSERT INTO STATE (STATENAME) VALUES ('Maryland');
INSERT INTO STATE (STATENAME) VALUES ('Massachusetts');
INSERT INTO STATE (STATENAME) VALUES ('Michigan');
INSERT INTO STATE (STATENAME) VALUES ('Minnesota');
INSERT INTO STATE (STATENAME) VALUES ('Mississippi');
INSERT INTO STATE (STATENAME) VALUES ('Missouri');
INSERT INTO STATE (STATENAME) VALUES ('Montana');
INSERT INTO STATE (STATENAME) VALUES ('Nebraska');
INSERT INTO STATE (STATENAME) VALUES ('Nevada');
INSERT INTO STATE (STATENAME) VALUES ('New Hampshire');
INSERT INTO STATE (STATENAME) VALUES ('New Jersey');
INSERT INTO STATE (STATENAME) VALUES ('New Mexico');
INSERT INTO STATE (STATENAME) VALUES ('New York');
INSERT INTO STATE (STATENAME) VALUES ('North Carolina');
INSERT INTO STATE (STATENAME) VALUES ('North Dakota');
INSERT INTO STATE (STATENAME) VALUES ('Ohio');
INSERT INTO STATE (STATENAME) VALUES ('Oklahoma');
INSERT INTO STATE (STATENAME) VALUES ('Oregon');
INSERT INTO STATE (STATENAME) VALUES ('Pennsylvania');
INSERT INTO STATE (STATENAME) VALUES ('Rhode Island');
INSERT INTO STATE (STATENAME) VALUES ('South Carolina');
INSERT INTO STATE (STATENAME) VALUES ('South Dakota');
INSERT INTO STATE (STATENAME) VALUES ('Tennessee');
INSERT INTO STATE (STATENAME) VALUES ('Texas');
INSERT INTO STATE (STATENAME) VALUES ('Utah');
INSERT INTO STATE (STATENAME) VALUES ('Vermont');
INSERT INTO STATE (STATENAME) VALUES ('Virginia');
INSERT INTO STATE (STATENAME) VALUES ('Washington');
INSERT INTO STATE (STATENAME) VALUES ('West Virginia');
INSERT INTO STATE (STATENAME) VALUES ('Wisconsin');
INSERT INTO STATE (STATENAME) VALUES ('Wyoming');
INSERT INTO STATE (STATENAME) VALUES ('Other / Not applicable');

CREATE TABLE PURCHASEDFROM (PURCHASEDFROMID COUNTER PRIMARY KEY, PURCHASEDFROMNAME TEXT(255) NOT NULL);

CREATE PROCEDURE PURCHASEDFROM_SELECT_ALL AS SELECT PURCHASEDFROMNAME FROM PURCHASEDFROM ORDER BY PURCHASEDFROMID;
CREATE PROCEDURE PURCHASEDFROM_SELECT_BYNAME (@PurchasedFromName TEXT(255)) AS SELECT PURCHASEDFROMNAME FROM PURCHASEDFROM WHERE PURCHASEDFROMNAME = @PurchasedFromName;

INSERT INTO PURCHASEDFROM (PURCHASEDFROMNAME) VALUES ('Easy Organizer Suite website');
INSERT INTO PURCHASEDFROM (PURCHASEDFROMNAME) VALUES ('Dealer');
INSERT INTO PURCHASEDFROM (PURCHASEDFROMNAME) VALUES ('Trade show');
INSERT INTO PURCHASEDFROM (PURCHASEDFROMNAME) VALUES ('Other');

-- ------------------------------------------------------------------------------------------------------------------
-- LICENSE (system): the licence rows the program ships; none, so every module runs as a trial until activated
-- (the UpdateDAO's Licenses, NewLicenses).
-- ------------------------------------------------------------------------------------------------------------------
CREATE PROCEDURE LICENSE_SELECT_ALL AS SELECT * FROM LICENSE ORDER BY LICENSEID;
CREATE PROCEDURE LICENSE_SELECT (@LicenseID LONG) AS SELECT * FROM LICENSE WHERE LICENSEID = @LicenseID;
CREATE PROCEDURE LICENSE_SELECT_BYMODULE (@LicenseModuleID LONG) AS SELECT * FROM LICENSE WHERE MODULEID = @LicenseModuleID;

-- ------------------------------------------------------------------------------------------------------------------
-- CHARTTYPE: the kinds of chart (data grid) the modules open, with the ids their ChartTypes enumerations give
-- them (easyThreads' IDatagridController, easyEmbFile's and easySewingPatterns' ITreeView*); a module's schema file
-- adds its own (ChartTypes of the UpdateDAO and easyThreads' ConfigDAO).
-- FILETYPE: the kinds of file a chart is saved in (easyThreads' FileTypes).
-- ------------------------------------------------------------------------------------------------------------------
CREATE TABLE CHARTTYPE (CHARTTYPEID LONG PRIMARY KEY, CHARTTYPENAME TEXT(255) NOT NULL, CHARTTYPEDESCRIPTION MEMO);

CREATE PROCEDURE CHARTTYPE_SELECT_ALL AS SELECT * FROM CHARTTYPE ORDER BY CHARTTYPEID;
CREATE PROCEDURE CHARTTYPE_SELECT (@ChartTypeID LONG) AS SELECT * FROM CHARTTYPE WHERE CHARTTYPEID = @ChartTypeID;
CREATE PROCEDURE CHARTTYPE_SELECT_BYNAME (@ChartTypeName TEXT(255)) AS SELECT * FROM CHARTTYPE WHERE CHARTTYPENAME = @ChartTypeName;

INSERT INTO CHARTTYPE VALUES (0, 'DesignChart', 'Thread chart of a design');
INSERT INTO CHARTTYPE VALUES (1, 'Inventory', 'Thread inventory');
INSERT INTO CHARTTYPE VALUES (2, 'Favorites', 'Favourite threads');
INSERT INTO CHARTTYPE VALUES (3, 'Manufacturers', 'Manufacturers');
INSERT INTO CHARTTYPE VALUES (4, 'Brands', 'Brands');
INSERT INTO CHARTTYPE VALUES (5, 'Threads', 'Threads');
INSERT INTO CHARTTYPE VALUES (6, 'ThreadSets', 'Thread sets');
INSERT INTO CHARTTYPE VALUES (7, 'ThreadSetThreads', 'Threads of a thread set');
INSERT INTO CHARTTYPE VALUES (8, 'Categories', 'Categories');
INSERT INTO CHARTTYPE VALUES (9, 'CategoryItems', 'Category items');
INSERT INTO CHARTTYPE VALUES (10, 'Columns', 'Columns');
INSERT INTO CHARTTYPE VALUES (11, 'MatchingThread', 'Matching threads');
INSERT INTO CHARTTYPE VALUES (12, 'AvailableThreads', 'Available threads');
INSERT INTO CHARTTYPE VALUES (13, 'Variegated', 'Variegated threads');
INSERT INTO CHARTTYPE VALUES (14, 'EmbroideryDesignChart', 'Embroidery design');
INSERT INTO CHARTTYPE VALUES (15, 'DesignsChart', 'Embroidery designs');
INSERT INTO CHARTTYPE VALUES (16, 'AvailableDesigns', 'Available designs');
INSERT INTO CHARTTYPE VALUES (17, 'Ratings', 'Ratings');
INSERT INTO CHARTTYPE VALUES (18, 'Keywords', 'Keywords');
INSERT INTO CHARTTYPE VALUES (19, 'CategoryItemDesignsChart', 'Designs of a category item');
INSERT INTO CHARTTYPE VALUES (22, 'Fabric', 'Fabric');
INSERT INTO CHARTTYPE VALUES (23, 'Fabrics', 'Fabrics');
INSERT INTO CHARTTYPE VALUES (30, 'QuiltPattern', 'Quilt pattern');
INSERT INTO CHARTTYPE VALUES (31, 'QuiltPatterns', 'Quilt patterns');
INSERT INTO CHARTTYPE VALUES (37, 'Project', 'Project');
INSERT INTO CHARTTYPE VALUES (38, 'Projects', 'Projects');
INSERT INTO CHARTTYPE VALUES (44, 'SewingPattern', 'Sewing pattern');
INSERT INTO CHARTTYPE VALUES (45, 'SewingPatterns', 'Sewing patterns');
INSERT INTO CHARTTYPE VALUES (46, 'AvailableSewingPatterns', 'Available sewing patterns');
INSERT INTO CHARTTYPE VALUES (47, 'CategoryItemSewingPatternsChart', 'Sewing patterns of a category item');
INSERT INTO CHARTTYPE VALUES (48, 'KeywordSewingPatternsChart', 'Sewing patterns of a keyword');
INSERT INTO CHARTTYPE VALUES (49, 'MyInventorySewingPattern', 'Sewing pattern inventory');
INSERT INTO CHARTTYPE VALUES (50, 'MyWishListSewingPattern', 'Sewing pattern wish list');

CREATE TABLE FILETYPE (FILETYPEID LONG PRIMARY KEY, FILETYPENAME TEXT(255) NOT NULL, FILETYPEDESCRIPTION MEMO);

CREATE PROCEDURE FILETYPE_SELECT_ALL AS SELECT * FROM FILETYPE ORDER BY FILETYPEID;
CREATE PROCEDURE FILETYPE_SELECT (@FileTypeID LONG) AS SELECT * FROM FILETYPE WHERE FILETYPEID = @FileTypeID;
CREATE PROCEDURE FILETYPE_SELECT_BYNAME (@FileTypeName TEXT(255)) AS SELECT * FROM FILETYPE WHERE FILETYPENAME = @FileTypeName;

INSERT INTO FILETYPE VALUES (1, 'etc', 'easyThreads chart');
INSERT INTO FILETYPE VALUES (2, 'xml', 'XML file');
INSERT INTO FILETYPE VALUES (3, 'csv', 'Comma-separated values');

-- ------------------------------------------------------------------------------------------------------------------
-- The tables kept in both databases: the system database holds what ships, the user database the user's rows
-- (with CHANGECODE: ADD, CHANGE or DELETE, merged over the system rows by the DAO classes).
-- ------------------------------------------------------------------------------------------------------------------
-- @database both

CREATE TABLE LICENSE (LICENSEID LONG PRIMARY KEY, MODULEID LONG NOT NULL, PRODUCTACTIVATIONKEY TEXT(255), PRODUCTCONFIRMATIONCODE TEXT(255),
  PRODUCTACTIVATIONDATE TEXT(50), EDITIONPACKAGE TEXT(255), EDITIONACTIVATIONKEY TEXT(255), EDITIONCONFIRMATIONCODE TEXT(255), EDITIONACTIVATIONDATE TEXT(50),
  EDITIONUPGRADEPACKAGE TEXT(255), EDITIONUPGRADEACTIVATIONKEY TEXT(255), EDITIONUPGRADECONFIRMATIONCODE TEXT(255), EDITIONUPGRADEACTIVATIONDATE TEXT(50),
  SERVICEAGREEMENTPACKAGE TEXT(255), SERVICEAGREEMENTACTIVATIONKEY TEXT(255), SERVICEAGREEMENTCONFIRMATIONCODE TEXT(255), SERVICEAGREEMENTACTIVATIONDATE TEXT(50),
  SPECIALEDITIONNAME TEXT(255), SPECIALEDITIONIDLIST TEXT(255), LICENSEISDELETED YESNO, CHANGECODE TEXT(50));

-- ASSOCIATION: links between an item of one module and an item of another (the suite's ConfigDAO's Associations,
-- UserAssociations).
CREATE TABLE ASSOCIATION (ASSOCIATIONID LONG PRIMARY KEY, ASSOCIATIONPARENTMODULEID LONG NOT NULL, ASSOCIATIONPARENTMODULEITEMID LONG NOT NULL,
  ASSOCIATIONCHILDMODULEID LONG NOT NULL, ASSOCIATIONCHILDMODULEITEMID LONG NOT NULL, ASSOCIATIONLASTUPDATED DATETIME, ASSOCIATIONISDELETED YESNO,
  CHANGECODE TEXT(50));

CREATE PROCEDURE ASSOCIATION_SELECT_ALL AS SELECT * FROM ASSOCIATION ORDER BY ASSOCIATIONID;
CREATE PROCEDURE ASSOCIATION_SELECT (@AssociationID LONG) AS SELECT * FROM ASSOCIATION WHERE ASSOCIATIONID = @AssociationID;
CREATE PROCEDURE ASSOCIATION_SELECT_MAXID AS SELECT MAX(ASSOCIATIONID) AS MAXID FROM ASSOCIATION;
CREATE PROCEDURE ASSOCIATION_SELECT_BYISDELETED (@AssociationIsDeleted YESNO) AS SELECT * FROM ASSOCIATION WHERE ASSOCIATIONISDELETED = @AssociationIsDeleted ORDER BY ASSOCIATIONID;
CREATE PROCEDURE ASSOCIATION_SELECT_BYMODULE (@AssociationModuleID LONG) AS SELECT * FROM ASSOCIATION WHERE ASSOCIATIONPARENTMODULEID = @AssociationModuleID OR ASSOCIATIONCHILDMODULEID = @AssociationModuleID ORDER BY ASSOCIATIONID;
CREATE PROCEDURE ASSOCIATION_SELECT_BYMODULEITEM (@AssociationModuleItemID LONG) AS SELECT * FROM ASSOCIATION WHERE ASSOCIATIONPARENTMODULEITEMID = @AssociationModuleItemID OR ASSOCIATIONCHILDMODULEITEMID = @AssociationModuleItemID ORDER BY ASSOCIATIONID;
CREATE PROCEDURE ASSOCIATION_SELECT_BYMODULEANDMODULEITEM (@AssociationModuleID LONG, @AssociationModuleItemID LONG) AS SELECT * FROM ASSOCIATION WHERE (ASSOCIATIONPARENTMODULEID = @AssociationModuleID AND ASSOCIATIONPARENTMODULEITEMID = @AssociationModuleItemID) OR (ASSOCIATIONCHILDMODULEID = @AssociationModuleID AND ASSOCIATIONCHILDMODULEITEMID = @AssociationModuleItemID) ORDER BY ASSOCIATIONID;
CREATE PROCEDURE ASSOCIATION_SELECT_BYPARENTMODULE (@AssociationParentModuleID LONG) AS SELECT * FROM ASSOCIATION WHERE ASSOCIATIONPARENTMODULEID = @AssociationParentModuleID ORDER BY ASSOCIATIONID;
CREATE PROCEDURE ASSOCIATION_SELECT_BYCHILDMODULE (@AssociationChildModuleID LONG) AS SELECT * FROM ASSOCIATION WHERE ASSOCIATIONCHILDMODULEID = @AssociationChildModuleID ORDER BY ASSOCIATIONID;
CREATE PROCEDURE ASSOCIATION_SELECT_BYPARENTMODULEITEM (@AssociationParentModuleID LONG, @AssociationParentModuleItemID LONG) AS SELECT * FROM ASSOCIATION WHERE ASSOCIATIONPARENTMODULEID = @AssociationParentModuleID AND ASSOCIATIONPARENTMODULEITEMID = @AssociationParentModuleItemID ORDER BY ASSOCIATIONID;
CREATE PROCEDURE ASSOCIATION_SELECT_BYCHILDMODULEITEM (@AssociationChildModuleID LONG, @AssociationChildModuleItemID LONG) AS SELECT * FROM ASSOCIATION WHERE ASSOCIATIONCHILDMODULEID = @AssociationChildModuleID AND ASSOCIATIONCHILDMODULEITEMID = @AssociationChildModuleItemID ORDER BY ASSOCIATIONID;
CREATE PROCEDURE ASSOCIATION_INSERT (@AssociationID LONG, @AssociationParentModuleID LONG, @AssociationParentModuleItemID LONG, @AssociationChildModuleID LONG, @AssociationChildModuleItemID LONG, @AssociationLastUpdated DATETIME, @AssociationIsDeleted YESNO) AS INSERT INTO ASSOCIATION (ASSOCIATIONID, ASSOCIATIONPARENTMODULEID, ASSOCIATIONPARENTMODULEITEMID, ASSOCIATIONCHILDMODULEID, ASSOCIATIONCHILDMODULEITEMID, ASSOCIATIONLASTUPDATED, ASSOCIATIONISDELETED, CHANGECODE) VALUES (@AssociationID, @AssociationParentModuleID, @AssociationParentModuleItemID, @AssociationChildModuleID, @AssociationChildModuleItemID, @AssociationLastUpdated, @AssociationIsDeleted, 'ADD');
CREATE PROCEDURE ASSOCIATION_UPDATE (@AssociationParentModuleID LONG, @AssociationParentModuleItemID LONG, @AssociationChildModuleID LONG, @AssociationChildModuleItemID LONG, @AssociationIsDeleted YESNO, @AssociationID LONG) AS UPDATE ASSOCIATION SET ASSOCIATIONPARENTMODULEID = @AssociationParentModuleID, ASSOCIATIONPARENTMODULEITEMID = @AssociationParentModuleItemID, ASSOCIATIONCHILDMODULEID = @AssociationChildModuleID, ASSOCIATIONCHILDMODULEITEMID = @AssociationChildModuleItemID, ASSOCIATIONISDELETED = @AssociationIsDeleted, CHANGECODE = 'CHANGE' WHERE ASSOCIATIONID = @AssociationID;
CREATE PROCEDURE ASSOCIATION_DELETE (@AssociationID LONG) AS DELETE FROM ASSOCIATION WHERE ASSOCIATIONID = @AssociationID;

-- ------------------------------------------------------------------------------------------------------------------
-- The user database: preferences, trial, user, the easyThreads converter's choices.
-- ------------------------------------------------------------------------------------------------------------------
-- @database user

-- PREFERENCE: KEYNAME/KEYVALUE rows per module; MODULEID 0 is the suite (Preference, Preferences, UserPreferences of
-- easyModules' ConfigDAO, the UpdateDAO and the suite's ConfigDAO).
CREATE TABLE PREFERENCE (KEYID LONG PRIMARY KEY, MODULEID LONG NOT NULL, KEYNAME TEXT(255) NOT NULL, KEYVALUE MEMO, KEYISDELETED YESNO, CHANGECODE TEXT(50));

CREATE PROCEDURE PREFERENCE_SELECT_ALL AS SELECT * FROM PREFERENCE ORDER BY KEYID;
CREATE PROCEDURE PREFERENCE_SELECT (@KeyID LONG) AS SELECT * FROM PREFERENCE WHERE KEYID = @KeyID;
CREATE PROCEDURE PREFERENCE_SELECT_BYNAME (@KeyName TEXT(255)) AS SELECT * FROM PREFERENCE WHERE KEYNAME = @KeyName ORDER BY KEYID;
CREATE PROCEDURE PREFERENCE_SELECT_BYMODULE (@ModuleID LONG) AS SELECT * FROM PREFERENCE WHERE MODULEID = @ModuleID ORDER BY KEYID;
CREATE PROCEDURE PREFERENCE_SELECT_MAXID AS SELECT MAX(KEYID) AS MAXID FROM PREFERENCE;
CREATE PROCEDURE PREFERENCE_INSERT (@KeyID LONG, @ModuleID LONG, @KeyName TEXT(255), @KeyValue MEMO) AS INSERT INTO PREFERENCE (KEYID, MODULEID, KEYNAME, KEYVALUE, KEYISDELETED, CHANGECODE) VALUES (@KeyID, @ModuleID, @KeyName, @KeyValue, false, 'ADD');
CREATE PROCEDURE PREFERENCE_UPDATE (@ModuleID LONG, @KeyName TEXT(255), @KeyValue MEMO, @KeyID LONG) AS UPDATE PREFERENCE SET MODULEID = @ModuleID, KEYNAME = @KeyName, KEYVALUE = @KeyValue, CHANGECODE = 'CHANGE' WHERE KEYID = @KeyID;
CREATE PROCEDURE PREFERENCE_DELETE (@KeyID LONG) AS DELETE FROM PREFERENCE WHERE KEYID = @KeyID;

INSERT INTO PREFERENCE VALUES (1, 0, 'REMEMBERMAINWINDOWSIZEANDPOSITION', 'true', false, 'ADD');
INSERT INTO PREFERENCE VALUES (2, 0, 'MAINWINDOW_SIZE', '{Width=1024, Height=768}', false, 'ADD');
INSERT INTO PREFERENCE VALUES (3, 0, 'MAINWINDOW_LOCATION', '{X=0,Y=0}', false, 'ADD');
INSERT INTO PREFERENCE VALUES (4, 0, 'MAINWINDOW_WINDOWSTATE', 'Normal', false, 'ADD');
INSERT INTO PREFERENCE VALUES (5, 0, 'MAINWINDOW_PANELSIZE', '{Width=288, Height=637}', false, 'ADD');
INSERT INTO PREFERENCE VALUES (6, 0, 'DEFAULTFONTNAME', 'Microsoft Sans Serif', false, 'ADD');
INSERT INTO PREFERENCE VALUES (7, 0, 'DEFAULTFONTSIZE', '8.25', false, 'ADD');
INSERT INTO PREFERENCE VALUES (8, 0, 'DEFAULTFONTSTYLE', 'Regular', false, 'ADD');
INSERT INTO PREFERENCE VALUES (9, 0, 'DEFAULTFONTSTRIKEOUT', 'false', false, 'ADD');
INSERT INTO PREFERENCE VALUES (10, 0, 'DEFAULTFONTUNDERLINE', 'false', false, 'ADD');
INSERT INTO PREFERENCE VALUES (11, 0, 'DEFAULTFONTCOLOR', 'Black', false, 'ADD');
INSERT INTO PREFERENCE VALUES (12, 0, 'EDITABLEFONTNAME', 'Microsoft Sans Serif', false, 'ADD');
INSERT INTO PREFERENCE VALUES (13, 0, 'EDITABLEFONTSIZE', '8.25', false, 'ADD');
INSERT INTO PREFERENCE VALUES (14, 0, 'EDITABLEFONTSTYLE', 'Regular', false, 'ADD');
INSERT INTO PREFERENCE VALUES (15, 0, 'EDITABLEFONTSTRIKEOUT', 'false', false, 'ADD');
INSERT INTO PREFERENCE VALUES (16, 0, 'EDITABLEFONTUNDERLINE', 'false', false, 'ADD');
INSERT INTO PREFERENCE VALUES (17, 0, 'EDITABLEFONTCOLOR', 'Black', false, 'ADD');
INSERT INTO PREFERENCE VALUES (18, 0, 'UNEDITABLEFONTNAME', 'Microsoft Sans Serif', false, 'ADD');
INSERT INTO PREFERENCE VALUES (19, 0, 'UNEDITABLEFONTSIZE', '8.25', false, 'ADD');
INSERT INTO PREFERENCE VALUES (20, 0, 'UNEDITABLEFONTSTYLE', 'Regular', false, 'ADD');
INSERT INTO PREFERENCE VALUES (21, 0, 'UNEDITABLEFONTSTRIKEOUT', 'false', false, 'ADD');
INSERT INTO PREFERENCE VALUES (22, 0, 'UNEDITABLEFONTUNDERLINE', 'false', false, 'ADD');
INSERT INTO PREFERENCE VALUES (23, 0, 'UNEDITABLEFONTCOLOR', 'Gray', false, 'ADD');
INSERT INTO PREFERENCE VALUES (24, 0, 'MARGINS', '[Margins Left=50 Right=50 Top=50 Bottom=50]', false, 'ADD');
INSERT INTO PREFERENCE VALUES (25, 0, 'LANDSCAPE', 'false', false, 'ADD');
INSERT INTO PREFERENCE VALUES (26, 0, 'AUTOSAVEMINUTES', '10', false, 'ADD');
INSERT INTO PREFERENCE VALUES (27, 0, 'AUTOUPDATEDAYS', '7', false, 'ADD');
INSERT INTO PREFERENCE VALUES (28, 0, 'AUTOUPDATELASTCHECKED', '1/1/2026', false, 'ADD');
INSERT INTO PREFERENCE VALUES (29, 0, 'AUTOIMPORT_DIRECTORY', '', false, 'ADD');
INSERT INTO PREFERENCE VALUES (30, 0, 'AUTOIMPORT_DISPLAYDURINGIMPORT', 'true', false, 'ADD');
INSERT INTO PREFERENCE VALUES (31, 0, 'AUTOIMPORT_MODULE1ON', 'false', false, 'ADD');
INSERT INTO PREFERENCE VALUES (32, 0, 'AUTOIMPORT_MODULE2ON', 'false', false, 'ADD');
INSERT INTO PREFERENCE VALUES (33, 0, 'DISPLAYERRORS', 'true', false, 'ADD');
INSERT INTO PREFERENCE VALUES (34, 0, 'DEFAULTDIRECTORY', '', false, 'ADD');
INSERT INTO PREFERENCE VALUES (35, 0, 'DEFAULTMODULEID', '1', false, 'ADD');
INSERT INTO PREFERENCE VALUES (36, 0, 'AUTOBACKUPDAYS', '7', false, 'ADD');
INSERT INTO PREFERENCE VALUES (37, 0, 'AUTOBACKUP_DIRECTORY', '/My Documents/My Easy Organizer Suite Backups', false, 'ADD');
INSERT INTO PREFERENCE VALUES (38, 0, 'AUTOBACKUPLASTCHECKED', '1/1/2026', false, 'ADD');

-- TRIAL: one row per module once its trial has started (Trials, UserTrials of the UpdateDAO and the suite's
-- ConfigDAO; the period is CONFIG TRIALPERIODDAYS). None ship: the program makes them.
CREATE TABLE TRIAL (TRIALID LONG PRIMARY KEY, TRIALMODULEID LONG NOT NULL, TRIALDAYSLEFT LONG, TRIALISEXPIRED YESNO, TRIALFILENAME TEXT(255),
  TRIALEXTENDED YESNO, TRIALISDELETED YESNO, CHANGECODE TEXT(50));

CREATE PROCEDURE TRIAL_SELECT_ALL AS SELECT * FROM TRIAL ORDER BY TRIALID;
CREATE PROCEDURE TRIAL_SELECT (@TrialID LONG) AS SELECT * FROM TRIAL WHERE TRIALID = @TrialID;
CREATE PROCEDURE TRIAL_SELECT_BYMODULE (@TrialModuleID LONG) AS SELECT * FROM TRIAL WHERE TRIALMODULEID = @TrialModuleID ORDER BY TRIALID;
CREATE PROCEDURE TRIAL_SELECT_MAXID AS SELECT MAX(TRIALID) AS MAXID FROM TRIAL;
CREATE PROCEDURE TRIAL_INSERT (@TrialID LONG, @TrialModuleID LONG, @TrialIsExpired YESNO, @TrialDaysLeft LONG, @TrialFileName TEXT(255), @TrialIsDeleted YESNO, @TrialExtended YESNO) AS INSERT INTO TRIAL (TRIALID, TRIALMODULEID, TRIALISEXPIRED, TRIALDAYSLEFT, TRIALFILENAME, TRIALISDELETED, TRIALEXTENDED, CHANGECODE) VALUES (@TrialID, @TrialModuleID, @TrialIsExpired, @TrialDaysLeft, @TrialFileName, @TrialIsDeleted, @TrialExtended, 'ADD');
CREATE PROCEDURE TRIAL_UPDATE (@TrialModuleID LONG, @TrialIsExpired YESNO, @TrialDaysLeft LONG, @TrialFileName TEXT(255), @TrialIsDeleted YESNO, @TrialExtended YESNO, @TrialID LONG) AS UPDATE TRIAL SET TRIALMODULEID = @TrialModuleID, TRIALISEXPIRED = @TrialIsExpired, TRIALDAYSLEFT = @TrialDaysLeft, TRIALFILENAME = @TrialFileName, TRIALISDELETED = @TrialIsDeleted, TRIALEXTENDED = @TrialExtended, CHANGECODE = 'CHANGE' WHERE TRIALID = @TrialID;
CREATE PROCEDURE TRIAL_DELETE (@TrialID LONG) AS DELETE FROM TRIAL WHERE TRIALID = @TrialID;

-- USER: the registered user (Users, UserUsers of the UpdateDAO and the suite's ConfigDAO).
CREATE TABLE [USER] (USERID LONG PRIMARY KEY, USERNAME TEXT(255), USEREMAIL TEXT(255), USERCOMPANY TEXT(255), USERADDRESS TEXT(255), USERCITY TEXT(255),
  USERSTATE TEXT(255), USERZIP TEXT(50), USERCOUNTRY TEXT(255), USERPHONE TEXT(50), USERPURCHASEDFROM TEXT(255), USERCOMPUTERNAME TEXT(255),
  USERISDELETED YESNO, CHANGECODE TEXT(50));

CREATE PROCEDURE USER_SELECT_ALL AS SELECT * FROM [USER] ORDER BY USERID;
CREATE PROCEDURE USER_SELECT (@UserName TEXT(255)) AS SELECT * FROM [USER] WHERE USERNAME = @UserName;
CREATE PROCEDURE USER_SELECT_BYNAME (@UserName TEXT(255)) AS SELECT * FROM [USER] WHERE USERNAME = @UserName;
CREATE PROCEDURE USER_SELECT_MAXID AS SELECT MAX(USERID) AS MAXID FROM [USER];
CREATE PROCEDURE USER_INSERT (@UserID LONG, @UserName TEXT(255), @UserEmail TEXT(255), @UserCompany TEXT(255), @UserAddress TEXT(255), @UserCity TEXT(255), @UserState TEXT(255), @UserZip TEXT(50), @UserCountry TEXT(255), @UserPhone TEXT(50), @UserPurchasedFrom TEXT(255), @UserComputerName TEXT(255)) AS INSERT INTO [USER] (USERID, USERNAME, USEREMAIL, USERCOMPANY, USERADDRESS, USERCITY, USERSTATE, USERZIP, USERCOUNTRY, USERPHONE, USERPURCHASEDFROM, USERCOMPUTERNAME, USERISDELETED, CHANGECODE) VALUES (@UserID, @UserName, @UserEmail, @UserCompany, @UserAddress, @UserCity, @UserState, @UserZip, @UserCountry, @UserPhone, @UserPurchasedFrom, @UserComputerName, false, 'ADD');
CREATE PROCEDURE USER_UPDATE (@UserName TEXT(255), @UserEmail TEXT(255), @UserCompany TEXT(255), @UserAddress TEXT(255), @UserCity TEXT(255), @UserState TEXT(255), @UserZip TEXT(50), @UserCountry TEXT(255), @UserPhone TEXT(50), @UserPurchasedFrom TEXT(255), @UserComputerName TEXT(255), @UserID LONG) AS UPDATE [USER] SET USERNAME = @UserName, USEREMAIL = @UserEmail, USERCOMPANY = @UserCompany, USERADDRESS = @UserAddress, USERCITY = @UserCity, USERSTATE = @UserState, USERZIP = @UserZip, USERCOUNTRY = @UserCountry, USERPHONE = @UserPhone, USERPURCHASEDFROM = @UserPurchasedFrom, USERCOMPUTERNAME = @UserComputerName, CHANGECODE = 'CHANGE' WHERE USERID = @UserID;
CREATE PROCEDURE USER_DELETE (@UserID LONG) AS DELETE FROM [USER] WHERE USERID = @UserID;

-- CONVERTOPTIONSELECTION: the easyThreads converter's last choices (easyThreads' ConvertOptionSelection(s)).
CREATE TABLE CONVERTOPTIONSELECTION (KEYID LONG PRIMARY KEY, KEYNAME TEXT(255) NOT NULL, KEYVALUE MEMO);

CREATE PROCEDURE CONVERTOPTIONSELECTION_SELECT_ALL AS SELECT * FROM CONVERTOPTIONSELECTION ORDER BY KEYID;
CREATE PROCEDURE CONVERTOPTIONSELECTION_SELECT (@KeyID LONG) AS SELECT * FROM CONVERTOPTIONSELECTION WHERE KEYID = @KeyID;
CREATE PROCEDURE CONVERTOPTIONSELECTION_SELECT_BYNAME (@KeyName TEXT(255)) AS SELECT * FROM CONVERTOPTIONSELECTION WHERE KEYNAME = @KeyName;
