/*
 * Supplies the text and paths that a report-contents view needs: the contents of a file read
 * through FileFunctions, error-log file names and directories from two configuration sources, and
 * a line-break conversion. The system-wide values come from Config_System, and the module values
 * come from Config_Module_easyThreads. Every getter builds a new configuration object and loads it
 * before reading one property, so no configuration state is kept between calls. The class holds no
 * instance state that its methods read.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.UpdateDAO;

namespace QuanoLix.easySuite.Controllers.UnhandledExceptionController
{
    //*******************************************************************
    //NAME         : ViewReportContentsManager.cs
    //CREATION DATE: 6/1/2010
    //DESCRIPTION  : This class handles the actions for the 
    //               ViewReportContentsManager object.
    public class ViewReportContentsManager
    {
        private const string MODULENAME = "ViewReportContentsManager.cs";

        //create and initialize the error log
        ErrorLogger errorLogger = new ErrorLogger();


        /// <summary>
        /// Initializes a new instance of the <see cref="ViewReportContentsManager"/> class.
        /// </summary>
        public ViewReportContentsManager()
        {
        }


        //*************************************************************
        //NAME        : GetFileText
        //CREATION DATE: 6/1/2010
        public string GetFileText(string filePath, bool isEncrypted)
        {
            // Returns the text from FileFunctions.OpenFile. The first two arguments are passed
            // through, and the third is fixed at false, whereas
            // ViewReportDetailsManager.GetFileText passes true.
            string fileText = "";


            //create an instance of the File Functions class
            FileFunctions fileFunctions = new FileFunctions();
            fileText = fileFunctions.OpenFile(filePath, isEncrypted, false);
            fileFunctions = null;


            return fileText;
        }



        //*************************************************************
        //NAME        : GetFile_ErrorLog
        //CREATION DATE: 7/29/2010
        public string GetFile_ErrorLog()
        {
            // Error-log file name from the system-wide configuration, reloaded on every call.
            string file_ErrorLog = "";
            Config_System config_System = new Config_System();

            config_System.Load();
            file_ErrorLog = config_System.File_ErrorLog;
            config_System = null;


            return file_ErrorLog;
        }



        //*************************************************************
        //NAME        : GetModuleFile_ErrorLog
        //CREATION DATE: 7/29/2010
        public string GetModuleFile_ErrorLog()
        {
            // Error-log file name from the module configuration instead of the system
            // configuration, so it can differ from GetFile_ErrorLog's result.
            string file_ErrorLog = "";


            Config_Module_easyThreads Config_Module_easyThreads = new Config_Module_easyThreads();
            // Load must run before File_ErrorLog is read; otherwise the property would be read
            // from an unloaded object.
            Config_Module_easyThreads.Load();
            file_ErrorLog = Config_Module_easyThreads.File_ErrorLog;
            Config_Module_easyThreads = null;


            return file_ErrorLog;
        }



        //*************************************************************
        //NAME        : GetDirectory_Program
        //CREATION DATE: 1/30/2010
        public string GetDirectory_Program()
        {
            string directory_program = "";
            Config_System config_System = new Config_System();


            config_System.Load();
            directory_program = config_System.Directory_Program;
            config_System = null;


            return directory_program;
        }


        //*************************************************************
        //NAME        : GetDirectory_UserData
        //CREATION DATE: 1/30/2010
        public string GetDirectory_UserData()
        {
            // User-data directory from the system configuration. Like the other getters, it
            // reloads the configuration on each call.
            string directory_userdata = "";
            Config_System config_System = new Config_System();


            config_System.Load();
            directory_userdata = config_System.Directory_UserData;
            config_System = null;


            return directory_userdata;
        }



        //*************************************************************
        //NAME        : GetModuleDirectory_Program
        //CREATION DATE: 1/30/2010
        public string GetModuleDirectory_Program()
        {
            // Program directory from the module configuration, kept separate from
            // GetDirectory_Program's system-wide value.
            string directory_program = "";

            Config_Module_easyThreads Config_Module_easyThreads = new Config_Module_easyThreads();

            Config_Module_easyThreads.Load();
            directory_program = Config_Module_easyThreads.Directory_Program;
            Config_Module_easyThreads = null;


            return directory_program;
        }

        /// <summary>
        /// Passes the text to CommonConvertFunctions.ConvertCRLFToNewLine and returns its result
        /// unchanged. GetMessageBody uses the same conversion.
        /// </summary>
        public string ConvertCRLFToNewLine(string text)
        {
            string convertedText = "";

            CommonConvertFunctions CommonConvertFunctions = new CommonConvertFunctions();
            convertedText = CommonConvertFunctions.ConvertCRLFToNewLine(text);
            CommonConvertFunctions = null;


            return convertedText;
        }

    }
}
