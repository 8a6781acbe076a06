/*
 * Holds one chart type's id, name and description as plain values that callers set and read, with
 * no checks or loading of its own.
 */
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
	public class ChartType
	{		
		// fields	
		private int chartTypeID;
		private string chartTypeName;
		private string chartTypeDescription;	
		
		// constructors
		public ChartType() {}  
		
		// properties
		public int ChartTypeID
		{
			get { return this.chartTypeID; }
			set { this.chartTypeID = value; }
		}
		
		/// <summary>
		/// Returns null until a value is set, and the setter stores null or empty text as given.
		/// </summary>
		public string ChartTypeName
		{
			get { return this.chartTypeName; }
			set { this.chartTypeName = value; }
		}

		public string ChartTypeDescription
		{
			get { return this.chartTypeDescription; }
			set { this.chartTypeDescription = value; }
		}
	
													
	}
}
