-- ==================================================================================================================
-- schema/shared.sql: saved queries on tables all modules share that no module's file makes (format: see the top of
-- schema/core.sql). Append only; check with grep that no schema file makes a name before adding it.
-- ==================================================================================================================

-- @database user

-- OPENEDCHART (made by schema/easyThreads.sql): one opened chart by id or by file path, the opened charts of a chart
-- type, the highest id (the next id is one more), and a change to one (zalteRex's UserOpenedCharts fills the
-- parameters of OPENEDCHART_UPDATE in this order).
CREATE PROCEDURE OPENEDCHART_SELECT (@OpenedChartID LONG) AS SELECT * FROM OPENEDCHART WHERE OPENEDCHARTID = @OpenedChartID;
CREATE PROCEDURE OPENEDCHART_SELECT_BYNAME (@OpenedChartFilePath TEXT(255)) AS SELECT * FROM OPENEDCHART WHERE FILEPATH = @OpenedChartFilePath;
CREATE PROCEDURE OPENEDCHART_SELECT_BYCHARTTYPE (@OpenedChartChartTypeID LONG) AS
  SELECT * FROM OPENEDCHART WHERE CHARTTYPEID = @OpenedChartChartTypeID ORDER BY OPENEDCHARTID;
CREATE PROCEDURE OPENEDCHART_SELECT_MAXID AS SELECT MAX(OPENEDCHARTID) AS MAXID FROM OPENEDCHART;
CREATE PROCEDURE OPENEDCHART_UPDATE (@OpenedChartID LONG, @OpenedChartModuleID LONG, @OpenedChartChartTypeID LONG, @OpenedChartFilePath TEXT(255),
  @OpenedChartLocation TEXT(50), @OpenedChartSize TEXT(50), @OpenedChartWindowState TEXT(50), @OpenedChartSessionID LONG, @OpenedChartIsDeleted YESNO) AS
  UPDATE OPENEDCHART SET MODULEID = @OpenedChartModuleID, CHARTTYPEID = @OpenedChartChartTypeID, FILEPATH = @OpenedChartFilePath,
    LOCATION = @OpenedChartLocation, [SIZE] = @OpenedChartSize, WINDOWSTATE = @OpenedChartWindowState, SESSIONID = @OpenedChartSessionID,
    ISDELETED = @OpenedChartIsDeleted
  WHERE OPENEDCHARTID = @OpenedChartID;

-- TRIAL (made by schema/core.sql): one row a module, as the program ships them: the trial of each module starts
-- with the full period and not expired, its trial file (the module's MODULETRIALFILENAME) in the user's documents
-- folder. TrialManager finds the row by the module's id, so TRIALID is the module's id.
INSERT INTO TRIAL VALUES (1, 1, 30, false, 'easyThreads.trl', false, false, 'ADD');
INSERT INTO TRIAL VALUES (2, 2, 30, false, 'easyEmbFile.trl', false, false, 'ADD');
INSERT INTO TRIAL VALUES (3, 3, 30, false, 'zalteRex.trl', false, false, 'ADD');
INSERT INTO TRIAL VALUES (5, 5, 30, false, 'easyFabrics.trl', false, false, 'ADD');
INSERT INTO TRIAL VALUES (6, 6, 30, false, 'easyQuiltPatterns.trl', false, false, 'ADD');
INSERT INTO TRIAL VALUES (7, 7, 30, false, 'easyWebsites.trl', false, false, 'ADD');
INSERT INTO TRIAL VALUES (19, 19, 30, false, 'easySewingPatterns.trl', false, false, 'ADD');

-- @database user

-- MRU (made by schema/easyThreads.sql): the recently used list's lookups and its highest number (the next number is
-- one more; an empty list gives 0), as easyWebsites' MRU calls them.
CREATE PROCEDURE MRU_SELECT (@MruNumber LONG) AS SELECT MRU.* FROM MRU WHERE MRUNUMBER = @MruNumber;
CREATE PROCEDURE MRU_SELECT_BYNAME (@MruFileName TEXT(255)) AS SELECT MRU.* FROM MRU WHERE MRUFILENAME = @MruFileName ORDER BY MRUNUMBER;
CREATE PROCEDURE MRU_SELECT_BYCHARTTYPE (@MruChartTypeID LONG) AS SELECT MRU.* FROM MRU WHERE MRUCHARTTYPEID = @MruChartTypeID ORDER BY MRUNUMBER;
CREATE PROCEDURE MRU_SELECT_MAXID AS SELECT IIF(ISNULL(MAX(MRUNUMBER)), 0, MAX(MRUNUMBER)) AS MAXID FROM MRU;
-- CONVERTOPTIONSELECTION (made by schema/core.sql): the highest id (easyWebsites' UserConvertOptionSelections).
CREATE PROCEDURE CONVERTOPTIONSELECTION_SELECT_MAXID AS SELECT IIF(ISNULL(MAX(KEYID)), 0, MAX(KEYID)) AS MAXID FROM CONVERTOPTIONSELECTION;

-- @database system

-- FILENAME (made by schema/core.sql): the programs the update wizard (UpdateWizardForm) and check for updates
-- (CheckForUpdatesWizardForm) start by name: the unzip program beside them, and the setup program of the upgrade
-- package (the package the web server's stand-in serves holds Setup.sh).
INSERT INTO FILENAME VALUES (11, 'Unzip', 'unzip.exe');
INSERT INTO FILENAME VALUES (12, 'Upgrade', 'Setup.sh');
