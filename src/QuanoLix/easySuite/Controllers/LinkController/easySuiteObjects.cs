// start namespace
namespace QuanoLix.easySuite.Controllers.LinkController
{
	// start easySuiteObjects enumeration
	/// <summary>
	/// The suite's kinds of linked items, by the id of the module that holds them (the MODULE table):
	/// thread charts (easyThreads), attachments, i.e. embroidery files (easyEmbFile), projects (zalteRex)
	/// and websites (easyWebsites).
	/// </summary>
	public enum easySuiteObjects
	{
		Threads = 1,
		Attachments = 2,
		Projects = 3,
		Websites = 7
	}
	// end easySuiteObjects enumeration
}
// end namespace
