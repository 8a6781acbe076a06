using System.Data;
using System.Windows.Forms;
using System.Drawing;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;


namespace QuanoLix.easySuite.Controllers.UnhandledExceptionController
{
    //*******************************************************************
    //NAME         : ViewReportDetailsManager.cs
    //CREATION DATE: 6/1/2010
    //DESCRIPTION  : This class handles the actions for the 
    //               ViewReportDetailsManager object.
    public class ViewReportDetailsManager
    {
        private const string MODULENAME = "ViewReportDetailsManager.cs";

        //create and initialize the error log
        ErrorLogger errorLogger = new ErrorLogger();


        private int currentModuleID = 0;

        //track the window states
        private Point previousLocation = new Point(0, 0);


        /// <summary>
        /// Initializes a new instance of the <see cref="ViewReportDetailsManager"/> class.
        /// </summary>
        public ViewReportDetailsManager()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ViewReportDetailsManager"/> class.
        /// </summary>
        /// <param name="currentmoduleid">The currentmoduleid.</param>
        public ViewReportDetailsManager(int currentmoduleid)
        {
            currentModuleID = currentmoduleid;
        }


        //*************************************************************
        //NAME        : GetProgramName
        //CREATION DATE: 1/30/2010
        public string GetProgramName()
        {
            string programname = "";
            Config_System config_System = new Config_System();


            config_System.Load();
            programname = config_System.ProgramName;
            config_System = null;


            return programname;
        }


        //*************************************************************
        //NAME        : GetWebsite_DataCollectionPolicy
        //CREATION DATE: 7/29/2010
        public string GetWebsite_DataCollectionPolicy()
        {
            string website_DataCollectionPolicy = "";
            Config_System config_System = new Config_System();


            // The config is loaded afresh on every call, so the policy link reflects the stored
            // system settings at that moment.
            config_System.Load();
            website_DataCollectionPolicy = config_System.Website_DataCollectionPolicy;
            config_System = null;


            return website_DataCollectionPolicy;
        }


        //*************************************************************
        //NAME        : GetModuleDataRow
        //CREATION DATE: 4/15/2010
        public DataRow GetModuleDataRow(int moduleID)
        {
            DataRow dataRow = null;

            Modules modules = new Modules();
            // The row from Find is handed back as is. The report builder treats null as module not
            // found and leaves its module section out.
            dataRow = modules.Find(moduleID);
            modules = null;

            return dataRow;
        }



        //*************************************************************
        //NAME        : GetFileText
        //CREATION DATE: 6/1/2010
        public string GetFileText(string filePath, bool isEncrypted)
        {
            string fileText = "";


            //create an instance of the File Functions class
            FileFunctions fileFunctions = new FileFunctions();
            // This passes true as the third argument, unlike
            // ViewReportContentsManager.GetFileText, which passes false for the same file call.
            fileText = fileFunctions.OpenFile(filePath, isEncrypted, true);
            fileFunctions = null;


            return fileText;
        }
    }
}
