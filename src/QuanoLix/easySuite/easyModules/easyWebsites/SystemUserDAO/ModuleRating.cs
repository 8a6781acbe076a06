/*
 * Holds one module-rating record as plain fields behind get/set properties; no property validates,
 * converts or persists its value, so whatever a caller assigns is returned unchanged.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO {
    /// <summary>
    /// Summary description for ModuleRating.
    /// </summary>
    public class ModuleRating {
		/// <summary>
		/// Create new instance of ModuleRating object 
		/// </summary>
		public ModuleRating() {	
		}
		
		/// <summary>
		/// ModuleRating Member Variables 
		/// </summary>
		private int moduleRatingID;
		/// <summary>
		/// Until assigned, the int fields stay 0, the strings null, the DateTime DateTime.MinValue
		/// and the flag false, so a new instance reads as a record with ID 0.
		/// </summary>
		private int moduleID;
		private string moduleName;
		private int ratingID;
		private string ratingName;
		/// <summary>
		/// The rating value is kept as a string, so any numeric comparison or sorting needs the
		/// caller to parse it first.
		/// </summary>
		private string ratingValue;
		private string ratingImageFileName;
		private string ratingEmbeddedImage;
		private DateTime moduleRatingLastUpdated;
		private bool moduleRatingIsDeleted;
	
		/// <summary>
		/// ModuleRating Property Definitions 
		/// </summary>
		public int ModuleRatingID {
			get { return moduleRatingID; }
			set { moduleRatingID = value; }  
		}
		
		public int ModuleID {
			get { return moduleID; }
			set { moduleID = value; }  
		}
		
		public string ModuleName {
			get { return moduleName; }
			set { moduleName = value; }  
		}
		
		public int RatingID {
			get { return ratingID; }
			set { ratingID = value; }  
		}
		
		public string RatingName {
			get { return ratingName; }
			set { ratingName = value; }  
		}
		
		public string RatingValue {
			get { return ratingValue; }
			set { ratingValue = value; }  
		}
		
		public string RatingImageFileName {
			get { return ratingImageFileName; }
			set { ratingImageFileName = value; }  
		}
		
		public string RatingEmbeddedImage {
			get { return ratingEmbeddedImage; }
			set { ratingEmbeddedImage = value; }  
		}
		
		public DateTime ModuleRatingLastUpdated {
			get { return moduleRatingLastUpdated; }
			set { moduleRatingLastUpdated = value; }  
		}
		
		/// <summary>
		/// Setting this flag only changes the field; it deletes nothing elsewhere.
		/// </summary>
		public bool ModuleRatingIsDeleted {
			get { return moduleRatingIsDeleted; }
			set { moduleRatingIsDeleted = value; }  
		}
	} //End of class ModuleRating
} //End of namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
