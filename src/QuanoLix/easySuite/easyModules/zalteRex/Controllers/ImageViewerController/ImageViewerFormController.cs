/*
 * Holds a module reference given at construction and reads the program directory from that
 * module's system configuration, returning an empty string when it is unavailable.
 */
using System;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.ImageViewerController
{
    public class ImageViewerFormController
    {
        private const String MODULENAME = "ImageViewerFormController.cs";

        public easyModule currentModule = null;

        public ImageViewerFormController(easyModule currentmodule)
        {
            this.currentModule = currentmodule;
        }

        public String GetProgramDirectory()
        {
            // This stays empty if the module or its system configuration is null, so callers must
            // handle an empty path instead of catching an exception.
            String ProgramDirectory = "";

            if (this.currentModule != null)
            {
                if (this.currentModule.systemConfig_System != null)
                {
                    // The value is returned as stored, with no check of its own.
                    ProgramDirectory = this.currentModule.systemConfig_System.Directory_Program;
                }
            }

            return ProgramDirectory;
        }
    }
}
