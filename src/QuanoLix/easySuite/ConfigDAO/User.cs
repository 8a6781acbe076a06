/*
 * A plain holder for one purchaser's contact details, postal details and purchase source, plus a
 * deleted flag. Each is a get/set property over its own private field, with no validation,
 * trimming or conversion. Nothing here reads or writes the database, and strings start as null
 * until they are set.
 */
namespace QuanoLix.easySuite.ConfigDAO
{
	/// <summary>
	/// Purchaser objects.
	/// </summary>
	public class User
	{
		private string userName;
		private string userEmail;
		private string userCompany;
		private string userAddress;
		private string userCity;
		private string userState;
		private string userZip;
		private string userCountry;
		private string userPhone;
		private string userPurchasedFrom;
		private bool userIsDeleted;

		public User()
		{
		}
		
		#region Properties
		public string UserName
		{
			get{return userName;}
			set{userName=value;}
		}
		
		public string UserEmail
		{
			get{return userEmail;}
			set{userEmail=value;}
		}

		public string UserCompany
		{
			get{return userCompany;}
			set{userCompany=value;}
		}
		
		public string UserAddress
		{
			get{return userAddress;}
			set{userAddress=value;}
		}

		public string UserCity
		{
			get{return userCity;}
			set{userCity=value;}
		}
		
		/// <summary>
		/// Free text; nothing here checks it against the names loaded by States.
		/// </summary>
		public string UserState
		{
			get{return userState;}
			set{userState=value;}
		}

		public string UserZip
		{
			get{return userZip;}
			set{userZip=value;}
		}

		public string UserCountry
		{
			get{return userCountry;}
			set{userCountry=value;}
		}
		
		public string UserPhone
		{
			get{return userPhone;}
			set{userPhone=value;}
		}

		/// <summary>
		/// Free text; nothing here checks it against the names loaded by PurchasedFroms.
		/// </summary>
		public string UserPurchasedFrom
		{
			get{return userPurchasedFrom;}
			set{userPurchasedFrom=value;}
		}

		/// <summary>
		/// A bool field defaults to false, so a new User starts as not deleted.
		/// </summary>
		public bool UserIsDeleted
		{
			get{return userIsDeleted;}
			set{userIsDeleted=value;}
		}
		#endregion
	}
}
