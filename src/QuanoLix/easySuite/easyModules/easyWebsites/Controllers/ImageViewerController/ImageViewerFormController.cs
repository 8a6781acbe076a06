
/*
 * Holds a module reference and reads the program directory from that module's system
 * configuration, returning an empty string when either is absent.
 */
namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImageViewerController
{
    public class ImageViewerFormController
    {
        private const string MODULENAME = "ImageViewerFormController.cs";
        public easyModule currentModule;
        public ImageViewerFormController(easyModule currentmodule)
        {
            this.currentModule = currentmodule;
        }
        public string GetProgramDirectory()
        {
            // Stays empty unless both currentModule and systemConfig_System are non-null, so a
            // missing link yields "" instead of a NullReferenceException.
            string programDir = "";
            if (this.currentModule != null)
            {
                if (this.currentModule.systemConfig_System != null)
                {
                    programDir = this.currentModule.systemConfig_System.Directory_Program;
                }
            }
            return programDir;
        }

    }
}
