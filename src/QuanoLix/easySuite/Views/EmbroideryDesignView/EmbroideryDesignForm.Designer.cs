using System;

namespace QuanoLix.easySuite.Views.EmbroideryDesignView
{
	public class EmbroideryDesignForm : System.Windows.Forms.Form
	{
		#region Instance Variables

		public System.Windows.Forms.Form mdiParent;

		public QuanoLix.easySuite.easyModules.easyModule
			currentModule;

		public string embroideryDesignFilePath;

		public D7DiscIO.clsDiscIO
			embroideryDesignConverter;

		private string _programDirectory;

		/// <summary>
		/// Gets and sets the public program directory <see cref="_programDirectory"/>.
		/// </summary>
		public string ProgramDirectory { get { return _programDirectory; } set { _programDirectory = value; } }

		public System.ComponentModel.Container components = null;

		public AxData7EmbThumbnailOCXLib.AxData7EmbThumbnail
			axData7EmbThumbnail;

		public QuanoLix.easySuite.Controllers.Logger.ErrorLogger

			errorLogger = new QuanoLix.easySuite.Controllers.Logger.ErrorLogger()
		;

		private const string MODULENAME = "EmbroideryDesignForm.cs";

		private bool attemptRegisterOCX = false;

		private bool retryingEmbeddedImage = false;

		public int errorCode = 0;

		public string errorMessage = "";

		private string
			_tempDirectory = @"C:\temp\EOS\EmbroideryDesign\"; // directory for temporary work files

		public string convertFileResults = "";

		public bool userAlerted = false;

		#endregion Instance Variables

		public EmbroideryDesignForm() {
		}

		public EmbroideryDesignForm( QuanoLix.easySuite.easyModules.easyModule currentmodule ) {
			this.InitializeComponent();

			this.currentModule = currentmodule;

			bool result = this.HasPrivileges();
		}

		public EmbroideryDesignForm( string embroiderydesignfilepath ) {
			this.InitializeComponent();

			this.embroideryDesignFilePath = embroiderydesignfilepath;

			bool result = this.HasPrivileges();

		}

		public EmbroideryDesignForm( string embroiderydesignfilepath,
			QuanoLix.easySuite.easyModules.easyModule currentmodule ) {
			this.InitializeComponent();

			this.embroideryDesignFilePath
				= embroiderydesignfilepath;

			this.currentModule
				= currentmodule;

			bool result = this.HasPrivileges();
		}


		public EmbroideryDesignForm(
			QuanoLix.easySuite.easyModules.easyModule currentmodule,
			D7DiscIO.clsDiscIO newconverter
		) {
			this.InitializeComponent();

			this.currentModule
				= currentmodule;

			bool result = this.HasPrivileges();

			this.embroideryDesignConverter = newconverter;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( Boolean disposing ) {
			if ( disposing ) {
				if ( this.components != null ) {
					this.components.Dispose();
				}
			}

			this.axData7EmbThumbnail = null;

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		#region Methods

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmbroideryDesignForm));

			try {
				this.axData7EmbThumbnail
					= new AxData7EmbThumbnailOCXLib.AxData7EmbThumbnail();
			}
			catch ( Exception ex ) {
				this.errorLogger.LogError( MODULENAME, "InitializeComponent()", ex.Message, ex.StackTrace, ex );
			}

			if ( this.axData7EmbThumbnail != null ) {
				( ( System.ComponentModel.ISupportInitialize ) ( this.axData7EmbThumbnail ) ).BeginInit();
			}
			this.SuspendLayout();
			// 
			// axData7EmbThumbnail
			// 
			if ( this.axData7EmbThumbnail != null ) {
				this.axData7EmbThumbnail.Enabled = true;
				this.axData7EmbThumbnail.Location = new System.Drawing.Point( 0, 0 );
				this.axData7EmbThumbnail.Name = "axData7EmbThumbnail";
				this.axData7EmbThumbnail.OcxState = ( ( System.Windows.Forms.AxHost.State )( resources.GetObject( "axData7EmbThumbnail.OcxState" ) ) );
				this.axData7EmbThumbnail.Size = new System.Drawing.Size( 100, 50 );
				this.axData7EmbThumbnail.TabIndex = 0;
				this.axData7EmbThumbnail.Visible = false;
			}
			// 
			// EmbroideryDesignForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size( 482, 330 );
			if ( this.axData7EmbThumbnail != null )
				this.Controls.Add( this.axData7EmbThumbnail );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EmbroideryDesignForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Embroidery Design Form";
			this.Load += new System.EventHandler( this.Form_Load );

			try {
				this.axData7EmbThumbnail.CreateControl();
			}
			catch ( Exception ex ) {
				this.errorLogger.LogError( MODULENAME, "InitializeComponent()", ex.Message, ex.StackTrace, ex );
			}

			try {
				if ( this.axData7EmbThumbnail != null ) {
					( ( System.ComponentModel.ISupportInitialize ) ( this.axData7EmbThumbnail ) ).EndInit();
				}
			}
			catch ( Exception ex ) {
				this.errorLogger.LogError( MODULENAME, "InitializeComponent", ex.Message, ex.StackTrace, ex );
			}
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		/// <summary>
		/// Events that occur with the form during its startup process.
		/// </summary>
		/// <param name="sender">An object referring to the immediate caller of this method.</param>
		/// <param name="e">Parameters for the event.</param>
		public virtual void Form_Load(
			object sender,
			System.EventArgs e
		)
		{
		}

