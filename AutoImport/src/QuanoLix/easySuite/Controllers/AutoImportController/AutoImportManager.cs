using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MatchController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Views.EmbroideryDesignView;

using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;
using ThreadsImportManager = QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController.ImportManager;
using DesignsImportManager = QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImportController.ImportManager;

namespace QuanoLix.easySuite.Controllers.AutoImportController
{
  /// <summary>
  /// Does the Auto Importer's work: which modules it may import into (active, and the Pro
  /// edition), its preferences, and the import of one embroidery design file into easyThreads
  /// (its thread colours, matched to the threads of the default brand, as a favourites list named
  /// after the design) and into easyEmbFile (the design itself), through each module's own import
  /// manager.
  /// </summary>
  public class AutoImportManager
  {
    private const string MODULENAME = "AutoImportManager.cs";
    private const int MODULEID_EASYTHREADS = 1;
    private const int MODULEID_EASYEMBFILE = 2;

    public ErrorLogger errorLogger = new ErrorLogger();
    public easyModule currentModule;
    /// <summary>
    /// The design's thread colours ("r,g,b"), the progress bar and the label of the form, handed
    /// over before each import.
    /// </summary>
    public ArrayList rgbArrayList;
    public ProgressBar progressBar;
    public Label labelCurrentProcess;
    public string errorMessage = "";

    private delegate bool ImportFileCallback(string filePath);

    #region Constructor
    /// <summary>
    /// Gives the module what the shell gives it before it loads: the system config and
    /// preferences, the embroidery converter, and its own config and preferences.
    /// </summary>
    public AutoImportManager(easyModule currentmodule)
    {
      currentModule = currentmodule;
      if(currentModule != null)
      {
        if(currentModule.systemConfig_System == null)
        {
          Config_System config_System = new Config_System();
          config_System.Load();
          currentModule.systemConfig_System = config_System;
        }
        if(currentModule.systemPreference == null)
        {
          Preference preference = new Preference();
          preference.Load();
          currentModule.systemPreference = preference;
        }
        if(currentModule.embroideryDesignConverter == null)
        {
          currentModule.embroideryDesignConverter = new D7DiscIO.clsDiscIOClass();
        }
        currentModule.LoadModuleConfig(currentModule.currentModuleID);
        currentModule.LoadModulePreferences(currentModule.currentModuleID);
      }
    }
    #endregion

    #region Modules and Licence
    /// <summary>
    /// The module is in the program and active.
    /// </summary>
    public bool IsModuleActive(int moduleID)
    {
      bool isActive = false;
      Modules modules = new Modules();
      DataRow dataRow = modules.Find(moduleID);
      if(dataRow != null)
      {
        isActive = Convert.ToBoolean(dataRow[modules.FIELD_MODULEISINCLUDED].ToString())
          && Convert.ToBoolean(dataRow[modules.FIELD_MODULEISACTIVE].ToString());
      }
      modules = null;
      return isActive;
    }

