namespace QuanoLix.easySuite.Views.LinkView
{
	/// <summary>
	/// Values the link views share.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// The modules whose items can be linked, by their id in the MODULE table: thread (design)
		/// charts, embroidery files, projects, fabrics, quilt patterns, websites and sewing patterns.
		/// </summary>
		public enum Module
		{
			DESIGNCHART = 1,
			EMBROIDERYFILE = 2,
			PROJECTS = 3,
			FABRICS = 5,
			QUILTPATTERNS = 6,
			WEBSITES = 7,
			SEWINGPATTERNS = 19
		}
	}
}