		/// <summary>
		/// Events that occur with the form while it is closing.
		/// </summary>
		/// <param name="sender">An object referring to the immediate caller of this method.</param>
		/// <param name="e">Parameters for the event.</param>
		public virtual void Form_Closing(
			object sender,
			System.ComponentModel.CancelEventArgs e
		) {
			this.Visible = false;

			if ( this.Owner != null )
				this.Owner.Refresh();
		}

		/// <summary>
		/// Gets an embroidery design object from a file.
		/// </summary>
		/// <param name="embroiderydesignfilepath">Fully qualified file path to an embroidery design.</param>
		/// <returns>Current embroidery design object based on the embroidery design file.</returns>
		public QuanoLix.easySuite.ConfigDAO.EmbroideryDesignModel GetEmbroideryDesignFromFile(
			string embroiderydesignfilepath
		) {
			QuanoLix.easySuite.ConfigDAO.EmbroideryDesignModel
				currentembroiderydesign = null;

			if ( !string.IsNullOrEmpty( embroiderydesignfilepath ) ) {
				if ( this.axData7EmbThumbnail != null ) {
					int finalresult = 0;

					try {
						finalresult = this.axData7EmbThumbnail.ShowDesign( embroiderydesignfilepath );

						System.Drawing.Image image;

						if ( finalresult == 0 ) {
							currentembroiderydesign = new QuanoLix.easySuite.ConfigDAO.EmbroideryDesignModel();

							currentembroiderydesign.EmbroideryDesignName
								= System.IO.Path.GetFileNameWithoutExtension( embroiderydesignfilepath );

							currentembroiderydesign.EmbroideryDesignFileLocation
								= embroiderydesignfilepath;

							currentembroiderydesign.EmbroideryDesignStitchCount
								= this.axData7EmbThumbnail.Stitches;

							currentembroiderydesign.EmbroideryDesignDesignSize_Width
								= this.axData7EmbThumbnail.DesignWidth / 10m;

							currentembroiderydesign.EmbroideryDesignDesignSize_Height
								= this.axData7EmbThumbnail.DesignHeight / 10m;

							currentembroiderydesign.EmbroideryDesignDesignSize_Measurement
								= System.Enum.GetName(
									typeof( QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler.MeasurementType ),
									QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler.MeasurementType.English
								);

							currentembroiderydesign.EmbroideryDesignThreads = GetRGBArray();

							image = GetImage( embroiderydesignfilepath );

							if ( image != null ) {
								currentembroiderydesign.EmbroideryDesignEmbeddedImage
									= GetEmbeddedImage( image );
							}
						}
						else if ( finalresult == -1 ) {
							emb_pattern emb = new emb_pattern();

							EmbPatternModel[] p = emb.embPattern_create();

							int result = emb.embPattern_read( p, embroiderydesignfilepath );

							if ( result == 1 ) {
								currentembroiderydesign = new QuanoLix.easySuite.ConfigDAO.EmbroideryDesignModel();

								currentembroiderydesign.EmbroideryDesignName
									= System.IO.Path.GetFileNameWithoutExtension( embroiderydesignfilepath );

								currentembroiderydesign.EmbroideryDesignFileLocation
									= embroiderydesignfilepath;

								currentembroiderydesign.EmbroideryDesignStitchCount
									= p[0].stitchList.Length;

								EmbRectModel bounds = emb.embPattern_calcBoundingBox( p );

								currentembroiderydesign.EmbroideryDesignDesignSize_Width
									= ( decimal ) ( bounds.right - bounds.left ) / 100m;
								currentembroiderydesign.EmbroideryDesignDesignSize_Height
									= ( decimal ) ( bounds.bottom - bounds.top ) / 100m;

								currentembroiderydesign.EmbroideryDesignDesignSize_Measurement
									= System.Enum.GetName(
										typeof( QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler.MeasurementType ),
										QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler.MeasurementType.English
									);

								currentembroiderydesign.EmbroideryDesignThreads = GetRGBArray( p[0].threadList );

								image = emb.embPattern_getImage( p, 2f );

								if ( image != null ) {
									currentembroiderydesign.EmbroideryDesignEmbeddedImage
										= GetEmbeddedImage( image );
								}
							}

							emb.embPattern_free( p );
						}
					}
					catch ( Exception ex ) {
						this.errorLogger.LogError( MODULENAME, "GetEmbroideryDesignFromFile(string embroiderydesignfilepath)", ( ex.Message + Environment.NewLine + "embroiderydesignfilepath = " + embroiderydesignfilepath ), ex.StackTrace, ex );
					}
				}


			}

			return currentembroiderydesign;
		}

		/// <summary>
		/// Checks if the file extension is an embroidery extension.
		/// </summary>
		/// <param name="extension">File extension to look for</param>
		/// <returns>True or False if the <see cref="extension"/> is an embroidery extension.</returns>
		public bool IsEmbroideryDesign(
			string extension
		) {
			bool isembroiderydesign = false;

			string embroideryextensions
				= this.GetEmbroideryExtensionList();

			embroideryextensions
				+= ";*.hus;*.vip;*.art" ;

			if ( ( ";" + embroideryextensions + ";" ).Contains( ( ";*." + extension.ToLower() + ";" ) ) ) {
				isembroiderydesign = true;
			}

			return isembroiderydesign;
		}

