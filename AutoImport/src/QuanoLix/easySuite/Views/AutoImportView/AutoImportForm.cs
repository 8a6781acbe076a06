/*
 * Runs a tray-resident window that watches one folder and imports each new or renamed embroidery
 * design file into up to two modules. Main allows a single running copy, and its exception
 * handlers log, show a dialog and end the process. Form_Load reads the saved preferences and shows
 * each module's ON/OFF group only when the manager reports that module as active and Pro. OK saves
 * the preferences, then starts or stops the FileSystemWatcher. Watcher events call importFile on a
 * worker thread, so every UI change there goes through setters that marshal to the form's thread
 * with Invoke.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.Views.EmbroideryDesignView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedSplashView;
using QuanoLix.easySuite.Views.UnhandledExceptionView;
using QuanoLix.easySuite.Controllers.AutoImportController;


namespace QuanoLix.easySuite.Views.AutoImportView
{
  /// <summary>
  /// Summary description for AutoImportForm.
  /// </summary>
  public class AutoImportForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Module tag written into every log entry made by this form.
    /// </summary>
    private const string MODULENAME = "AutoImportForm.cs";
    /// <summary>
    /// ShowWindow command values; Main passes SW_SHOWMAXIMIZED to raise the copy that is already
    /// running.
    /// </summary>
    public const int SW_SHOWNORMAL = 1;
    public const int SW_SHOWMAXIMIZED = 3;
    /// <summary>
    /// Module context handed to AutoImportManager and to EmbroideryDesignForm. Every constructor
    /// sets it before the manager is built.
    /// </summary>
    public easyModule currentModule;
    /// <summary>
    /// Stays null when its constructor throws. Most callers here check for null first, and
    /// Form_Closing clears it.
    /// </summary>
    public AutoImportManager autoImportManager;
    public ErrorLogger errorLogger = new ErrorLogger();
    public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
    public string filePath = "";
    public string fileExtensions = "";
    /// <summary>
    /// Separator for the extension list that the manager returns; InitializeVariables splits on it.
    /// </summary>
    public string delimiter = ",";
    public string message = "";
    public int errorCode = 0;
    public string errorMessage = "";
    public string[] fileExtensionsArray;
    public char[] charDelimiter;
    /// <summary>
    /// Created by FileSystemWatcherOn and dropped by FileSystemWatcherOff and Form_Closing; null
    /// means no folder is being watched.
    /// </summary>
    public System.IO.FileSystemWatcher fileSystemWatcher;
    /// <summary>
    /// Ids passed to the manager's module queries: module 1 backs the first group box and module 2
    /// the second.
    /// </summary>
    private int module1ID = 1;
    private int module2ID = 2;
    /// <summary>
    /// Pixel gaps used by the resize handlers: heightSpacer is the vertical gap and widthSpacer the
    /// horizontal margin.
    /// </summary>
    private int heightSpacer = 3;
    private int widthSpacer = 10;
    /// <summary>
    /// Read from preferences in InitializeVariables; importFile uses it to decide whether to show
    /// the form while importing.
    /// </summary>
    public bool displayDuringImport = false;
    /// <summary>
    /// Path of the preview copy made by setImage(string, AutoImportManager).
    /// </summary>
    private string filePathToDelete;
    public System.Data.DataTable modulesDataTable;
    public System.Data.DataTable licensesDataTable;
    public System.Data.DataTable usersDataTable;
    /// <summary>
    /// Created on the first accepted import and reused for every later file.
    /// </summary>
    public EmbroideryDesignForm embroideryDesignForm = null;
    private PictureBox pictureBoxTop;
    public System.Windows.Forms.Panel panelLeftSide;
    public System.Windows.Forms.Panel panelHeader;
    public System.Windows.Forms.Label labelTitle;
    public System.Windows.Forms.Label labelDescription;
    public System.Windows.Forms.Panel panelDetails;
    public System.Windows.Forms.Label labelAutoImport_Directory;
    public System.Windows.Forms.TextBox textBoxAutoImport_Directory;
    public System.Windows.Forms.Button buttonBrowseAutoImport_Directory;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogAutoImport_Directory;
    private System.Windows.Forms.CheckBox checkBoxDisplayAutoImporterDuringImport;
    public System.Windows.Forms.GroupBox groupBoxAutoImportModule1;
    public System.Windows.Forms.RadioButton radioButtonModule1ON;
    public System.Windows.Forms.RadioButton radioButtonModule1OFF;
    public System.Windows.Forms.GroupBox groupBoxAutoImportModule2;
    public System.Windows.Forms.RadioButton radioButtonModule2ON;
    public System.Windows.Forms.RadioButton radioButtonModule2OFF;
    public System.Windows.Forms.Panel panelFooter;
    public System.Windows.Forms.Button buttonOK;
    public System.Windows.Forms.Button buttonCancel;
    public System.Windows.Forms.Panel panelProgress;
    public System.Windows.Forms.Label labelCurrentProcess;
    public System.Windows.Forms.ProgressBar progressBar;
    public System.Windows.Forms.PictureBox pictureBoxDesignImage;
    private System.Windows.Forms.NotifyIcon notifyIcon;
    /// <summary>
    /// Makes only the first import wait 5000 ms before the file is read; importFile clears it.
    /// </summary>
    private bool firstTime = true;
    /// <summary>
    /// Limits the COM-registration retry in Form_Load to a single attempt.
    /// </summary>
    private bool attemptRegisterOCX = false;
    public System.ComponentModel.Container components = null;
    /// <summary>
    /// Win32 call used by Main to restore the other running copy's main window.
    /// </summary>
    [DllImport("user32.dll", EntryPoint="ShowWindow", CallingConvention=CallingConvention.StdCall)]
    public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    /// <summary>
    /// Win32 call used by Main to give that window the focus after it is shown.
    /// </summary>
    [DllImport("user32.dll", EntryPoint="SetForegroundWindow", CallingConvention=CallingConvention.StdCall)]
    public static extern bool SetForegroundWindow(IntPtr hWnd);

    #region Main() Method
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    #region public static void Main()
    public static void Main() 
    {
      // Single-instance entry point: a second launch raises the existing window and exits, except
      // under the debugger host.
      try
      { 
        // Handlers are attached before any window exists. SetUnhandledExceptionMode must run
        // before the first control is created, or it throws.
        Application.ThreadException += new ThreadExceptionEventHandler(AutoImportForm.Application_ThreadException);
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        // Catches exceptions from any thread that the UI thread handler never sees.
        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(AutoImportForm.LastChanceHandler);
        Process[] existingProcesses;
        // The result includes this process, so a count above one means another copy is running.
        existingProcesses = System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName);
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        if(existingProcesses.Length > 1)
        {
          Process process_me = Process.GetCurrentProcess();
          // A name ending in ".vshost" is the Visual Studio hosting process, which keeps running
          // between debug runs; it is let through so debugging still opens a window.
          if (process_me.ProcessName.EndsWith(".vshost"))
          {
            Application.Run(new AutoImportForm());
          }
          else
          {
            // Takes the first process with the same name and a different id, maximizes and focuses
            // its main window, then stops looking.
            foreach(Process p in Process.GetProcessesByName(process_me.ProcessName))
            {
              if (p.Id != process_me.Id)
              {
                AutoImportForm.ShowWindow(p.MainWindowHandle, AutoImportForm.SW_SHOWMAXIMIZED);
                AutoImportForm.SetForegroundWindow(p.MainWindowHandle);
                break;
              }
            }
            // No message loop is running yet, so this simply returns and Main ends, leaving only
            // the earlier copy.
            Application.Exit();
          }
        }
        else
        {
          Application.Run(new AutoImportForm());
        }
      }
      catch(System.ObjectDisposedException)
      {
      }
      catch(Exception ex)
      {
        // The exception is passed on as a terminating one, so LastChanceHandler logs it, shows the
        // error dialog and exits.
        AutoImportForm.LastChanceHandler(new Object(), new UnhandledExceptionEventArgs(ex, true));
      }
    }
    #endregion
    #region private static void LastChanceHandler(Object sender, UnhandledExceptionEventArgs args)
    /// <summary>
    /// Logs the exception and shows the error dialog only when the runtime reports it as
    /// terminating. Either way the finally block ends the process with exit code 0.
    /// </summary>
    private static void LastChanceHandler(Object sender, UnhandledExceptionEventArgs args)
    {
      ErrorLogger logger = new ErrorLogger();
      try
      {
        // When ExceptionObject is not an Exception this cast throws, and the catch below logs that
        // failure instead.
        Exception ex = (Exception)args.ExceptionObject;
        (logger).LogError("", "", "UNHANDLED EXCEPTION: " + ex.Message + System.Environment.NewLine + "Exception String: " + ex.ToString(),
          ex.StackTrace, ex);

        if (args.IsTerminating)
        {
          (logger).LogError("", "", "The application is terminating.", "", ex);
          using(UnhandledException unhandledException = new UnhandledException("Auto Importer™", "easySuite.AutoImportView.exe"))
          {
            unhandledException.ShowDialog();
          }
        }
        else
        {/* do not display the exception form, can't have it trapping exceptions in the AutoImportView */
          (logger).LogError("", "", "The application is not terminating.", "", ex);
        }
      }
      catch(Exception ex)
      {
        (logger).LogError(MODULENAME, "LastChanceHandler()", "UNHANDLED EXCEPTION in unhandled exception handler: " + ex.Message + System.Environment.NewLine + "Exception String: " + ex.ToString(), ex.StackTrace, ex);
      }
      finally
      {
        // Runs after both the normal path and the failed-logging path, so the process never
        // continues past this handler.
        Environment.Exit(0);
      }
    }
    #endregion
    #region private static void Application_ThreadException(object sender, ThreadExceptionEventArgs t)
    /// <summary>
    /// Handles exceptions from the UI thread: logs them, always shows the error dialog, then exits.
    /// </summary>
    private static void Application_ThreadException(object sender, ThreadExceptionEventArgs t)
    {    
      ErrorLogger logger = new ErrorLogger();
      try
      {
        Exception ex = t.Exception;
        (logger).LogError("", "", "UNHANDLED EXCEPTION: " + ex.Message + System.Environment.NewLine + "Exception String: " + ex.ToString(),
          ex.StackTrace, ex);
        /* Display a GUI version of the Exception */
        using (UnhandledException unhandledException = new UnhandledException("Auto Importer™", "easySuite.AutoImportView.exe"))
        {
          // ShowDialog blocks until the user closes the dialog, so the exit below waits for the
          // user.
          unhandledException.ShowDialog();
        }
      }
      catch
      {
        (logger).LogError(MODULENAME, "Application_ThreadException()", "UNHANDLED EXCEPTION in Application_ThreadException: " + t.Exception.Message + System.Environment.NewLine + "Exception String: " + t.Exception.ToString(),
          t.Exception.StackTrace, t.Exception);
      }
      finally
      {
        // Exit code 0 is used on every path, including when logging inside the catch fails.
        Environment.Exit(0);
      }
    }
    #endregion
    #endregion

    #region Constructor
    #region public AutoImportForm()
    /// <summary>
    /// Constructor used by Main. It builds its own easyThread module from a new hidden Form, a new
    /// OpenFileDialog and a new status bar.
    /// </summary>
    public AutoImportForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      Rectangle workingRectangle = Screen.PrimaryScreen.WorkingArea;
      // The start position must be Manual, or Windows Forms ignores the Location set below.
      this.StartPosition = FormStartPosition.Manual; 
      // Places the form in the bottom-right corner of the primary screen's working area. Example:
      // a working area of 1920x1040 and a form of 490x360 give Location (1430, 680).
      this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - this.Width, 
        Screen.PrimaryScreen.WorkingArea.Height - this.Height);

      Form parentForm = new Form();
      int aggregatedProcessID = 12345678;
      OpenFileDialog filename = new OpenFileDialog();
      SuiteStatusBar suiteStatusBar = new SuiteStatusBar();
      // The three table fields have not been assigned yet in this constructor, so their initial
      // values are what the module receives.
      easyModule easyThread = new easyThread(suiteStatusBar, parentForm, aggregatedProcessID, filename,
        modulesDataTable, licensesDataTable, usersDataTable, (ThreadedSplashForm)null);
      currentModule = easyThread;

      // If the manager fails, the error is only logged. Form_Load then finds no active module and
      // closes the form without a message, because that message is sent through the manager.
      try
      {
        autoImportManager = new AutoImportManager(currentModule);
      }
      catch(Exception ex)
      {
        errorLogger.LogError(MODULENAME, "AutoImportForm() constructor", ex.Message, ex.StackTrace, ex);
      }
    }
    #endregion

    #region public AutoImportForm(System.Data.DataTable modulesdatatable, System.Data.DataTable licensesdatatable, System.Data.DataTable usersdatatable)
    /// <summary>
    /// Same setup as the parameterless constructor, but also stores the three tables passed in.
    /// </summary>
    public AutoImportForm(System.Data.DataTable modulesdatatable, System.Data.DataTable licensesdatatable, System.Data.DataTable usersdatatable)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      Rectangle workingRectangle = Screen.PrimaryScreen.WorkingArea;
      this.StartPosition = FormStartPosition.Manual; 
      this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - this.Width, 
        Screen.PrimaryScreen.WorkingArea.Height - this.Height);

      Form parentForm = new Form();
      int aggregatedProcessID = 12345678;
      OpenFileDialog filename = new OpenFileDialog();
      SuiteStatusBar suiteStatusBar = new SuiteStatusBar();
      easyModule easyThread = new easyThread(suiteStatusBar, parentForm, aggregatedProcessID, filename,
        modulesDataTable, licensesDataTable, usersDataTable, (ThreadedSplashForm)null);
      currentModule = easyThread;

      // The tables are stored for the form's own use; the manager below is given only
      // currentModule.
      modulesDataTable = modulesdatatable;
      licensesDataTable = licensesdatatable;
      usersDataTable = usersdatatable;

      try
      {
        autoImportManager = new AutoImportManager(currentModule);
      }
      catch (Exception ex)
      {
        errorLogger.LogError(MODULENAME, "AutoImportForm() constructor", ex.Message, ex.StackTrace, ex);
      }
    }
    #endregion

    #region public AutoImportForm(QuanoLix.easySuite.easyModules.easyModule currentmodule, System.Data.DataTable modulesdatatable, System.Data.DataTable licensesdatatable, System.Data.DataTable usersdatatable)
    /// <summary>
    /// Uses the caller's module instead of building an easyThread, so the manager shares the
    /// caller's module state.
    /// </summary>
    public AutoImportForm(QuanoLix.easySuite.easyModules.easyModule currentmodule, System.Data.DataTable modulesdatatable, System.Data.DataTable licensesdatatable, System.Data.DataTable usersdatatable)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      Rectangle workingRectangle = Screen.PrimaryScreen.WorkingArea;
      this.StartPosition = FormStartPosition.Manual; 
      this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - this.Width, 
        Screen.PrimaryScreen.WorkingArea.Height - this.Height);

      currentModule = currentmodule;

      modulesDataTable = modulesdatatable;
      licensesDataTable = licensesdatatable;
      usersDataTable = usersdatatable;

      try
      {
        autoImportManager = new AutoImportManager(currentModule);
      }
      catch (Exception ex)
      {
        errorLogger.LogError(MODULENAME, "AutoImportForm() constructor", ex.Message, ex.StackTrace, ex);
      }
    }
    #endregion
    #endregion
    #region Dispose Method
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Disposes the designer's component container only on an explicit Dispose, not when called
      // from the finalizer.
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #endregion 

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoImportForm));
      this.pictureBoxTop = new System.Windows.Forms.PictureBox();
      this.panelLeftSide = new System.Windows.Forms.Panel();
      this.panelHeader = new System.Windows.Forms.Panel();
      this.labelTitle = new System.Windows.Forms.Label();
      this.labelDescription = new System.Windows.Forms.Label();
      this.panelDetails = new System.Windows.Forms.Panel();
      this.labelAutoImport_Directory = new System.Windows.Forms.Label();
      this.textBoxAutoImport_Directory = new System.Windows.Forms.TextBox();
      this.buttonBrowseAutoImport_Directory = new System.Windows.Forms.Button();
      this.groupBoxAutoImportModule1 = new System.Windows.Forms.GroupBox();
      this.radioButtonModule1ON = new System.Windows.Forms.RadioButton();
      this.radioButtonModule1OFF = new System.Windows.Forms.RadioButton();
      this.groupBoxAutoImportModule2 = new System.Windows.Forms.GroupBox();
      this.radioButtonModule2ON = new System.Windows.Forms.RadioButton();
      this.radioButtonModule2OFF = new System.Windows.Forms.RadioButton();
      this.panelProgress = new System.Windows.Forms.Panel();
      this.labelCurrentProcess = new System.Windows.Forms.Label();
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.pictureBoxDesignImage = new System.Windows.Forms.PictureBox();
      this.panelFooter = new System.Windows.Forms.Panel();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.folderBrowserDialogAutoImport_Directory = new System.Windows.Forms.FolderBrowserDialog();
      this.checkBoxDisplayAutoImporterDuringImport = new System.Windows.Forms.CheckBox();
      this.notifyIcon = new System.Windows.Forms.NotifyIcon();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).BeginInit();
      this.panelDetails.SuspendLayout();
      this.groupBoxAutoImportModule1.SuspendLayout();
      this.groupBoxAutoImportModule2.SuspendLayout();
      this.SuspendLayout();
      // 
      // pictureBoxTop
      // 
      this.pictureBoxTop.BackColor = System.Drawing.SystemColors.Control;
      this.pictureBoxTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTop.Image")));
      this.pictureBoxTop.Location = new System.Drawing.Point(0, 0);
      this.pictureBoxTop.Name = "pictureBoxTop";
      this.pictureBoxTop.Size = new System.Drawing.Size(90, 79);
      this.pictureBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBoxTop.TabIndex = 18;
      this.pictureBoxTop.TabStop = false;
      // 
      // panelLeftSide
      // 
      this.panelLeftSide.BackColor = System.Drawing.Color.White;
      this.panelLeftSide.Location = new System.Drawing.Point(0, 79);
      this.panelLeftSide.Name = "panelLeftSide";
      this.panelLeftSide.Size = new System.Drawing.Size(90, 162);
      this.panelLeftSide.TabIndex = 1;
      // 
      // panelHeader
      // 
      this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
      this.panelHeader.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panelHeader.Controls.Add(this.labelTitle);
      this.panelHeader.Controls.Add(this.labelDescription);
      this.panelHeader.Location = new System.Drawing.Point(90, 0);
      this.panelHeader.Name = "panelHeader";
      this.panelHeader.Size = new System.Drawing.Size(392, 79);
      this.panelHeader.TabIndex = 2;
      this.panelHeader.Visible = true;
      this.panelHeader.Resize += new System.EventHandler(this.panelHeader_Resize);
      // 
      // labelTitle
      // 
      this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.labelTitle.Location = new System.Drawing.Point(8, 8);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(376, 24);
      this.labelTitle.TabIndex = 1;
      this.labelTitle.Text = "Auto Import";
      // 
      // labelDescription
      // 
      this.labelDescription.Location = new System.Drawing.Point(8, 32);
      this.labelDescription.Name = "labelDescription";
      this.labelDescription.Size = new System.Drawing.Size(376, 32);
      this.labelDescription.TabIndex = 2;
      this.labelDescription.Text = "Auto Import will automatically import embroidery design files found in the folder " +
      "listed below into the module(s).";
      // 
      // panelDetails
      // 
      this.panelDetails.BackColor = System.Drawing.SystemColors.Control;
      this.panelDetails.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panelDetails.Controls.Add(this.labelAutoImport_Directory);
      this.panelDetails.Controls.Add(this.textBoxAutoImport_Directory);
      this.panelDetails.Controls.Add(this.buttonBrowseAutoImport_Directory);
      this.panelDetails.Controls.Add(this.checkBoxDisplayAutoImporterDuringImport);
      this.panelDetails.Controls.Add(this.groupBoxAutoImportModule1);
      this.panelDetails.Controls.Add(this.groupBoxAutoImportModule2);
      this.panelDetails.Location = new System.Drawing.Point(90, 79);
      this.panelDetails.Name = "panelDetails";
      this.panelDetails.Size = new System.Drawing.Size(392, 172);
      this.panelDetails.TabIndex = 2;
      this.panelDetails.Visible = true;
      this.panelDetails.Resize += new System.EventHandler(this.panelDetails_Resize);
      // 
      // labelAutoImport_Directory
      // 
      this.labelAutoImport_Directory.AutoSize = true;
      this.labelAutoImport_Directory.Location = new System.Drawing.Point(8, 10);
      this.labelAutoImport_Directory.Name = "labelAutoImport_Directory";
      this.labelAutoImport_Directory.Size = new System.Drawing.Size(57, 13);
      this.labelAutoImport_Directory.TabIndex = 4;
      this.labelAutoImport_Directory.Text = "File Name:";
      // 
      // textBoxAutoImport_Directory
      // 
      this.textBoxAutoImport_Directory.Location = new System.Drawing.Point(71, 8);
      this.textBoxAutoImport_Directory.Name = "textBoxAutoImport_Directory";
      this.textBoxAutoImport_Directory.Size = new System.Drawing.Size(228, 20);
      this.textBoxAutoImport_Directory.TabIndex = 5;
      // 
      // buttonBrowseAutoImport_Directory
      // 
      this.buttonBrowseAutoImport_Directory.Location = new System.Drawing.Point(296, 4);
      this.buttonBrowseAutoImport_Directory.Name = "buttonBrowseAutoImport_Directory";
      this.buttonBrowseAutoImport_Directory.Size = new System.Drawing.Size(72, 24);
      this.buttonBrowseAutoImport_Directory.TabIndex = 6;
      this.buttonBrowseAutoImport_Directory.Text = "Browse...";
      this.buttonBrowseAutoImport_Directory.Click += new System.EventHandler(this.buttonBrowseAutoImport_Directory_Click);
      // 
      // checkBoxDisplayAutoImporterDuringImport
      // 
      this.checkBoxDisplayAutoImporterDuringImport.Location = new System.Drawing.Point(11, 39);
      this.checkBoxDisplayAutoImporterDuringImport.Name = "checkBoxDisplayAutoImporterDuringImport";
      this.checkBoxDisplayAutoImporterDuringImport.Size = new System.Drawing.Size(360, 24);
      this.checkBoxDisplayAutoImporterDuringImport.TabIndex = 7;
      this.checkBoxDisplayAutoImporterDuringImport.Text = "Display Auto Importer During Import";
      // 
      // groupBoxAutoImportModule1
      // 
      this.groupBoxAutoImportModule1.Controls.Add(this.radioButtonModule1ON);
      this.groupBoxAutoImportModule1.Controls.Add(this.radioButtonModule1OFF);
      this.groupBoxAutoImportModule1.Location = new System.Drawing.Point(8, 71);
      this.groupBoxAutoImportModule1.Name = "groupBoxAutoImportModule1";
      this.groupBoxAutoImportModule1.Size = new System.Drawing.Size(384, 48);
      this.groupBoxAutoImportModule1.TabIndex = 8;
      this.groupBoxAutoImportModule1.Text = "easythreads";
      // 
      // radioButtonModule1ON
      // 
      this.radioButtonModule1ON.Checked = true;
      this.radioButtonModule1ON.Location = new System.Drawing.Point(8, 16);
      this.radioButtonModule1ON.Name = "radioButtonModule1ON";
      this.radioButtonModule1ON.Size = new System.Drawing.Size(60, 24);
      this.radioButtonModule1ON.TabIndex = 9;
      this.radioButtonModule1ON.TabStop = true;
      this.radioButtonModule1ON.Text = "ON";
      this.radioButtonModule1ON.CheckedChanged += new System.EventHandler(this.radioButtonModule1_CheckedChanged);
      // 
      // radioButtonModule1OFF
      // 
      this.radioButtonModule1OFF.Checked = true;
      this.radioButtonModule1OFF.Location = new System.Drawing.Point(76, 16);
      this.radioButtonModule1OFF.Name = "radioButtonModule1OFF";
      this.radioButtonModule1OFF.Size = new System.Drawing.Size(60, 24);
      this.radioButtonModule1OFF.TabIndex = 10;
      this.radioButtonModule1OFF.TabStop = true;
      this.radioButtonModule1OFF.Text = "OFF";
      this.radioButtonModule1OFF.CheckedChanged += new System.EventHandler(this.radioButtonModule1_CheckedChanged);
      // 
      // groupBoxAutoImportModule2
      // 
      this.groupBoxAutoImportModule2.Controls.Add(this.radioButtonModule2ON);
      this.groupBoxAutoImportModule2.Controls.Add(this.radioButtonModule2OFF);
      this.groupBoxAutoImportModule2.Location = new System.Drawing.Point(8, 71);
      this.groupBoxAutoImportModule2.Name = "groupBoxAutoImportModule2";
      this.groupBoxAutoImportModule2.Size = new System.Drawing.Size(384, 48);
      this.groupBoxAutoImportModule2.TabIndex = 11;
      this.groupBoxAutoImportModule2.Text = "easyDesigns Organizer";
      // 
      // radioButtonModule2ON
      // 
      this.radioButtonModule2ON.Checked = true;
      this.radioButtonModule2ON.Location = new System.Drawing.Point(8, 16);
      this.radioButtonModule2ON.Name = "radioButtonModule2ON";
      this.radioButtonModule2ON.Size = new System.Drawing.Size(60, 24);
      this.radioButtonModule2ON.TabIndex = 12;
      this.radioButtonModule2ON.TabStop = true;
      this.radioButtonModule2ON.Text = "ON";
      this.radioButtonModule2ON.CheckedChanged += new System.EventHandler(this.radioButtonModule2_CheckedChanged);
      // 
      // radioButtonModule2OFF
      // 
      this.radioButtonModule2OFF.Checked = true;
      this.radioButtonModule2OFF.Location = new System.Drawing.Point(76, 16);
      this.radioButtonModule2OFF.Name = "radioButtonModule2OFF";
      this.radioButtonModule2OFF.Size = new System.Drawing.Size(60, 24);
      this.radioButtonModule2OFF.TabIndex = 13;
      this.radioButtonModule2OFF.TabStop = true;
      this.radioButtonModule2OFF.Text = "OFF";
      this.radioButtonModule2OFF.CheckedChanged += new System.EventHandler(this.radioButtonModule2_CheckedChanged);
      // 
      // panelProgress
      // 
      this.panelProgress.BackColor = System.Drawing.SystemColors.Control;
      this.panelProgress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panelProgress.Controls.Add(this.pictureBoxDesignImage);
      this.panelProgress.Controls.Add(this.labelCurrentProcess);
      this.panelProgress.Controls.Add(this.progressBar);
      this.panelProgress.Location = new System.Drawing.Point(90, 79);
      this.panelProgress.Name = "panelProgress";
      this.panelProgress.Size = new System.Drawing.Size(392, 172);
      this.panelProgress.TabIndex = 2;
      this.panelProgress.Visible = false;
      this.panelProgress.Resize += new System.EventHandler(this.panelProgress_Resize);
      // 
      // pictureBoxDesignImage
      // 
      this.pictureBoxDesignImage.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.pictureBoxDesignImage.Location = new System.Drawing.Point(8, 8);
      this.pictureBoxDesignImage.Name = "pictureBoxDesignImage";
      this.pictureBoxDesignImage.Size = new System.Drawing.Size(176, 144);
      this.pictureBoxDesignImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBoxDesignImage.TabIndex = 6;
      this.pictureBoxDesignImage.TabStop = false;
      this.pictureBoxDesignImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      // 
      // labelCurrentProcess
      // 
      this.labelCurrentProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.labelCurrentProcess.Location = new System.Drawing.Point(8, 212);
      this.labelCurrentProcess.Name = "labelCurrentProcess";
      this.labelCurrentProcess.Size = new System.Drawing.Size(376, 30);
      this.labelCurrentProcess.TabIndex = 45;
      this.labelCurrentProcess.Text = "Preparing to import ... ";
      // 
      // progressBar
      // 
      this.progressBar.Location = new System.Drawing.Point(8, 252);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(376, 23);
      this.progressBar.TabIndex = 46;
      this.progressBar.Visible = true;
      // 
      // panelFooter
      // 
      this.panelFooter.BackColor = System.Drawing.SystemColors.Control;
      this.panelFooter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panelFooter.Controls.Add(this.buttonOK);
      this.panelFooter.Controls.Add(this.buttonCancel);
      this.panelFooter.Location = new System.Drawing.Point(90, 259);
      this.panelFooter.Name = "panelFooter";
      this.panelFooter.Size = new System.Drawing.Size(392, 42);
      this.panelFooter.TabIndex = 2;
      this.panelFooter.Visible = true;
      this.panelFooter.Resize += new System.EventHandler(this.panelFooter_Resize);
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonOK.Location = new System.Drawing.Point(224, 8);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 15;
      this.buttonOK.Text = "OK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Location = new System.Drawing.Point(304, 8);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 16;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // notifyIcon
      // 
      this.notifyIcon.Icon = this.Icon;
      this.notifyIcon.Visible = true;
      this.notifyIcon.BalloonTipText = "Auto Importer";
      this.notifyIcon.BalloonTipTitle = "Auto Importer";
      this.notifyIcon.Click += new System.EventHandler(this.notifyIcon_Click);
      // 
      // AutoImportForm
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(482, 330);
      this.TopMost = true;
      this.Controls.Add(this.pictureBoxTop);
      this.Controls.Add(this.panelLeftSide);
      this.Controls.Add(this.panelHeader);
      this.Controls.Add(this.panelDetails);
      this.Controls.Add(this.panelProgress);
      this.Controls.Add(this.panelFooter);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.MaximizeBox = false;
      this.MinimizeBox = true;
      this.Name = "AutoImportForm";
      this.ShowInTaskbar = false;
      this.Text = "Auto Importer";
      this.Load += new System.EventHandler(this.Form_Load);
      this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
      this.Resize += new System.EventHandler(this.Form_Resize);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTop)).EndInit();
      this.panelDetails.ResumeLayout(false);
      this.groupBoxAutoImportModule1.ResumeLayout(false);
      this.groupBoxAutoImportModule2.ResumeLayout(false);
      this.panelDetails.PerformLayout();
      try
      {
      }
      catch(Exception ex)
      {
        errorLogger.LogError(MODULENAME, "InitializeComponent", ex.Message, ex.StackTrace, ex);
        throw;
      }
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    #region public void Form_Load(object sender, System.EventArgs e)
    /// <summary>
    /// Form_Load
    /// </summary>
    public void Form_Load(object sender, System.EventArgs e)
    {
      // Preferences must be loaded before the module checks, because SetFormFieldValues sets the
      // radio buttons whose handlers enable the folder controls.
      try
      {
        InitializeVariables();
        SetFormFieldValues();

        bool module1IsActive = false;
        if(autoImportManager != null)
        {
          // A module's group is shown only if the module is active and also reports the Pro
          // edition; the second check overwrites the first result.
          module1IsActive = autoImportManager.IsModuleActive(module1ID);
        }
        if(module1IsActive)
        {
          if(autoImportManager != null)
          {
            module1IsActive = autoImportManager.IsProEdition(module1ID);
          }
        }
        groupBoxAutoImportModule1.Visible = module1IsActive;

        bool module2IsActive = false;
        if(autoImportManager != null)
        {
          module2IsActive = autoImportManager.IsModuleActive(module2ID);
        }
        if(module2IsActive)
        {
          if(autoImportManager != null)
          {
            module2IsActive = autoImportManager.IsProEdition(module2ID);
          }
        }
        groupBoxAutoImportModule2.Visible = module2IsActive;

        // With neither module available the user is told, the website is opened and the form
        // closes. With no manager, nothing is shown and the form just closes.
        if(!module1IsActive && !module2IsActive)
        {
          string message = "The Auto Importer is only available in the Pro Edition.  " + System.Environment.NewLine + "Please go to our website to purchase the Pro Edition.";
          string messageBoxTitle = "Feature Not Available";
          MessageBoxButtons messageBoxButton = MessageBoxButtons.OK;

          if(autoImportManager != null)
          {
            autoImportManager.DisplayMessage(message, messageBoxTitle, messageBoxButton);
            autoImportManager.OpenWebsite();
          }
          this.Close();
        }
        else
        {
          // Shows the form, runs the layout pass once, switches to the details panel and puts the
          // cursor in the folder box.
          Visible = true;
          BringToFront();
          this.Refresh();
          Form_Resize(sender, e);
          displayPanel(true);
          textBoxAutoImport_Directory.SelectionLength = 0;
          textBoxAutoImport_Directory.Focus();
        }
      }
      catch(COMException ex)
      {
        /* 
         * This is added to register the unregistered ocx controls.
         * easySuite installs these controls on install, but there are circumstances of 
         * the .DLLs getting unregistered.       
         */
        if(!attemptRegisterOCX)
        {
          // On the first COMException the controls are registered and Form_Load runs again. The
          // flag is set before the retry, so a second COMException reaches the else branch instead
          // of recursing.
          if(autoImportManager != null)
          {
            autoImportManager.RegisterOCXs();
          }
          attemptRegisterOCX = true;
          Form_Load(sender, e);
        }
        else
        {
          // The second failure is logged, and the message and stack trace are shown to the user.
          errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
          string message = "There was a problem opening the Auto Importer.\n\n";
          message += "ERROR:  " + ex.Message + "\nSTACKTRACE: " + ex.StackTrace;
          string messageBoxTitle = "Unable to open";
          MessageBoxButtons messageBoxButton = MessageBoxButtons.OK;
          if(autoImportManager != null)
          {
            autoImportManager.DisplayMessage(message, messageBoxTitle, messageBoxButton);
          }
        }
      }
      catch(Exception ex)
      {
        // Any other failure is only logged, and the form stays in whatever state it had reached.
        errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
      }
    }
    #endregion

    #region public void Form_Resize(object sender, EventArgs e)
    /// <summary>
    /// Form_Resize
    /// </summary>
    public void Form_Resize(object sender, System.EventArgs e)
    {
      try
      {
        // Lays out the panels from the client size. Example: with client 482x330, header height 79
        // and footer height 42, details and progress get height 330-79-42 = 209, the footer top is
        // 288 and the left panel height is 327.
        panelLeftSide.Height = ClientSize.Height - heightSpacer;

        panelHeader.Width = ClientSize.Width - panelHeader.Left;
        panelDetails.Top = panelHeader.Top + panelHeader.Height;
        panelDetails.Height = ClientSize.Height - panelHeader.Height - panelFooter.Height;
        panelDetails.Width = ClientSize.Width - panelDetails.Left;
        panelProgress.Height = ClientSize.Height - panelHeader.Height - panelFooter.Height;
        panelProgress.Width = ClientSize.Width - panelProgress.Left;

        panelFooter.Top = ClientSize.Height - panelFooter.Height;
        panelFooter.Width = ClientSize.Width - panelFooter.Left;
        // Each BringToFront moves a control to the top of the z-order, so the last call wins: the
        // footer ends on top, and progress sits above details when both are visible.
        panelLeftSide.BringToFront();
        panelHeader.BringToFront();
        panelDetails.BringToFront();
        panelProgress.BringToFront();
        panelFooter.BringToFront();
        BringToFront();
        this.Refresh();

      }
      catch(Exception ex)
      {
        errorLogger.LogError(MODULENAME, "Form_Resize()", ex.Message, ex.StackTrace, ex);
      }
    }
    #endregion

    #region public void Form_Closing(object sender, CancelEventArgs e)
    /// <summary>
    /// Form_Closing
    /// </summary>
    public void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Hides the window and removes the tray icon. The watcher's events are turned off before its
      // reference is dropped, so no new import starts. The close itself is never cancelled.
      Visible = false;
      notifyIcon.Visible = false;
      if(fileSystemWatcher != null)
      {
        fileSystemWatcher.EnableRaisingEvents = false;
      }
      fileSystemWatcher = null;
      if(Owner != null)
      {
        Owner.Refresh();
      }
      autoImportManager = null;
      // After this, any code that still reaches the manager finds null.
      autoImportManager = null;
    }
    #endregion

    #region public void buttonOK_Click(Object sender, System.EventArgs e)
    /// <summary>
    /// buttonOK_Click
    /// </summary>
    public void buttonOK_Click(Object sender, System.EventArgs e)
    {
      // Nothing is saved unless the folder passes ValidateForm.
      bool valid = ValidateForm();
      if(valid)
      {
        bool result = false;
        if(autoImportManager != null)
        {
          // The directory, the display flag and both module ON states are written in one call.
          result = autoImportManager.SavePreferences(textBoxAutoImport_Directory.Text, 
            checkBoxDisplayAutoImporterDuringImport.Checked, radioButtonModule1ON.Checked, radioButtonModule2ON.Checked);
        }
        // Watching runs while at least one module is ON. If a watcher already exists, only its
        // path is updated.
        if(radioButtonModule1ON.Checked || radioButtonModule2ON.Checked)
        {
          FileSystemWatcherOn();
        }
        else
        {
          FileSystemWatcherOff();
        }
        // The form is only hidden, so Application.Run keeps the message loop and the watcher
        // alive; the tray icon brings the form back.
        Visible = false;
      }
    }
    #endregion

    #region public void buttonCancel_Click(Object sender, System.EventArgs e)
    /// <summary>
    /// buttonCancel_Click
    /// </summary>
    public void buttonCancel_Click(Object sender, System.EventArgs e)
    {
      // Hides without saving; unsaved edits stay in the controls and the watcher state is
      // unchanged.
      Visible = false;
    }
    #endregion

    #region public void buttonBrowseAutoImport_Directory_Click(Object sender, System.EventArgs e)
    /// <summary>
    /// buttonBrowseAutoImport_Directory_Click
    /// </summary>
    public void buttonBrowseAutoImport_Directory_Click(Object sender, System.EventArgs e)
    {
      DialogResult result;
      result = folderBrowserDialogAutoImport_Directory.ShowDialog();
      if(result == DialogResult.OK)
      {
        // The text box is filled only when the dialog returns OK; cancelling leaves the text as it
        // was.
        textBoxAutoImport_Directory.Text = folderBrowserDialogAutoImport_Directory.SelectedPath;
      }
    }
    #endregion

    #region public void radioButtonModule1_CheckedChanged(Object sender, System.EventArgs e)
    /// <summary>
    /// radioButtonModule1_CheckedChanged
    /// </summary>
    public void radioButtonModule1_CheckedChanged(Object sender, System.EventArgs e)
    {
      // The folder controls are enabled when this module is ON, or when the other module's group
      // is visible and ON. Example: module 1 OFF with module 2's group hidden disables them, even
      // if module 2's ON button is checked.
      Boolean enabled = false;
      if(radioButtonModule1ON.Checked)
      {
        enabled = true;
      }
      else
      {
        if(groupBoxAutoImportModule2.Visible)
        {
          enabled = radioButtonModule2ON.Checked;
        }
      }
      labelAutoImport_Directory.Enabled = enabled;
      textBoxAutoImport_Directory.Enabled = enabled;
      buttonBrowseAutoImport_Directory.Enabled = enabled;
    }
    #endregion

    #region public void radioButtonModule2_CheckedChanged(Object sender, System.EventArgs e)
    /// <summary>
    /// radioButtonModule2_CheckedChanged
    /// </summary>
    public void radioButtonModule2_CheckedChanged(Object sender, System.EventArgs e)
    {
      // Same rule as radioButtonModule1_CheckedChanged with the modules swapped.
      bool enabled = false;
      if(radioButtonModule2ON.Checked)
      {
        enabled = true;
      }
      else
      {
        if(groupBoxAutoImportModule1.Visible)
        {
          enabled = radioButtonModule1ON.Checked;
        }
      }
      labelAutoImport_Directory.Enabled = enabled;
      textBoxAutoImport_Directory.Enabled = enabled;
      buttonBrowseAutoImport_Directory.Enabled = enabled;
    }
    #endregion

    #region public void panelHeader_Resize(object sender, EventArgs e)
    /// <summary>
    /// panelHeader_Resize
    /// </summary>
    public void panelHeader_Resize(object sender, System.EventArgs e)
    {
      try
      {
        // Fits the description to the header with a widthSpacer margin on each side. Example: a
        // header width of 392 gives a label width of 372.
        labelDescription.Width = panelHeader.Width - widthSpacer * 2;
        labelDescription.Height = panelHeader.Height - labelDescription.Top - heightSpacer;
        panelHeader.BringToFront();
        refresh();
      }
      catch(Exception ex)
      {
        errorLogger.LogError(MODULENAME, "panelHeader_Resize()", ex.Message, ex.StackTrace, ex);
      }
    }
    #endregion

    #region public void panelDetails_Resize(object sender, EventArgs e)
    /// <summary>
    /// panelDetails_Resize
    /// </summary>
    public void panelDetails_Resize(object sender, System.EventArgs e)
    {
      try
      {
        // Right-aligns Browse and stretches the folder box up to it. Example: panel width 392 puts
        // Browse at 392-10-72 = 310 and makes the box 310-3-71 = 236 wide.
        buttonBrowseAutoImport_Directory.Left = panelDetails.Width - widthSpacer - buttonBrowseAutoImport_Directory.Width;
        textBoxAutoImport_Directory.Width = buttonBrowseAutoImport_Directory.Left - heightSpacer - textBoxAutoImport_Directory.Left;
        checkBoxDisplayAutoImporterDuringImport.Top = textBoxAutoImport_Directory.Top + textBoxAutoImport_Directory.Height + heightSpacer;
        checkBoxDisplayAutoImporterDuringImport.Width = panelDetails.Width - widthSpacer * 2;
        // Both group boxes sit side by side below the checkbox, each half of the width left after
        // three margins. Example: (392-30)/2 = 181 wide, with module 2 at left 8+181+10 = 199.
        groupBoxAutoImportModule1.Top = checkBoxDisplayAutoImporterDuringImport.Top + checkBoxDisplayAutoImporterDuringImport.Height + heightSpacer;
        groupBoxAutoImportModule1.Width = (panelDetails.Width - widthSpacer - widthSpacer - widthSpacer) / 2;
        groupBoxAutoImportModule2.Top = checkBoxDisplayAutoImporterDuringImport.Top + checkBoxDisplayAutoImporterDuringImport.Height + heightSpacer;
        groupBoxAutoImportModule2.Width = (panelDetails.Width - widthSpacer - widthSpacer - widthSpacer) / 2;
        groupBoxAutoImportModule2.Left = groupBoxAutoImportModule1.Left + groupBoxAutoImportModule1.Width + widthSpacer;

        panelDetails.BringToFront();
        BringToFront();
        this.Refresh();
      }
      catch(Exception ex)
      {
        errorLogger.LogError(MODULENAME, "panelDetails_Resize()", ex.Message, ex.StackTrace, ex);
      }
    }
    #endregion

    #region public void panelProgress_Resize(object sender, EventArgs e)
    /// <summary>
    /// panelProgress_Resize
    /// </summary>
    public void panelProgress_Resize(object sender, System.EventArgs e)
    {
      try
      {
        // Stacks upward from the bottom: the progress bar, then the status label, then the picture
        // filling the remaining height, centered horizontally. Example: panel height 172 puts the
        // bar top at 172-3-23 = 146.
        progressBar.Top = panelProgress.Height - heightSpacer - progressBar.Height;
        progressBar.Width = panelProgress.Width - widthSpacer * 2;
        labelCurrentProcess.Top = progressBar.Top - heightSpacer - labelCurrentProcess.Height;
        labelCurrentProcess.Width = panelProgress.Width - widthSpacer * 2;
        pictureBoxDesignImage.Height = labelCurrentProcess.Top - heightSpacer - pictureBoxDesignImage.Top;
        pictureBoxDesignImage.Left = (panelProgress.Width - pictureBoxDesignImage.Width) / 2;

        panelProgress.BringToFront();
        BringToFront();
        this.Refresh();
      }
      catch(Exception ex)
      {
        errorLogger.LogError(MODULENAME, "panelProgress_Resize()", ex.Message, ex.StackTrace, ex);
      }
    }
    #endregion

    #region public void panelFooter_Resize(object sender, System.EventArgs e)
    /// <summary>
    /// panelFooter_Resize
    /// </summary>
    public void panelFooter_Resize(object sender, System.EventArgs e)
    {
      try
      {
        // Right-aligns Cancel, with OK to its left. Example: footer width 392 puts Cancel at 307
        // and OK at 222.
        buttonCancel.Left = panelFooter.Width - widthSpacer - buttonCancel.Width;
        buttonOK.Left = buttonCancel.Left - widthSpacer - buttonOK.Width;

        panelFooter.BringToFront();
        this.Refresh();
      }
      catch(Exception ex)
      {
        errorLogger.LogError(MODULENAME, "panelFooter_Resize()", ex.Message, ex.StackTrace, ex);
      }
    }
    #endregion

    #region public void notifyIcon_Click(Object sender, System.EventArgs e)
    /// <summary>
    /// notifyIcon_Click
    /// </summary>
    public void notifyIcon_Click(Object sender, System.EventArgs e)
    {
      try
      {
        // The first click on the tray icon shows a hidden form; later clicks restore it from
        // minimized and raise it.
        if(!this.Visible)
        {
          this.Visible = true;
        }
        else
        {
          if(this.WindowState == FormWindowState.Minimized)
          {
            this.WindowState = FormWindowState.Normal;
          }
          this.BringToFront();
        }
      }
      catch(Exception ex)
      {
        errorLogger.LogError(MODULENAME, "notifyIcon_Click()", ex.Message, ex.StackTrace, ex);
      }
    }
    #endregion

    #region public void InitializeVariables()
    /// <summary>
    /// InitializeVariables
    /// </summary>
    public void InitializeVariables()
    {
      // Reads the display-during-import flag from preferences and builds the extension array from
      // the manager's list. Example: "A,B,C" becomes {"A","B","C"}. With no manager or an empty
      // list, the array keeps its earlier value, which is null at first.
      bool loaded = false;
      Preference preference = new Preference();
      loaded = preference.Load();
      displayDuringImport = preference.AutoImport_DisplayDuringImport;

      charDelimiter = delimiter.ToCharArray();
      if(autoImportManager != null)
      {
        fileExtensions = autoImportManager.GetEmbroideryFileExtensions();
      }
      if(!String.IsNullOrEmpty(fileExtensions))
      {
        fileExtensionsArray = fileExtensions.Split(charDelimiter); 
      }
      preference = null;
      return;
    }
    #endregion

    #region private void setTitles()
    /// <summary>
    /// setTitles
    /// </summary>
    private void setTitles()
    {
      // Replaces the designer texts and takes the group box captions from the manager's module
      // names.
      labelTitle.Text = "Auto Import";
      labelDescription.Text = "The Auto Import allows you to set the directory to watch for each Module.";
      this.Text = "Auto Import";
      if(autoImportManager != null)
      {
        groupBoxAutoImportModule1.Text = autoImportManager.GetModuleName(module1ID);
        groupBoxAutoImportModule2.Text = autoImportManager.GetModuleName(module2ID);
      }
      return;
    }
    #endregion

    #region public void SetFormFieldValues()
    /// <summary>
    /// SetFormFieldValues
    /// </summary>
    public void SetFormFieldValues()
    {
      // Copies the saved preferences into the controls. Both radio buttons of each pair are set
      // explicitly. Each change of Checked raises CheckedChanged, which recomputes whether the
      // folder controls are enabled.
      Preference preference = new Preference();
      bool loadResult = preference.Load();

      textBoxAutoImport_Directory.Text = preference.AutoImport_Directory; 
      checkBoxDisplayAutoImporterDuringImport.Checked = preference.AutoImport_DisplayDuringImport;
      bool module1On = preference.AutoImport_Module1On;
      if(module1On)
      {
        radioButtonModule1ON.Checked = true;
        radioButtonModule1OFF.Checked = false;
      }
      else
      {
        radioButtonModule1ON.Checked = false;
        radioButtonModule1OFF.Checked = true;
      }
      bool module2On = preference.AutoImport_Module2On;
      if(module2On)
      {
        radioButtonModule2ON.Checked = true;
        radioButtonModule2OFF.Checked = false;
      }
      else
      {
        radioButtonModule2ON.Checked = false;
        radioButtonModule2OFF.Checked = true;
      }
      preference = null;
      return;
    }
    #endregion

    #region public bool ValidateForm()
    /// <summary>
    /// ValidateForm
    /// </summary>
    public bool ValidateForm()
    {
      bool returnValue = true;
      string messageString = "";

      // Only an exactly empty string counts as missing; any other text, whitespace included, goes
      // to the existence check.
      if(textBoxAutoImport_Directory.Text == "")
      {
        messageString = "You must enter a folder to watch."; 
      }
      else
      {
        FolderFunctions folderFunctions = new FolderFunctions();
        bool directoryExists = folderFunctions.IsExistingDirectory(textBoxAutoImport_Directory.Text);
        if(!directoryExists)
        {
          messageString = "You must enter a valid folder to watch."; 
        }
        folderFunctions = null;
      }
      // false is returned whenever a message was built, even if no manager exists to show it.
      if(messageString != "")
      {
        if(autoImportManager != null)
        {
          autoImportManager.DisplayMessage(messageString, MessageBoxButtons.OK);
        }
        returnValue = false;
      }
      return returnValue;
    }
    #endregion

    #region public void FileSystemWatcherOn()
    /// <summary>
    /// FileSystemWatcherOn
    /// </summary>
    public void FileSystemWatcherOn()
    {
      // Creates the watcher on first use: every file, subfolders included, with only file-name
      // changes reported. Only Created and Renamed are handled. Its events arrive on thread-pool
      // threads, which is why importFile marshals every UI change.
      if(fileSystemWatcher == null)
      {
        fileSystemWatcher = new System.IO.FileSystemWatcher();
        fileSystemWatcher.Path = textBoxAutoImport_Directory.Text;
        fileSystemWatcher.NotifyFilter = System.IO.NotifyFilters.FileName; 
        fileSystemWatcher.Filter = "*.*";
        fileSystemWatcher.IncludeSubdirectories = true; 
        fileSystemWatcher.Created += new System.IO.FileSystemEventHandler(OnChanged);
        fileSystemWatcher.Renamed += new System.IO.RenamedEventHandler(OnRenamed);
        fileSystemWatcher.EnableRaisingEvents = true;
      }
      else
      {
        // An existing watcher is kept, and only its path follows the text box.
        if(fileSystemWatcher.Path != textBoxAutoImport_Directory.Text)
        {
          fileSystemWatcher.Path = textBoxAutoImport_Directory.Text;
        }
      }
    }
    #endregion

    #region public void FileSystemWatcherOff()
    /// <summary>
    /// FileSystemWatcherOff
    /// </summary>
    public void FileSystemWatcherOff()
    {
      // Raising is turned off before the reference is dropped, so no further events run against
      // this form.
      if(fileSystemWatcher != null)
      {
        fileSystemWatcher.EnableRaisingEvents = false;
        fileSystemWatcher = null;
      }
    }
    #endregion

    #region Created/Renamed Event Handling
    #region private void OnChanged(object source, FileSystemEventArgs e)
    /// <summary>
    /// Handles a new file; e.Name is relative to the watched folder and can include subfolders.
    /// </summary>
    private void OnChanged(object source, FileSystemEventArgs e)
    {
      importFile(e.FullPath, e.Name);
    }
    #endregion

    #region private void OnRenamed(object source, RenamedEventArgs e)
    /// <summary>
    /// For a rename, FullPath and Name refer to the new name.
    /// </summary>
    private void OnRenamed(object source, RenamedEventArgs e)
    {
      importFile(e.FullPath, e.Name);
    }
    #endregion
    
    #region private void importFile(string filePath, string fileName)
    /// <summary>
    /// Imports one file on the watcher's thread. It resets the UI first, checks the extension,
    /// reads the design's thread colors, then runs the import for each module set ON. It always
    /// restores the UI at the end, including when the extension is rejected.
    /// </summary>
    private void importFile(string filePath, string fileName)
    {
      setCursor(Cursors.WaitCursor);
      setDescriptionText("Importing " + filePath);
      setCurrentProcessText("Preparing to import ... ");
      setProgressBarValue(0);
      setOKButtonEnabled(false);

      // Only the first import waits 5000 ms; later calls go straight to the extension check.
      if(firstTime)
      {
        pause(5000);
        firstTime = false;
      }
      // The manager decides from the file name alone whether the extension is importable.
      bool imesListExtensionAccepted = autoImportManager.IsExtensionLegal(fileName);
      if(imesListExtensionAccepted)
      {
        ArrayList rgbArrayList = null;
        if(currentModule != null)
        {
          if(embroideryDesignForm == null)
          {
            // Created once, on the UI thread, and reused for later files.
            bool embroideyFormInstantiated = InstantiateEmbroideryDesignForm();
          }
        }

        EmbroideryDesignModel embroideryDesign = null;

        /* 
         * Do not expect the embroideryDesignForm to be null, since InstantiateEmbroideryDesignForm()
         * is called before GetEmbroideryDesignFromFile().  However, to be safe, there is an explicit null check.
         */
        if(embroideryDesignForm != null)
        {
          // A null design leaves rgbArrayList null, and that null is handed to the manager.
          embroideryDesign = embroideryDesignForm.GetEmbroideryDesignFromFile(filePath);
        }
        if(embroideryDesign != null)
        {
          rgbArrayList = embroideryDesign.EmbroideryDesignThreads;
        }
        autoImportManager.rgbArrayList = rgbArrayList;
        // The manager gets the form's own progress bar and label and updates them during the
        // import.
        autoImportManager.progressBar = progressBar;
        autoImportManager.labelCurrentProcess = labelCurrentProcess;
      
        // For module 1 the progress panel and preview are always prepared, and the form is shown
        // only when displayDuringImport is set. For module 2 all three happen only under that
        // flag. Both imports can run for the same file, module 1 first.
        if(radioButtonModule1ON.Checked)
        {
          displayPanel("Progress");
          setImage(filePath, autoImportManager);
          if(displayDuringImport)
          {
            displayForm(true);
          }
          autoImportManager.ImportFile_easythreads(filePath);
          displayPanel("Details");
          displayForm(false);
        }
        if(radioButtonModule2ON.Checked)
        {
          if(displayDuringImport)
          {
            displayForm(true);
            displayPanel("Progress");
            setImage(filePath, autoImportManager);
          }
          autoImportManager.ImportFile_easyDesigns(filePath);
          displayPanel("Details");
          displayForm(false);
        }
        setCurrentProcessText("");

        setDescriptionText("Finished importing " + filePath);
      }
      // Restores the idle texts, the progress value, the OK button and the cursor whether or not
      // the file was imported.
      setCurrentProcessText("Preparing to import ... ");
      setProgressBarValue(0);
      setDescriptionText("Auto Import will automatically import embroidery design files found in the folder " +
        "listed below into the module(s).");
      setOKButtonEnabled(true);
      setCursor(Cursors.Default);

      return;
    }
    #endregion

    #region public bool InstantiateEmbroideryDesignForm()
    /// <summary>
    /// Builds the design form on the UI thread. Invoke blocks until the delegate has run, so
    /// success is already set when it is returned. An exception from the constructor propagates to
    /// the caller.
    /// </summary>
    public bool InstantiateEmbroideryDesignForm()
    {
      bool success = false;
      if (this.InvokeRequired)
      {
        this.Invoke(new MethodInvoker(delegate {embroideryDesignForm 
          = new EmbroideryDesignForm(currentModule, currentModule.embroideryDesignConverter); success = true; }));
      }
      else
      {
        embroideryDesignForm = new EmbroideryDesignForm(currentModule, currentModule.embroideryDesignConverter);
        success = true;
      }
      return success;
    }
    #endregion
    #endregion

    #region display methods
    #region private void displayForm(bool display)
    /// <summary>
    /// displayForm
    /// </summary>
    private void displayForm(bool display)
    {
      // Off the UI thread the method calls itself again through Invoke, so the assignment always
      // runs on the form's thread.
      if(this.InvokeRequired)
      {
        SetVisible d = new SetVisible(displayForm);
        this.Invoke(d, new object[] {display});
      }
      else
      {
        this.Visible = display;
      }
      return;
    }
    #endregion

    #region private void displayPanel(string panelName)
    /// <summary>
    /// displayPanel
    /// </summary>
    private void displayPanel(string panelName)
    {
      // Maps "Details" and "Progress" to visibility flags, then raises the named panel and
      // repaints. Off the UI thread only the details flag is sent, to the bool overload.
      bool detailsPanelVisible = false;
      bool progressPanelVisible = false;
      if(panelName == "Details")
      {
        detailsPanelVisible = true;
        progressPanelVisible = false;
      }
      if(panelName == "Progress")
      {
        detailsPanelVisible = false;
        progressPanelVisible = true;
      }
      if(this.InvokeRequired)
      {
        SetVisible d = new SetVisible(displayPanel);
        panelDetails.Invoke(d, new object[] {detailsPanelVisible});
      }
      else
      {
        panelDetails.Visible = detailsPanelVisible;
        panelProgress.Visible = progressPanelVisible;
      }
      panelBringToFront(panelName);
      refresh();
      return;
    }
    #endregion

    #region private void displayPanel(bool detailsPanelVisible)
    /// <summary>
    /// displayPanel
    /// </summary>
    private void displayPanel(bool detailsPanelVisible)
    {
      // On the UI thread the details panel takes the flag and the progress panel its inverse. Off
      // it, the method reruns itself through Invoke on the panels' thread.
      if(this.InvokeRequired)
      {
        SetVisible d = new SetVisible(displayPanel);
        panelDetails.Invoke(d, new object[] {detailsPanelVisible});
        panelProgress.Invoke(d, new object[] {!detailsPanelVisible});
      }
      else
      {
        panelDetails.Visible = detailsPanelVisible;
        panelProgress.Visible = !detailsPanelVisible;
      }
      return;
    }
    #endregion

    #region private void refresh()
    /// <summary>
    /// refresh
    /// </summary>
    private void refresh()
    {
      // Repaints the whole form; off the UI thread it reaches the bool overload through Invoke.
      if(this.InvokeRequired)
      {
        SetRefresh d = new SetRefresh(refresh);
        this.Invoke(d, new object[] {true});
      }
      else
      {
        this.Refresh();
      }
      return;
    }
    #endregion

    #region private void refresh(bool shoudeRefresh)
    /// <summary>
    /// refresh
    /// </summary>
    private void refresh(bool shoudeRefresh)
    {
      // The flag only matches the SetRefresh signature; the body never reads it.
      if(this.InvokeRequired)
      {
        SetRefresh d = new SetRefresh(refresh);
        this.Invoke(d, new object[] {true});
      }
      else
      {
        this.Refresh();
      }
      return;
    }
    #endregion

    #region private void panelBringToFront(string panelName)
    /// <summary>
    /// panelBringToFront
    /// </summary>
    private void panelBringToFront(string panelName)
    {
      // "Details" raises the details panel; any other name raises the progress panel. Off the UI
      // thread it dispatches to the bool overload through Invoke.
      if(panelName == "Details")
      {
        if(this.InvokeRequired)
        {
          SetBringToFront d = new SetBringToFront(panelBringToFront);
          panelDetails.Invoke(d, new object[] {true});
        }
        else
        {
          panelDetails.BringToFront();
        }
      }
      else
      {
        if(this.InvokeRequired)
        {
          SetBringToFront d = new SetBringToFront(panelBringToFront);
          panelProgress.Invoke(d, new object[] {true});
        }
        else
        {
          panelProgress.BringToFront();
        }
      }
      refresh();
      return;
    }
    #endregion

    #region private void panelBringToFront(bool detailsPanelBringToFront)
    /// <summary>
    /// panelBringToFront
    /// </summary>
    private void panelBringToFront(bool detailsPanelBringToFront)
    {
      // Raises the details panel when true, otherwise the progress panel, marshalling through the
      // chosen panel's Invoke when needed.
      if(this.InvokeRequired)
      {
        SetBringToFront d = new SetBringToFront(panelBringToFront);
        if(detailsPanelBringToFront)
        {
          panelDetails.Invoke(d, new object[] {detailsPanelBringToFront});
        }
        else
        {
          panelProgress.Invoke(d, new object[] {!detailsPanelBringToFront});
        }
      }
      else
      {
        if(detailsPanelBringToFront)
        {
          panelDetails.BringToFront();
        }
        else
        {
          panelProgress.BringToFront();
        }
      }
      return;
    }
    #endregion

    #region private void setImage(string filePath, AutoImportManager manager)
    /// <summary>
    /// setImage
    /// </summary>
    private void setImage(string filePath, AutoImportManager manager)
    {
      // The manager copies the design file, the copy's path is kept in filePathToDelete, and the
      // preview is loaded from the copy. With no manager the picture is cleared to null.
      string pictureFilePath = "";
      Image image = null;
      if(autoImportManager != null)
      {
        pictureFilePath = autoImportManager.CopyFile(filePath);
        filePathToDelete = pictureFilePath;
        image = autoImportManager.GetImage(pictureFilePath);
      }
      setImage(image);
      return;
    }

    /// <summary>
    /// setImage
    /// </summary>
    private void setImage(Image image)
    {
      // Marshals the assignment to the picture box's thread.
      if(this.InvokeRequired)
      {
        SetImage d = new SetImage(setImage);
        pictureBoxDesignImage.Invoke(d, new object[] {image});
      }
      else
      {
        pictureBoxDesignImage.Image = image;
      }
      return;
    }
    #endregion

    #region private void setDescriptionText (string text)
    /// <summary>
    /// setDescriptionText
    /// </summary>
    private void setDescriptionText (string text)
    {
      // All controls here share the form's UI thread, so checking one control's InvokeRequired
      // answers for the others.
      if(labelDescription.InvokeRequired)
      {
        SetTextCallback d = new SetTextCallback(setDescriptionText); 
        labelDescription.Invoke(d, new object[] {text});
      }
      else
      {
        labelDescription.Text = text;
      }
      return;
    }
    #endregion

    #region private void setCurrentProcessText(string text)
    /// <summary>
    /// setCurrentProcessText
    /// </summary>
    private void setCurrentProcessText(string text)
    {
      if(labelCurrentProcess.InvokeRequired)
      {
        SetTextCallback d = new SetTextCallback(setCurrentProcessText); 
        // Dispatches through the panel that holds the label; both controls belong to the same
        // thread.
        panelProgress.Invoke(d, new object[] {text});
      }
      else
      {
        labelCurrentProcess.Text = text;
      }
      return;
    }
    #endregion

    #region private int setProgressBarValue(int value)
    /// <summary>
    /// Returns its argument only to match SetProgressBarCallback. ProgressBar.Value throws
    /// ArgumentOutOfRangeException outside Minimum..Maximum; the callers in this file pass 0.
    /// </summary>
    private int setProgressBarValue(int value)
    {
      if(progressBar.InvokeRequired)
      {
        SetProgressBarCallback d = new SetProgressBarCallback(setProgressBarValue); 
        progressBar.Invoke(d, new object[] {value});
      }
      else
      {
        progressBar.Value = value;
      }
      return value;
    }
    #endregion

    #region private void setOKButtonEnabled(bool enable)
    /// <summary>
    /// setOKButtonEnabled
    /// </summary>
    private void setOKButtonEnabled(bool enable)
    {
      // Marshals through the button's own Invoke when called from the watcher thread.
      if(buttonOK.InvokeRequired)
      {
        SetButtonEnabledCallback d = new SetButtonEnabledCallback(setOKButtonEnabled); 
        buttonOK.Invoke(d, new object[] {enable});
      }
      else
      {
        buttonOK.Enabled = enable;
      }
      return;
    }
    #endregion

    #region private void setCursor(Cursor cursor)
    /// <summary>
    /// setCursor
    /// </summary>
    private void setCursor(Cursor cursor)
    {
      // Sets the cursor for the whole form, marshalling to the UI thread when needed.
      if(this.InvokeRequired)
      {
        SetCursorCallback d = new SetCursorCallback(setCursor); 
        this.Invoke(d, new object[] {cursor});
      }
      else
      {
        this.Cursor = cursor;
      }
      return;
    }
    #endregion

    #region private void pause(Int32 pauseTime)
    /// <summary>
    /// pause
    /// </summary>
    private void pause(Int32 pauseTime)
    {
      // Blocks the calling thread, which in importFile is the watcher's thread, not the UI thread.
      System.Threading.Thread.Sleep(pauseTime);
      return;
    }
    #endregion

    #region Thread-safe dispatching Methods
    #region private delegate void SetVisible(bool isVisible);
    /// <summary>
    /// Each delegate below matches one marshalling method's signature, so that method can call
    /// itself through Control.Invoke.
    /// </summary>
    private delegate void SetVisible(bool isVisible);
    #endregion
    
    #region private delegate void SetRefresh(bool isRefresh);
    private delegate void SetRefresh(bool isRefresh);
    #endregion
    
    #region private delegate void SetBringToFront(bool isBringToFront);
    private delegate void SetBringToFront(bool isBringToFront);
    #endregion
    
    #region private delegate void SetTextCallback(string text);
    private delegate void SetTextCallback(string text);
    #endregion
    
    #region private delegate void SetImage(Image image);
    private delegate void SetImage(Image image);
    #endregion
    
    #region private delegate void SetButtonEnabledCallback(bool isEnabled);
    private delegate void SetButtonEnabledCallback(bool isEnabled);
    #endregion
    
    #region private delegate int SetProgressBarCallback(int minimum);
    /// <summary>
    /// The int return lets setProgressBarValue be dispatched through Invoke with its own signature.
    /// </summary>
    private delegate int SetProgressBarCallback(int minimum);
    #endregion
    
    #region private delegate void SetCursorCallback(Cursor cursor);
    private delegate void SetCursorCallback(Cursor cursor);
    #endregion

    #endregion
    #endregion
  }
}
