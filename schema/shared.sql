-- ==================================================================================================================
-- schema/shared.sql: saved queries on tables all modules share that no module's file makes (format: see the top of
-- schema/core.sql). Append only; check with grep that no schema file makes a name before adding it.
-- ==================================================================================================================

-- @database user

-- OPENEDCHART (made by schema/easyThreads.sql): one opened chart by id or by file path, the opened charts of a chart
-- type, the highest id (the next id is one more), and a change to one (zalteRex's UserOpenedCharts 064 fills the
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
