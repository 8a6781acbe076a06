/*
 * Carries one opened chart's values as plain settable properties: integer ids for the chart, its
 * chart type and its session, with the file path and window placement held as strings. No property
 * checks or converts what it is given, and the class neither reads nor writes storage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;


namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
    /// <summary>
    /// Summary description for OpenedChart
    /// </summary>
    /// 
    public class OpenedChart
    {
        private Int32 openedChartID;
        private Int32 openedChartChartTypeID;
        private String openedChartFilePath;
        private String openedChartLocation;
        /// <summary>
        /// Location and size are kept as text, so whatever format a caller writes is stored as is,
        /// and any parsing falls to the code that reads it.
        /// </summary>
        private String openedChartSize;
        private String openedChartWindowState;
        private Int32 openedChartSessionID;

        public OpenedChart()
        {
        }

        public Int32 OpenedChartID
        {
            get { return openedChartID; }
            set { openedChartID = value; }
        }
        public Int32 OpenedChartChartTypeID
        {
            get { return openedChartChartTypeID; }
            set { openedChartChartTypeID = value; }
        }
        public String OpenedChartFilePath
        {
            get { return openedChartFilePath; }
            set { openedChartFilePath = value; }
        }
        public String OpenedChartLocation
        {
            get { return openedChartLocation; }
            set { openedChartLocation = value; }
        }
        public String OpenedChartSize
        {
            get { return openedChartSize; }
            set { openedChartSize = value; }
        }
        public String OpenedChartWindowState
        {
            get { return openedChartWindowState; }
            set { openedChartWindowState = value; }
        }
        public Int32 OpenedChartSessionID
        {
            get { return openedChartSessionID; }
            set { openedChartSessionID = value; }
        }
    }
}
