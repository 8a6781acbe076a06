/*
 * Holds one state name as a plain get/set property.
 */
namespace QuanoLix.easySuite.ConfigDAO
{
	/// <summary>
	/// State objects.
	/// </summary>
	public class State
	{
		private string stateName;

		public State()
		{
		}
		
		#region Properties
		public string StateName
		{
			get{return stateName;}
			set{stateName=value;}
		}
		#endregion
	}
}
