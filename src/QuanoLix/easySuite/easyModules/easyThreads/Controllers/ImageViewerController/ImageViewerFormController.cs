namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImageViewerController
{
    /// <summary>
    /// Controller of the image viewer: tells the viewer where the program folder is, so image
    /// names starting with "/" can be opened from under it.
    /// </summary>
    public class ImageViewerFormController
    {
        private const string MODULENAME = "ImageViewerFormController.cs";

        public easyModule currentModule;

        public ImageViewerFormController()
        {
        }

        public ImageViewerFormController(easyModule currentmodule)
        {
            this.currentModule = currentmodule;
        }

        /// <summary>
        /// The program folder from the module's system config, or empty text when the viewer was
        /// opened without a module.
        /// </summary>
        public string GetProgramDirectory()
        {
            string result = "";

            if (this.currentModule != null)
            {
                if (this.currentModule.systemConfig_System != null)
                {
                    result = this.currentModule.systemConfig_System.Directory_Program;
                }
            }

            return result;
        }
    }
}
