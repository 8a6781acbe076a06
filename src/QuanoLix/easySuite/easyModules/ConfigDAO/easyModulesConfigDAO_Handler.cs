using System;

namespace QuanoLix.easySuite.easyModules.ConfigDAO
{
	/// <summary>
	/// The modules' config data handler: the suite's config handler, with the units of measure
	/// that the modules' preferences keep.
	/// </summary>
	public class easyModulesConfigDAO_Handler : QuanoLix.easySuite.ConfigDAO.easySuiteConfigDAO_Handler
	{
		public enum MeasurementType
		{
			English,
			inches,
			millimeters
		};

		public easyModulesConfigDAO_Handler()
		{}
	}
}
