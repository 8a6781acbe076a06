/*
 * Gives a picture form its file, dialog, image and preference helpers, all driven by the module
 * passed in. Image and embroidery extensions come from comma-separated config strings. They are
 * split into arrays to check extensions, or joined into an open-dialog filter. Image loading and
 * embedding go to ImageManager, and any exception there is caught, logged and returned as null.
 * The last picture directory is read from module preferences to start the dialog, and written back
 * and saved by SetLastDirectory.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.CommonDialogFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.ImageController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.PictureController
{
    public class PictureFormController
    {
        //receive the module...
        public easyModule currentModule = null;
        private const string MODULENAME = "PictureFormController.cs";

        public ErrorLogger errorLogger = new ErrorLogger();
		public enum Mode { Trial, Standard, Pro }

        #region constructors

        /// <summary>
        /// Leaves currentModule null, so extension checks return false and directory getters return
        /// "".
        /// </summary>
        public PictureFormController()
        {
        }

        public PictureFormController(easyModule currentmodule)
        {
            this.currentModule = currentmodule;
        }
        #endregion

        #region file functions
        /// <summary>
        /// Only delegates to FileFunctions; no module state is involved.
        /// </summary>
        public bool IsExistingFile(string filePath)
        {

            bool retVal = false;

            FileFunctions fileFunc = new FileFunctions();
            retVal = fileFunc.IsExistingFile(filePath);
            fileFunc = null;

            return retVal;
        }
        #endregion

        #region common dialog boxes
        //display an open file dialog for images and embroidery files...
        public string GetFilePath()
        {
            string retVal = "";

            // Comma matches the separator used in the config extension strings.
            string del = ",";
            char[] delimiters = del.ToCharArray();

            CommonOpenDialogFunctions dlg = new CommonOpenDialogFunctions(currentModule);

            DialogHelper dlgHelper = new DialogHelper(currentModule);
            FileFunctions fileFunc = new FileFunctions();

            string filesExtensions_images = "";
            // When the module or its config is missing the list stays "", and splitting "" yields
            // one empty entry, so arrImageExts[0] below still exists.
            if (currentModule != null && currentModule.systemConfig_System != null)
            {
                filesExtensions_images = currentModule.systemConfig_System.Extension_ImageFiles;
            }
            string[] arrImageExts = filesExtensions_images.Split(delimiters);
            string filesExtensions_embroidery = "";
            if (currentModule != null && currentModule.systemConfig_System != null)
            {
                filesExtensions_embroidery = currentModule.systemConfig_System.Extension_EmbroideryFiles;
            }
            string[] arrEmbroideryExts = filesExtensions_embroidery.Split(delimiters);
            string fDialogTitle = "Open Image";
            // The dialog's default name is the first configured image extension.
            string fDocumentName = arrImageExts[0];
            string fStartingDir = GetLastDirectory();
            bool restoreDir = false;
			// Builds description|pattern pairs separated by "|"; for example "jpg,png" gives
			// "Images (*.jpg, *.png)|*.jpg;*.png", then the embroidery pair, then "All files
			// (*.*)|*.*". Config entries are therefore expected without a leading dot.
			string filters = "Images (*." + filesExtensions_images.Replace(del, ", *.")
				+ ")|*." + filesExtensions_images.Replace(del, ";*.")
				+ "|Embroidery Files (*." + filesExtensions_embroidery.Replace(del, ", *.")
				+ ")|*." + filesExtensions_embroidery.Replace(del, ";*.")
				+ "|All files (*.*)|*.*";
        //display the common dialog box...
        retVal = dlg.OpenAFileDialog(fDialogTitle,
                                        fDocumentName,
                                        fStartingDir,
                                        filters,
                                        restoreDir);


            dlg = null;
            dlgHelper = null;
            fileFunc = null;

            return retVal;
        }
        #endregion

        #region common form functions
        //display a generic message box...
        public void DisplayMessage(string message)
        {

            CommonFormFunctions cff = new CommonFormFunctions();
            string strMsg = message;
            string caption = "Picture Form";
            MessageBoxButtons buttons = MessageBoxButtons.OK;

            // Shows an OK-only box captioned "Picture Form" with no owner window.
            cff.MsgBox(null, strMsg, caption, buttons);
            cff = null;
        }

        #endregion

        #region setters
        /// <summary>
        /// Returns the text before the last backslash and stores nothing; @"C:\img\a.png" gives
        /// @"C:\img", while null, "" or a path with no backslash gives "".
        /// </summary>
        public string SetCurrentDirectory(string filePath)
        {
            string retVal = "";

            if (filePath != "" && filePath != null)
            {
                int indexStart = filePath.LastIndexOf(@"\");
                if (filePath.Length > 0)
                {
                    if (indexStart >= 0)
                    {
                        retVal = filePath.Substring(0, indexStart);
                    }
                }
            }

            return retVal;
        }
        #endregion

        /// <summary>
        /// Checks the embroidery list first, then the image list, ignoring case. Matching is exact
        /// against the config entries, so with "png" configured, "png" passes but ".png" does not.
        /// </summary>
        public bool IsLegalImageFileExtension(string fileExtension)
        {
            bool retVal = false;

            //check if this is an embroidery file..
            retVal = IsEmbroideryFileExtension(fileExtension);

            if (retVal == false)
            {
                //get list of image extensions ..
                string[] arr_validImageExtensions = getImageExtensions();
                // A null list, from a missing module or config, means no match and a false result.
                foreach (string strValidExt in arr_validImageExtensions ?? new string[0])
                {
                    if (fileExtension.ToLower() == strValidExt.ToLower())
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        public bool IsEmbroideryFileExtension(string fileExtension)
        {
            bool retVal = false;

            //get list of extensions ..
            string[] arr_validExtensions = getEmbroideryExtensions();
            // Same case-insensitive exact match as above, limited to the embroidery list.
            foreach (string strValidExt in arr_validExtensions ?? new string[0])
            {
                if (fileExtension.ToLower() == strValidExt.ToLower())
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }
        
        /// <summary>
        /// Joins the embroidery list into a filter pattern: "pes,dst" builds "*.pes;*.dst;", and
        /// the trailing ";" is then cut to give "*.pes;*.dst".
        /// </summary>
        private string getEmbroideryExtensionList()
        {
            string retVal = "";

            //get list of extensions ..
            string[] arr_validExtensions = getEmbroideryExtensions();
            foreach (string ext in arr_validExtensions)
            {
                retVal += "*." + ext + ";";
            }

            //finally, remove the last ";" character from the sequence...
            retVal = retVal.Substring(0, (retVal.Length - 1));

            return retVal;
        }

        #region getters
        /// <summary>
        /// Returns null rather than an empty array when the module or config is missing; the
        /// extension checks above cover this with "??".
        /// </summary>
        private string[] getEmbroideryExtensions()
        {
            string[] arr_validExtensions = null;

            string del = ",";
            char[] delimiters = del.ToCharArray();
            if (currentModule != null && currentModule.systemConfig_System != null)
            {
                arr_validExtensions = currentModule.systemConfig_System.Extension_EmbroideryFiles.Split(delimiters);
            }
            return arr_validExtensions;
        }

        /// <summary>
        /// Same as getEmbroideryExtensions, but reads the image extension list.
        /// </summary>
        private string[] getImageExtensions()
        {
            string[] arr_validExtensions = null;

            string del = ",";
            char[] delimiters = del.ToCharArray();
            if (currentModule != null && currentModule.systemConfig_System != null)
            {
                arr_validExtensions = currentModule.systemConfig_System.Extension_ImageFiles.Split(delimiters);
            }
            return arr_validExtensions;
        }


        /// <summary>
        /// Returns null on any failure after showing the user a size/complexity message and logging
        /// the file name, so callers must handle a null image.
        /// </summary>
        public Image GetImage(string filePath)
        {
            Image retImage = null;

            try
            {
                ImageManager imageManager = new ImageManager(currentModule);

                retImage = imageManager.GetImage(filePath);

                imageManager = null;
            }
            catch (Exception ex)
            {
                string message = "This embroidery file is too large or too complex.  Please use a different image.  Generally, an image smaller than 64KB works best.";
                this.DisplayMessage(message);

                errorLogger.LogError(MODULENAME, "GetImage(string filePath)", "FileName = " + filePath + System.Environment.NewLine + ex.Message,
                                        ex.StackTrace, ex);
                return null;
            }

            return retImage;
        }

        /// <summary>
        /// On failure it logs but shows no message, and returns null rather than "", so callers can
        /// tell a failure from an empty result.
        /// </summary>
        public string GetEmbeddedImage(Image image, string filePath)
        {
            string strImage = "";

            try
            {
                ImageManager imageManager = new ImageManager(currentModule);

                strImage = imageManager.GetEmbeddedImage(image, filePath);

                imageManager = null;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "GetGetEmbeddedImageImage(string filePath)", "FileName = " + filePath + System.Environment.NewLine + ex.Message,
                                        ex.StackTrace, ex);
                return null;
            }


            return strImage;
        }

        /// <summary>
        /// Supplies the starting folder for GetFilePath; "" when preferences are unavailable.
        /// </summary>
        public string GetLastDirectory()
        {
            string retVal = "";

            if (currentModule != null && currentModule.modulePreference != null) retVal = currentModule.modulePreference.LastDirectory_Pictures;

            return retVal;
        }

        #endregion

        #region setters

        /// <summary>
        /// Accepts a comma-joined list of paths, keeps only the first and drops its last segment.
        /// "C:\p\a.png,C:\p\b.png" becomes "C:\p". A bare folder such as "C:\p\sub" also loses its
        /// last part and becomes "C:\p".
        /// </summary>
        public void SetLastDirectory(string newDirectoryName)
        {
            //a check to see if this is a string array...
            string newDir = newDirectoryName;
            string del = ",";
            if (newDirectoryName.IndexOf(del) != -1)
            {
                char[] delimiters = del.ToCharArray();
                string[] arr_newDirectoryName = newDirectoryName.Split(delimiters);
                newDir = arr_newDirectoryName[0];
            }
            newDir = GetDirectoryFromFileName(newDir);

            if (currentModule != null && currentModule.modulePreference != null)
            {
                currentModule.modulePreference.LastDirectory_Pictures = newDir;
                // Preferences are saved on each call, so the new folder persists right away.
                currentModule.modulePreference.Save();
            }
        }

        /// <summary>
        /// Cuts at the last backslash and drops the backslash itself, so a root file "C:\a.png"
        /// gives "C:" and a name without a backslash gives "".
        /// </summary>
        public string GetDirectoryFromFileName(string filePath)
        {
            string retVal = "";

            if (filePath != "" && filePath != null)
            {
                if (filePath.Length > 0)
                {
                    int indexStart = filePath.LastIndexOf(@"\");
                    if (indexStart >= 0) retVal = filePath.Substring(0, indexStart);
                }

            }
            return retVal;
        }

        /// <summary>
        /// Reads the program folder from system config; "" when the module or config is missing.
        /// </summary>
        public string GetProgramDirectory()
        {
            string retVal = "";

            if (currentModule != null && currentModule.systemConfig_System != null) retVal = currentModule.systemConfig_System.Directory_Program;

            return retVal;
        }

        #endregion
    }
}