		/// <summary>
		/// Gets the embroidery extension list.
		/// </summary>
		/// <returns>Embroidery extension list.</returns>
		public string GetEmbroideryExtensionList() {
			string embroideryextensionlist = "";
			string commaseparatedembroideryextensionlist = "";

			if ( this.currentModule != null ) {
				if ( this.currentModule.systemConfig_System != null ) {
					commaseparatedembroideryextensionlist = this.currentModule.systemConfig_System.Extension_EmbroideryFiles;
				}
			}

			string pattern1 = ",";
			char[] splitchars = pattern1.ToCharArray();
			string[] extensionarray = commaseparatedembroideryextensionlist.Split( splitchars );

			foreach ( string extension in extensionarray ) {
				embroideryextensionlist += "*." + extension + ";";
			}

			embroideryextensionlist = embroideryextensionlist.Substring( 0, embroideryextensionlist.Length - 1 );

			return embroideryextensionlist;
		}

		/// <summary>
		/// Gets the image extension list.
		/// </summary>
		/// <returns>Image extension list.</returns>
		public string GetImageExtensionList() {
			string embroideryextensionlist = "";
			string commaseparatedimageextensionlist = "";

			if ( this.currentModule != null ) {
				if ( this.currentModule.systemConfig_System != null ) {
					commaseparatedimageextensionlist = this.currentModule.systemConfig_System.Extension_ImageFiles;
				}
			}

			string pattern1 = ",";
			char[] splitchars = pattern1.ToCharArray();
			string[] extensionarray = commaseparatedimageextensionlist.Split( splitchars );

			foreach ( string extension in extensionarray ) {
				embroideryextensionlist += "*." + extension + ";";
			}

			embroideryextensionlist = embroideryextensionlist.Substring( 0, embroideryextensionlist.Length - 1 );

			return embroideryextensionlist;
		}

		/// <summary>
		/// Gets an ArrayList of strings that are RGB colors.
		/// </summary>
		/// <returns>ArrayList of strings that are RGB colors.</returns>
		public System.Collections.ArrayList 
			GetRGBArray() {
			System.Collections.ArrayList
				rgbarray = new System.Collections.ArrayList();

			if ( this.axData7EmbThumbnail != null ) {
				for ( short i = 1; i <= this.axData7EmbThumbnail.Colours; i++ ) {
					this.axData7EmbThumbnail.ColourNumber = i;

					int red = this.axData7EmbThumbnail.Red,
						green = this.axData7EmbThumbnail.Green,
						blue = this.axData7EmbThumbnail.Blue;

					string rgbcolor =
						red + "," + green + "," + blue;

					if ( rgbcolor == "-1,-1,-1" ) {
						rgbcolor = "0,0,0";
					}

					rgbarray.Add( rgbcolor );
				}
			}

			return rgbarray;
		}

		/// <summary>
		/// Gets an ArrayList of strings that are RGB colors.
		/// </summary>
		/// <returns>ArrayList of strings that are RGB colors.</returns>
		public System.Collections.ArrayList
			GetRGBArray(HUSFile husFile) {
			System.Collections.ArrayList
				rgbarray = new System.Collections.ArrayList();

			if ( husFile != null ) {
				for ( short i = 0; i < husFile.colorlist.Length; i++ ) {
					int red = husFile.colorlist[i].rgb[0, 0],
						green = husFile.colorlist[i].rgb[0, 1],
						blue = husFile.colorlist[i].rgb[0, 2];

					string rgbcolor =
						red + "," + green + "," + blue;

					if ( rgbcolor == "-1,-1,-1" ) {
						rgbcolor = "0,0,0";
					}

					rgbarray.Add( rgbcolor );
				}
			}

			return rgbarray;
		}

		public System.Collections.ArrayList
			GetRGBArray( EmbThreadListModel[] threadList ) {
			System.Collections.ArrayList
				rgbarray = new System.Collections.ArrayList();

			if ( threadList != null ) {
				for ( short i = 0; i < threadList.Length; i++ ) {
					EmbThreadModel thread = threadList[i].thread;

					int red = thread.color.r,
						green = thread.color.g,
						blue = thread.color.b;

					string rgbcolor =
						red + "," + green + "," + blue;

					if ( rgbcolor == "-1,-1,-1" ) {
						rgbcolor = "0,0,0";
					}

					rgbarray.Add( rgbcolor );
				}
			}

			return rgbarray;
		}

