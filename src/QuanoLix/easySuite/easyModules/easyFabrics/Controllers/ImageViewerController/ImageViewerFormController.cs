/*
 * Reads the program directory from the system configuration of a wrapped easyModule, giving an
 * empty string when the module or its configuration is null.
 */
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ImageViewerController
{
	public class ImageViewerFormController
	{
		private const string MODULENAME = "ImageViewerFormController.cs";
		/// <summary>
		/// Public and writable, so GetProgramDirectory uses whichever module is assigned when it is
		/// called.
		/// </summary>
		public easyModule currentModule;

		public ImageViewerFormController(easyModule currentmodule)
		{
			currentModule = currentmodule;
		}

		public string GetProgramDirectory()
		{
			string result = "";
			if(currentModule != null)
			{
				if(currentModule.systemConfig_System != null)
				{
					result = currentModule.systemConfig_System.Directory_Program;
				}
			}

			return result;
		}
	}
}
