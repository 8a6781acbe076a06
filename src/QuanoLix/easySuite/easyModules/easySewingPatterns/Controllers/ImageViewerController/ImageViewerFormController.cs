/*
 * Holds a module reference and reads the program directory from the module's system configuration,
 * returning an empty string when either the module or its configuration is null.
 */
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImageViewerController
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
            string result = "";

            // Both null checks fall through to the empty default instead of throwing.
            if (this.currentModule!=null)
            {
                if(this.currentModule.systemConfig_System!=null)
                {
                    result = this.currentModule.systemConfig_System.Directory_Program;
                }
            }

            return result;
        }
    }
}
