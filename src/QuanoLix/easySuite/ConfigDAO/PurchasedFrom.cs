/*
 * Holds one purchase source name as a plain get/set property with no checks.
 */
namespace QuanoLix.easySuite.ConfigDAO
{
	/// <summary>
	/// PurchasedFrom objects.
	/// </summary>
	public class PurchasedFrom
	{
		private string purchasedFromName;

		public PurchasedFrom()
		{
		}
		
		#region Properties
		public string PurchasedFromName
		{
			get{return purchasedFromName;}
			set{purchasedFromName=value;}
		}
		#endregion
	}
}
