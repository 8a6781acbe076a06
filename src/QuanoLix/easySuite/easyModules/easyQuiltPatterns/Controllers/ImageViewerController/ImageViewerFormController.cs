/*
 * Holds an easyModule passed to the constructor and answers one query from it: the program
 * directory in its system configuration.
 */
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ImageViewerController
{
    public class ImageViewerFormController
    {
        #region data members

        private const string MODULENAME = "ImageViewerFormController.cs";
        /// <summary>
        /// Public and reassignable, so the directory lookup uses whatever module is set at call
        /// time.
        /// </summary>
        public easyModule currentModule;

        #endregion

        public ImageViewerFormController(easyModule currentmodule)
        {
            currentModule = currentmodule;
        }

        public string GetProgramDirectory()
        {
            // Stays empty when the module or its system configuration is null.
            string returnVal = "";

            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    returnVal = currentModule.systemConfig_System.Directory_Program;
                }
            }

            return returnVal;
        }
    }
}
