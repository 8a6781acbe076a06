/*
 * Holds the module given at construction and reads the program directory path from that module's
 * system configuration on each request.
 */
using System;

using QuanoLix.easySuite.easyModules;


namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ImageViewerController
{
    public class ImageViewerFormController
    {
        private const String MODULENAME = "ImageViewerFormController.cs";

        /// <summary>
        /// Public, so it can be replaced or set to null after construction.
        /// </summary>
        public easyModule currentModule;


        public ImageViewerFormController(easyModule currentmodule)
        {
            this.currentModule = currentmodule;
        }

        /// <summary>
        ///   <para>获取程序目录的方法</para>
        /// </summary>
        /// <returns>返回字符串(程序目录路径，未配置时为空字符串)</returns>
        public String GetProgramDirectory()
        {
            // Stays empty when the module or its configuration is null; a null Directory_Program
            // is returned as null, not empty.
            String cachepath = "";
            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    cachepath = currentModule.systemConfig_System.Directory_Program;
                }
            }
            return cachepath;
        }

    }
}
