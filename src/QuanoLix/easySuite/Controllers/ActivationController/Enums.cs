namespace QuanoLix.easySuite.Controllers.ActivationController
{
	/// <summary>
	/// Module numbers that the trial code tells apart.
	/// </summary>
	public class Enums
	{
		public enum ModuleIDs
		{
			easyThreads = 1,
			easyModems = 4
		}
	}
}