    /// <summary>
    /// The module's licence holds an edition activation key (the Pro edition); a trial has no
    /// licence row.
    /// </summary>
    public bool IsProEdition(int moduleID)
    {
      bool isProEdition = false;
      Licenses licenses = new Licenses();
      DataRow dataRow = licenses.FindByModule(moduleID);
      if(dataRow != null)
      {
        isProEdition = dataRow[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() != "";
      }
      licenses = null;
      return isProEdition;
    }

    public string GetModuleName(int moduleID)
    {
      string moduleName = "";
      Modules modules = new Modules();
      DataRow dataRow = modules.Find(moduleID);
      if(dataRow != null)
      {
        moduleName = dataRow[modules.FIELD_MODULENAME].ToString();
      }
      modules = null;
      return moduleName;
    }
    #endregion

    #region Messages and Website
    public DialogResult DisplayMessage(string message, string messageBoxTitle, MessageBoxButtons messageBoxButtons)
    {
      CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
      DialogResult result = commonFormFunctions.MsgBox(null, message, messageBoxTitle, messageBoxButtons);
      commonFormFunctions = null;
      return result;
    }

    public DialogResult DisplayMessage(string message, MessageBoxButtons messageBoxButtons)
    {
      return DisplayMessage(message, getConfig_System().ProgramName, messageBoxButtons);
    }

    /// <summary>
    /// Opens the website's page for buying the Pro edition.
    /// </summary>
    public void OpenWebsite()
    {
      string websiteUrl = getConfig_System().Website_PurchaseEditionUpgrade;
      try
      {
        if(!String.IsNullOrEmpty(websiteUrl))
        {
          Process.Start(websiteUrl);
        }
      }
      catch(Exception ex)
      {
        errorLogger.LogError(MODULENAME, "OpenWebsite()", ex.Message + Environment.NewLine + "websiteUrl = " + websiteUrl, ex.StackTrace, ex);
      }
    }

    public void RegisterOCXs()
    {
      EmbroideryDesignForm embroideryDesignForm = new EmbroideryDesignForm();
      embroideryDesignForm.ProgramDirectory = getConfig_System().Directory_Program;
      embroideryDesignForm.RegisterOCXs();
      embroideryDesignForm = null;
    }
    #endregion

    #region Preferences and File Types
    public bool SavePreferences(string directory, bool displayDuringImport, bool module1On, bool module2On)
    {
      Preference preference = new Preference();
      preference.Load();
      preference.AutoImport_Directory = directory;
      preference.AutoImport_DisplayDuringImport = displayDuringImport;
      preference.AutoImport_Module1On = module1On;
      preference.AutoImport_Module2On = module2On;
      bool success = preference.Save();
      preference = null;
      return success;
    }

    /// <summary>
    /// The embroidery design extensions, comma separated ("pes,dst").
    /// </summary>
    public string GetEmbroideryFileExtensions()
    {
      return getConfig_System().Extension_EmbroideryFiles;
    }

    public bool IsExtensionLegal(string fileName)
    {
      string extension = Path.GetExtension(fileName).TrimStart('.').ToLower();
      bool isLegal = false;
      if(extension != "")
      {
        foreach(string embroideryExtension in GetEmbroideryFileExtensions().Split(','))
        {
          if(embroideryExtension.Trim().ToLower() == extension)
          {
            isLegal = true;
            break;
          }
        }
      }
      return isLegal;
    }
    #endregion

    #region Import Methods
    /// <summary>
    /// Matches each thread colour of the design to the nearest thread of easyThreads' default
    /// brand and saves them as a favourites list named after the design. Without colours from
    /// the form the import manager reads them from the file. Runs on the form's thread, where
    /// the import managers update its progress bar.
    /// </summary>
    public bool ImportFile_easythreads(string filePath)
    {
      if(progressBar != null && progressBar.InvokeRequired)
      {
        return (bool)progressBar.Invoke(new ImportFileCallback(ImportFile_easythreads), new object[] {filePath});
      }

      bool success = false;
      errorMessage = "";
      try
      {
        ThreadsImportManager importManager = new ThreadsImportManager(MODULEID_EASYTHREADS, progressBar, labelCurrentProcess, currentModule);
        int brandID = importManager.GetBrandID(importManager.GetDefaultBrandName());
        List<int[]> threadPairs = new List<int[]>();

        if(rgbArrayList != null && rgbArrayList.Count > 0)
        {
          MatchManager matchManager = new MatchManager();
          MatchingThreads matchingThreadsDAO = new MatchingThreads();
          importManager.InitializeProgressBar("Matching the colours of " + Path.GetFileName(filePath), 0, rgbArrayList.Count, 1);
          foreach(object rgb in rgbArrayList)
          {
            importManager.UpdateProgressBar("Matching the colours of " + Path.GetFileName(filePath));
            DataRow[] matchingThreads = matchManager.FindMatchingThreads(rgb.ToString(), brandID, 1);
            if(matchingThreads != null && matchingThreads.Length > 0)
            {
              threadPairs.Add(new int[] {Convert.ToInt32(matchingThreads[0][matchingThreadsDAO.FIELD_MATCHINGTHREADTHREADID].ToString()), 0});
            }
          }
          importManager.TerminateProgressBar();
          matchManager = null;
          matchingThreadsDAO = null;
        }
        else
        {
          threadPairs = importManager.ReadThreads(new string[] {filePath}, brandID);
        }

        if(threadPairs.Count > 0)
        {
          success = importManager.ImportIntoFavorites(Path.GetFileNameWithoutExtension(filePath), threadPairs);
        }
        errorMessage = importManager.errorMessage;
        importManager = null;
      }
      catch(Exception ex)
      {
        errorMessage = ex.Message;
        errorLogger.LogError(MODULENAME, "ImportFile_easythreads()", ex.Message + Environment.NewLine + "filePath = " + filePath, ex.StackTrace, ex);
      }
      return success;
    }

    /// <summary>
    /// Adds the design to easyEmbFile, under a category named after its folder.
    /// </summary>
    public bool ImportFile_easyDesigns(string filePath)
    {
      if(progressBar != null && progressBar.InvokeRequired)
      {
        return (bool)progressBar.Invoke(new ImportFileCallback(ImportFile_easyDesigns), new object[] {filePath});
      }

      bool success = false;
      errorMessage = "";
      try
      {
        DesignsImportManager importManager = new DesignsImportManager(progressBar, labelCurrentProcess, MODULEID_EASYEMBFILE, currentModule);
        importManager.config_System = getConfig_System();
        DesignsImportManager.EmbroideryDesignFormat[] formats = {importManager.GetEmbroideryDesignFormat(Path.GetExtension(filePath))};
        success = importManager.ImportEmbroideryDesigns(DesignsImportManager.SourceType.FromFile, "", filePath, formats);
        errorMessage = importManager.errorMessage;
        importManager = null;
      }
      catch(Exception ex)
      {
        errorMessage = ex.Message;
        errorLogger.LogError(MODULENAME, "ImportFile_easyDesigns()", ex.Message + Environment.NewLine + "filePath = " + filePath, ex.StackTrace, ex);
      }
      return success;
    }
    #endregion

    #region Preview
    /// <summary>
    /// Copies the design to a work folder of its own (the file in the watched folder may still be
    /// in use) and returns the copy's path; "" when it cannot be copied.
    /// </summary>
    public string CopyFile(string filePath)
    {
      string copyFilePath = "";
      try
      {
        string folder = Path.Combine(Path.GetTempPath(), "EOS", "AutoImport");
        Directory.CreateDirectory(folder);
        copyFilePath = Path.Combine(folder, Path.GetFileName(filePath));
        File.Copy(filePath, copyFilePath, true);
      }
      catch(Exception ex)
      {
        errorLogger.LogError(MODULENAME, "CopyFile()", ex.Message + Environment.NewLine + "filePath = " + filePath, ex.StackTrace, ex);
        copyFilePath = "";
      }
      return copyFilePath;
    }

    /// <summary>
    /// The picture of the design, drawn by the embroidery design form; null when there is none.
    /// </summary>
    public Image GetImage(string filePath)
    {
      Image image = null;
      if(!String.IsNullOrEmpty(filePath))
      {
        EmbroideryDesignForm embroideryDesignForm = new EmbroideryDesignForm(currentModule, currentModule.embroideryDesignConverter);
        image = embroideryDesignForm.GetImage(filePath);
        embroideryDesignForm = null;
      }
      return image;
    }
    #endregion

    private Config_System getConfig_System()
    {
      Config_System config_System = (currentModule != null) ? currentModule.systemConfig_System : null;
      if(config_System == null)
      {
        config_System = new Config_System();
        config_System.Load();
      }
      return config_System;
    }
  }
}