		/// <summary>
		/// Registers OCXs.
		/// </summary>
		public void RegisterOCXs() {
			if ( this.HasPrivileges() ) {
				string[] ocxs
					= new string[9];
				ocxs[0] = "D7DiscIO.dll";
				ocxs[1] = "Interop.D7DiscIO.dll";
				ocxs[2] = "AxInterop.D7Thumbnail.dll";
				ocxs[3] = "Interop.D7Thumbnail.dll";
				ocxs[4] = "AxData7EmbThumbnailOCXLib.dll";
				ocxs[5] = "AxInterop.Data7EmbThumbnailOCXLib.dll";
				ocxs[6] = "D7Thumbnail.ocx";
				ocxs[7] = "Data7EmbThumbnailOCXLib.dll";
				ocxs[8] = "Interop.Data7EmbThumbnailOCXLib.dll";

				foreach ( string ocx in ocxs ) {
					try {
						this.registerOCX( ocx );
					}
					catch ( Exception ex ) {
						string showmessage = ex.Message;
						string stacktrace = ex.StackTrace;
						string errormessage = ( "There was a problem registering " + ocx + ".\n\nERROR:  " + ex.Message + "\nSTACKTRACE: " + ex.StackTrace );
						System.Windows.Forms.MessageBoxButtons messageboxbuttons = System.Windows.Forms.MessageBoxButtons.OK;

						this.errorLogger.LogError( MODULENAME, "RegisterOCXs()", ex.Message, ex.StackTrace, ex );

						this.DisplayMessage( errormessage, messageboxbuttons );
					}
				}
				this.runRegisterBatchFile();
			}
		}

		/// <summary>
		/// Registers an OCX.
		/// </summary>
		/// <param name="fileName"></param>
		private void registerOCX( string fileName ) {
			string winDir = @"C:\WINDOWS\System32\regsvr32.exe";
			System.Diagnostics.Process p
				= new System.Diagnostics.Process();

			p.StartInfo.FileName = winDir;
			p.StartInfo.Arguments = ( "/s \"" + AppDomain.CurrentDomain.BaseDirectory + fileName + "\"" );
			p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
			p.StartInfo.Verb = "runas";

			p.Start();
			p.WaitForExit();

			this.errorLogger.LogInfo(
				MODULENAME,
				"registerOCX()",
				"Successfully registered " + fileName,
				""
			);
		}

		/// <summary>
		/// Runs the batch file to register OCXs.
		/// </summary>
		private void runRegisterBatchFile() {
			string programDirectory = "";
			string batchRegisterFileName = "";

			programDirectory = this.getProgramDirectory();
			batchRegisterFileName = "systemRegisterD7Objects.bat";

			try {
				if ( !( string.IsNullOrEmpty( programDirectory ) ) ) {
					if ( this.IsExistingFile( programDirectory + batchRegisterFileName ) ) {
						string winDir = @"C:\WINDOWS\System32\cmd.exe";
						System.Diagnostics.Process p
							= new System.Diagnostics.Process();

						p.StartInfo.FileName = winDir;
						p.StartInfo.Arguments = @"/C """ + programDirectory + batchRegisterFileName + @"""";
						p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
						p.StartInfo.Verb = "runas";

						p.Start();
						p.WaitForExit();

						this.errorLogger.LogInfo(
							MODULENAME,
							"runRegisterBatchFile()",
							"Successfully ran " + programDirectory + batchRegisterFileName,
							""
						);
					}
				}
			}
			catch ( Exception ex ) {
				string showmessage = ex.Message;
				string stacktrace = ex.StackTrace;
				string errormessage = ( "There was a problem registering " + programDirectory + batchRegisterFileName + ".\n\nERROR:  " + ex.Message + "\nSTACKTRACE: " + ex.StackTrace );

				this.errorLogger.LogError(
					MODULENAME,
					"runRegisterBatchFile()",
					( ex.Message + Environment.NewLine + "programDirectory = " + programDirectory + Environment.NewLine + "batchRegisterFileName = " + batchRegisterFileName ),
					ex.StackTrace,
					ex
				);
			}
		}

		/// <summary>
		/// Displays a message box with a message.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="messageBoxButtons"></param>
		/// <returns></returns>
		public System.Windows.Forms.DialogResult
			DisplayMessage(
				string message,
				System.Windows.Forms.MessageBoxButtons messageBoxButtons
			) {
			System.Windows.Forms.DialogResult
				messageBoxResult
				= System.Windows.Forms.DialogResult.Cancel;

			if ( !( string.IsNullOrEmpty( message ) ) ) {
				QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions
					commonformfunctions
					= new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();

				messageBoxResult = commonformfunctions.MsgBox(
					null,
					message,
					"",
					messageBoxButtons
				);

				commonformfunctions = null;
			}

			return messageBoxResult;
		}

		/// <summary>
		/// Gets an image representing the embroidery design.
		/// </summary>
		/// <returns>Image representing the embroidery design.</returns>
		public System.Drawing.Image
			GetImage(
				string filePath
			) {
			System.Drawing.Image
				drawingbitmap = null;

			bool isconverted = false;

			string convertedfilepath = "";

			if ( !( string.IsNullOrEmpty( filePath ) ) ) {
				string desiredextension = "pes";
				string newfilename = this.getTempEmbroideryDesignFileName( desiredextension );

				string currentextension = this.GetExtension( filePath );

				if ( currentextension.ToLower() != "pes" ) {
					convertedfilepath = ConvertFile(
						filePath,
						desiredextension,
						newfilename
					);

					isconverted = true;
				}
				else {
					convertedfilepath = filePath;
				}

				if ( !( string.IsNullOrEmpty( convertedfilepath ) ) ) {
					PESFile pesfile =
						new PESFile( convertedfilepath );

					drawingbitmap = pesfile.designToBitmap( 5f, true, 75 );

					pesfile = null;
				}
			}

			return drawingbitmap;
		}

		/// <summary>
		/// Gets a unique temporary embroidery file name.
		/// </summary>
		/// <param name="extension">File extension for the temporary embroidery file name.</param>
		/// <returns>Unique temporary embroidery file name.</returns>
		private string getTempEmbroideryDesignFileName(
			string extension
		) {
			string tempembroideryfilename = "";

			bool goodtogo = false;

			if ( !this.IsExistingDirectory( this._tempDirectory ) ) {
				goodtogo = this.CreateDirectory( this._tempDirectory );
			}
			else {
				goodtogo = true;
			}

			if ( goodtogo ) {
				int randomnumber = this.GetRandomNumber();

				tempembroideryfilename
					= this._tempDirectory + "tempembfile" + randomnumber + "." + extension;
			}

			return tempembroideryfilename;
		}

		private bool clearTempDirectory() {
			bool success = false;

			success = this.ClearDirectory( this._tempDirectory );

			return success;
		}

		/// <summary>
		/// Converts a file to PES and returns the new file path.
		/// </summary>
		/// <param name="filePath">Fully qualified file path of current embroidery file.</param>
		/// <returns>A fully qualified file path to the converted embroidery file.</returns>
		public string ConvertFile(
			string filePath
		) {
			string extension
				= "pes";

			string newfilePath
				= this.ConvertFile(
					filePath,
					extension
				);

			return newfilePath;
		}

		/// <summary>
		/// Converts a file to a specified file extension in the same current directory.
		/// </summary>
		/// <param name="filePath">Fully qualified file path of current embroidery file.</param>
		/// <param name="extension">Extension in which to convert.</param>
		/// <returns>Fully qualified file path to the converted embroidery file.</returns>
		public string ConvertFile(
			string filePath,
			string extension
		) {
			string newFilePath = "";

			extension = extension.ToLower();

			string directory = System.IO.Path.GetDirectoryName( filePath );

			if ( this.IsExistingDirectory( directory ) ) {
				string currentextension = System.IO.Path.GetExtension( filePath );

				string filename = System.IO.Path.GetFileName( filePath ).Replace( currentextension, "." + extension );

				newFilePath = System.IO.Path.Combine( directory, filename );
			}

			newFilePath = this.ConvertFile(
				filePath,
				extension,
				newFilePath
			);

			return newFilePath;
		}

		/// <summary>
		/// Converts a file from one extension to another and returns a new file path.
		/// </summary>
		/// <param name="filePath">Fully qualified file path of current embroidery file.</param>
		/// <param name="extension">New extension to which current file should be converted.</param>
		/// <param name="newFilePath">File path to save the converted file.</param>
		/// <returns>File path at which converted embroidery file exists.</returns>
		public string ConvertFile(
			string filePath,
			string extension,
			string newFilePath
		) {
			this.clearTempDirectory();

			string errorMessage = "";

			bool hasprivileges = this.HasPrivileges();

			if ( hasprivileges ) {
				if ( this.embroideryDesignConverter == null ) {
					this.embroideryDesignConverter = new D7DiscIO.clsDiscIOClass();
				}

				try {
					try {
						bool convertsuccessful
							= false;

						if ( this.embroideryDesignConverter != null ) {
							this.embroideryDesignConverter.SourceDesign = filePath;
							this.embroideryDesignConverter.DestinationDesign = newFilePath;
							this.embroideryDesignConverter.EntryKey = 1623754200;

							int convertresult
							= this.embroideryDesignConverter.ConvertDesign();

							if ( convertresult == 0 ) {
								convertsuccessful = true;
							}
							else {
								switch ( convertresult ) {
								case -71:
								errorMessage = "Disk not ready or faulty";
								break;
							case -76:
								errorMessage = "Path not found";
								break;
							case -55:
								errorMessage = "File already open";
								break;
							case -17008:
								errorMessage = "Cannot create file, path not found";
								break;
							case -17005:
							case -17007:
							case -100:
								errorMessage = "Design too big to fit in Hoop";
								break;
							case -75:
								errorMessage = "Path/File access error";
								break;
							case 70:
								errorMessage = "Permission denied";
								break;
							case -53:
								errorMessage = "File not found";
								break;
							case -61:
								errorMessage = "Disk full";
								break;
							default:
								errorMessage = "Unknown error";
								break;
						}

						this.errorLogger.LogInfo(
							MODULENAME,
							"ConvertFile(string filePath, string extension, string newFilePath)",
							"ErrorCode = " + convertresult + Environment.NewLine + "ErrorMessage = " + errorMessage + Environment.NewLine + "SourceDesign = " + this.embroideryDesignConverter.SourceDesign + Environment.NewLine + "DestinationDesign = " + this.embroideryDesignConverter.DestinationDesign,
							""
						);
							}
						}

						if ( !convertsuccessful ) {
							newFilePath = "";

							string filename = System.IO.Path.GetFileName( filePath );

							convertFileResults
								+= filename +
							" to " + extension.ToUpper() +
							" - " + errorMessage + Environment.NewLine;
						}

						this.errorLogger.LogInfo(
							MODULENAME,
							"ConvertFile(string filePath, string extension, string newFilePath)",
							convertFileResults + Environment.NewLine + "filePath = " + filePath + Environment.NewLine + "extension = " + extension + Environment.NewLine + "newFilePath = " + newFilePath,
							""
						);
					}
					// if it hasn't tried to register the OCXs yet,
					// it registers them and tries the conversion again
					catch ( System.Runtime.InteropServices.COMException comex ) {
						if ( !this.attemptRegisterOCX ) {
							this.RegisterOCXs();

							this.attemptRegisterOCX = true;

							newFilePath = this.ConvertFile( filePath, extension, newFilePath );
						}

						this.errorLogger.LogError(
							MODULENAME,
							"ConvertFile(string filePath, string extension, string newFilePath)",
							comex.Message + Environment.NewLine + "filePath = " + filePath + Environment.NewLine + "extension = " + extension + Environment.NewLine + "newFilePath = " + newFilePath,
							comex.StackTrace,
							comex
						);
					}
					catch ( System.InvalidCastException invalidcastex ) {
						string showmessage = "The version of the D7 components are not correct.  \r\nPlease contact the Support Department.";
						System.Windows.Forms.MessageBoxButtons
							messageboxbuttons = System.Windows.Forms.MessageBoxButtons.OK;

						this.DisplayMessage( showmessage, messageboxbuttons );

						this.errorLogger.LogError(
							MODULENAME,
							"ConvertFile(string filePath, string extension, string newFilePath)",
							invalidcastex.Message + Environment.NewLine + "filePath = " + filePath + Environment.NewLine + "extension = " + extension + Environment.NewLine + "newFilePath = " + newFilePath,
							invalidcastex.StackTrace,
							invalidcastex
						);
					}
					catch ( Exception ex ) {
						this.errorLogger.LogError(
							MODULENAME,
							"ConvertFile(string filePath, string extension, string newFilePath)",
							ex.Message + Environment.NewLine + "filePath = " + filePath + Environment.NewLine + "extension = " + extension + Environment.NewLine + "newFilePath = " + newFilePath,
							ex.StackTrace,
							ex
						);
					}
				}
				finally {

				}
			}
			else {
				newFilePath = "";
			}

			return newFilePath;
		}

		/// <summary>
		/// Deletes a file at the specified file path.
		/// </summary>
		/// <param name="filePath">File path to the file to be deleted.</param>
		/// <returns>True or False if successful or unsuccessful.</returns>
		private bool deleteFile(
			string filePath
		) {
			bool issuccessfull = false;

			if ( !string.IsNullOrEmpty( filePath ) ) {
				QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions
					filefunctions
					= new QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions();

				if ( filefunctions.IsExistingFile( filePath ) ) {
					filefunctions.DeleteFile( filePath );
				}

				issuccessfull = true;

				filefunctions = null;
			}

			return issuccessfull;
		}

		/// <summary>
		/// Gets an embedded image string based on an <see cref="Image"/> passed in.
		/// </summary>
		/// <param name="image"><see cref="Image"/> to use to get the embedded image string.</param>
		/// <returns>Embedded image string.</returns>
		public string GetEmbeddedImage(
			System.Drawing.Bitmap image
		) {
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions
					commonformfunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();

			int randomnumber = GetRandomNumber();
			string randomfilepath
				= _tempDirectory + "tempimage" + randomnumber + ".jpg";

			image.Save( randomfilepath );

			string embeddedimage =
				commonformfunctions.EncodeResource( randomfilepath, "System.Image" );

			commonformfunctions = null;

			return embeddedimage;
		}

		/// <summary>
		/// Gets an embedded image string based on an <see cref="Image"/> passed in.
		/// </summary>
		/// <param name="image"><see cref="Image"/> to use to get the embedded image string.</param>
		/// <returns>Embedded image string.</returns>
		public string GetEmbeddedImage(
			System.Drawing.Image image
		) {
			string embeddedimage = "";

			string randomfilepath = "";

			if ( image != null ) {
				try {
					QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions commonformfunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormFunctions();

					randomfilepath = this.getTempImageFileName();

					image.Save( randomfilepath );

					embeddedimage =
				commonformfunctions.EncodeResource( randomfilepath, "System.Image" );

					this.deleteFile( randomfilepath );

					commonformfunctions = null;
				}
				catch ( System.Runtime.InteropServices.ExternalException exceptione ) {
					string errormessage = "First attempt to get embedded image string failed.  Trying again.";

					this.errorLogger.LogError( MODULENAME, "GetEmbeddedImage(Image image)", ( errormessage + Environment.NewLine + "File Name: " + randomfilepath + Environment.NewLine + exceptione.Message ), exceptione.StackTrace, exceptione );

					if ( !this.retryingEmbeddedImage ) {
						this.retryingEmbeddedImage = true;

						embeddedimage = this.GetEmbeddedImage( image );

						this.retryingEmbeddedImage = false;
					}
				}
				catch ( Exception ex ) {
					this.errorLogger.LogError( MODULENAME, "GetEmbeddedImage(Image image)", ex.Message + Environment.NewLine + "File Name: " + randomfilepath, ex.StackTrace, ex );
				}
			}

			return embeddedimage;
		}

		/// <summary>
		/// Gets a temporary image filename that does not exist already.
		/// </summary>
		/// <returns>Temporary image filename.</returns>
		private string getTempImageFileName() {
			string filepath = "";

			string filename = "tempImage";
			string extension = ".gif";
			int randomnumber = GetRandomNumber();

			QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions
				filefunctions
				= new QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions();

			if ( !this.IsExistingDirectory( this._tempDirectory ) ) {
				this.CreateDirectory( this._tempDirectory );
			}

			do {
				randomnumber = GetRandomNumber();

				filepath = this._tempDirectory + filename + randomnumber + extension;

			} while ( filefunctions.IsExistingFile( filepath ) );

			return filepath;
		}

		/// <summary>
		/// Checks if the program has the needed privileges to retrieve the images.
		/// </summary>
		private bool HasPrivileges() {
			bool hasPrivileges = false;

			System.Security.Principal.WindowsPrincipal currentprincipal =
				new System.Security.Principal.WindowsPrincipal(
					System.Security.Principal.WindowsIdentity.GetCurrent() );
			if ( !currentprincipal.IsInRole(
					System.Security.Principal.WindowsBuiltInRole.Administrator ) ) {
				if ( !this.userAlerted ) {
					string message = "To retrieve an image of this embroidery design, the program needs administrator privileges.  Would you like to reopen the program with administrator privileges?";

					System.Windows.Forms.DialogResult dialogresult
						= this.DisplayMessage( message, System.Windows.Forms.MessageBoxButtons.YesNo );

					if ( dialogresult == System.Windows.Forms.DialogResult.Yes ) {
						if ( this.currentModule != null ) {
							this.currentModule.ReopenWithAdministratorPrivileges();
						}
					}
				}

				this.userAlerted = true;
			}
			else {
				hasPrivileges = true;
			}

			return hasPrivileges;
		}

		/// <summary>
		/// Checks if a file path is an existing physical directory.
		/// </summary>
		/// <param name="filePath">Path to a directory.</param>
		/// <returns>True or False if it is an existing physical directory.</returns>
		public bool IsExistingDirectory(
			string filePath
		)
		{
			bool isexistingdirectory = false;

			QuanoLix.easySuite.Controllers.IOFunctions.FolderFunctions
				folderfunctions = new QuanoLix.easySuite.Controllers.IOFunctions.FolderFunctions();

			isexistingdirectory
				= folderfunctions.IsExistingDirectory( filePath );

			folderfunctions = null;

			return isexistingdirectory;
		}

		/// <summary>
		/// Creates a new directory at a specified file path.
		/// </summary>
		/// <param name="filePath">Directory file path to create.</param>
		/// <returns>True or False if the directory could be created.</returns>
		public bool CreateDirectory(
			string filePath
		)
		{
			bool issuccessfulldirectorycreation = false;

			QuanoLix.easySuite.Controllers.IOFunctions.FolderFunctions
				folderfunctions = new QuanoLix.easySuite.Controllers.IOFunctions.FolderFunctions();

			System.IO.DirectoryInfo
				directoryinfo
				= folderfunctions.CreateDirectory( filePath );

			if ( directoryinfo != null ) {
				issuccessfulldirectorycreation = true;
			}

			folderfunctions = null;

			return issuccessfulldirectorycreation;
		}

		/// <summary>
		/// Removes all files and subdirectories in a specified directory.
		/// </summary>
		/// <param name="filePath">Directory file path.</param>
		/// <returns>True or False if all files and subdirectories could be deleted.</returns>
		public bool ClearDirectory(
			string filePath
		) {
			bool success = false;

			QuanoLix.easySuite.Controllers.IOFunctions.FolderFunctions
				folderfunctions = new QuanoLix.easySuite.Controllers.IOFunctions.FolderFunctions();

			if ( !string.IsNullOrEmpty( filePath ) ) {
				System.IO.DirectoryInfo currentdirectoryinfo
					= new System.IO.DirectoryInfo( filePath );

				if ( currentdirectoryinfo != null ) {
					if ( this.IsExistingDirectory( currentdirectoryinfo.FullName ) ) {
						success
							= this.DeleteFilesInDirectory( currentdirectoryinfo );

						System.IO.DirectoryInfo[] subdirectories
							= currentdirectoryinfo.GetDirectories();

						foreach ( System.IO.DirectoryInfo subdirectory in subdirectories ) {
							success = this.DeleteFilesInDirectory( subdirectory );

							subdirectory.Delete();
						}

						if ( success ) {
							success = true;
						}
					}
					else {
						success = true;
					}
				}
				else {
					success = true;
				}
			}
			else {
				success = true;
			}

			folderfunctions = null;

			return success;
		}
		/// <summary>
		/// Deletes all files in a specified directory.
		/// </summary>
		/// <param name="directoryInfo">Current directory in which to delete all files.</param>
		/// <returns>True or False if all files could be deleted.</returns>
		public bool DeleteFilesInDirectory(
			System.IO.DirectoryInfo directoryInfo
		) {
			bool success = false;

			if ( directoryInfo != null ) {
				if ( this.IsExistingDirectory( directoryInfo.FullName ) ) {
					System.IO.FileInfo[] 
						filesInSubDir 
						= directoryInfo.GetFiles();

					foreach ( System.IO.FileInfo tmpFileInfo in filesInSubDir ) {
						tmpFileInfo.Delete();
					}

					success = true;
				}
			}
			else {
				success = true;
			}

			return success;
		}
		/// <summary>
		/// Checks if a file path is an existing physical file.
		/// </summary>
		/// <param name="fileName">Path to a file.</param>
		/// <returns>True or False if it is an existing physical file.</returns>
		public bool IsExistingFile(
			string fileName
		)
		{
			bool isExistingFile = false;

			if ( !string.IsNullOrEmpty( fileName ) ) {
				QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions
										commonfilefunctions =
											new QuanoLix.easySuite.Controllers.IOFunctions.FileFunctions();

				if ( commonfilefunctions.IsExistingFile( fileName ) ) {
					isExistingFile = true;
				}

				commonfilefunctions = null;
			}

			return isExistingFile;
		}

		/// <summary>
		/// Gets a random number between 0 and 100000.
		/// </summary>
		/// <returns></returns>
		public int GetRandomNumber()
		{
			System.Random rand
				= new Random();

			int randomnumber = rand.Next( 100000 );

			rand = null;

			return randomnumber;
		}

		/// <summary>
		/// Gets a file extension based on a file path.
		/// </summary>
		/// <param name="filePath">File path in which to get the extension.</param>
		/// <returns>File extension found in the file path.</returns>
		public string GetExtension(
			string filePath
		) {
			string extension = "";

			if ( !( string.IsNullOrEmpty( filePath ) ) ) {
				int extensionindex = filePath.LastIndexOf( "." );

				if ( !( extensionindex < 0 ) ) {
					extension = filePath.Substring( ( extensionindex + 1 ) ).ToLower();
				}
			}

			return extension;
		}

		/// <summary>
		/// Checks if a file extension is a legal image file extension.
		/// </summary>
		/// <param name="fileExtension">File extension to check.</param>
		/// <returns>True or False if file extension is a legal image file extension.</returns>
		public bool IsLegalImageFileExtension(
			string fileExtension
		) {
			bool isImageFileExtension = false;

			isImageFileExtension = this.IsEmbroideryFileExtension( fileExtension );

			if ( !isImageFileExtension ) {
				string[] extensionsarray
					= this.getImageExtensions();

				foreach ( string extension in extensionsarray ) {
					if ( fileExtension.ToLower() == extension.ToLower() ) {
						isImageFileExtension = true;
						break;
					}
				}
			}

			return isImageFileExtension;
		}

		/// <summary>
		/// Checks if a file extension is a legal embroidery file extension.
		/// </summary>
		/// <param name="fileExtension">File extension to check.</param>
		/// <returns>True or False if file extension is a legal embroidery file extension.</returns>
		public bool IsEmbroideryFileExtension(
			string fileExtension
		) {
			bool isEmbroideryExtension = false;

			string[] extensionsarray
				= this.getEmbroideryExtensions();

			foreach ( string extension in extensionsarray ) {
				if ( fileExtension.ToLower() == extension.ToLower() ) {
					isEmbroideryExtension = true;
					break;
				}
			}

			return isEmbroideryExtension;
		}

		/// <summary>
		/// Gets the list of embroidery file extensions.
		/// </summary>
		/// <returns>List of embroidery file extensions.</returns>
		private string getEmbroideryExtensionList()
		{
			string embroideryExtensionList = "";

			string[] extensionsarray
				= this.getEmbroideryExtensions();

			foreach ( string extension in extensionsarray ) {
				embroideryExtensionList += "*." + extension + ";";
			}

			embroideryExtensionList = embroideryExtensionList.Substring( 0, ( embroideryExtensionList.Length - 1 ) );

			return embroideryExtensionList;
		}

		/// <summary>
		/// Gets the list of embroidery file extensions.
		/// </summary>
		/// <returns>List of embroidery file extensions.</returns>
		private string[] getEmbroideryExtensions()
		{
			string[] embroideryExtensions = null;

			string commaSeparatedEmbroideryExtensions = "";

			if ( this.currentModule != null ) {
				if ( this.currentModule.systemConfig_System != null ) {
					commaSeparatedEmbroideryExtensions = this.currentModule.systemConfig_System.Extension_EmbroideryFiles;
				}
			}

			string pattern1 = ",";

			char[] splitchars = pattern1.ToCharArray();

			embroideryExtensions = commaSeparatedEmbroideryExtensions.Split( splitchars );

			return embroideryExtensions;
		}
		/// <summary>
		/// Gets the list of image file extensions.
		/// </summary>
		/// <returns>List of image file extensions.</returns>
		private string[] getImageExtensions() {
			string[] imageExtensions = null;

			string commaSeparatedImageExtensions = "";

			if ( this.currentModule != null ) {
				if ( this.currentModule.systemConfig_System != null ) {
					commaSeparatedImageExtensions = this.currentModule.systemConfig_System.Extension_ImageFiles;
				}
			}

			string pattern1 = ",";

			char[] splitchars = pattern1.ToCharArray();

			imageExtensions = commaSeparatedImageExtensions.Split( splitchars );

			return imageExtensions;
		}

		/// <summary>
		/// Gets the current program directory.
		/// </summary>
		/// <returns>If updater alraedy has set the program directory, it just returns it.
		/// But if it is not already set, it sets it and returns it.</returns>
		private string getProgramDirectory() {
			string programDirectory = "";

			if ( !( string.IsNullOrEmpty( this._programDirectory ) ) ) {
				programDirectory = this._programDirectory;
			}
			else {
				if ( this.currentModule != null ) {
					if ( this.currentModule.systemConfig_System != null ) {
						programDirectory = this.currentModule.systemConfig_System.Directory_Program;
					}
				}
			}

			return programDirectory;
		}

		#endregion Methods

		#endregion
	}
}
