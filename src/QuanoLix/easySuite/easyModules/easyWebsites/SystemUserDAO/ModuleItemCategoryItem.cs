/*
 * Holds one ModuleItemCategoryItem record as plain fields: an ID for each of the category item,
 * the module and the module item, each paired with a name, plus a last-updated time and a deleted
 * flag. Every property reads or writes its field directly with no checks, so an instance from the
 * empty constructor has zero IDs, null names, DateTime.MinValue and false until it is filled.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
	/// <summary>
	/// This class is used to hold all information for current or for specified ModuleItemCategoryItem
	/// </summary>
	public class ModuleItemCategoryItem
	{
		#region private variables declared locally
		/// <summary>
		/// This is the record's own ID. Nothing in this class checks that it is positive or unique.
		/// </summary>
		private int moduleItemCategoryItemID;
		
		/// <summary>
		/// Each ID is stored beside its name, but the class never keeps the two in step. Setting an
		/// ID leaves the matching name as it was.
		/// </summary>
		private int moduleItemCategoryItemCategoryItemID;
		private string moduleItemCategoryItemCategoryItemName;

		private int moduleItemCategoryItemModuleID;
		private string moduleItemCategoryItemModuleName;

		private int moduleItemCategoryItemModuleItemID;
        private string moduleItemCategoryItemModuleItemName;

		/// <summary>
		/// System is imported for this DateTime. It holds whatever value it is given, and stays
		/// DateTime.MinValue if never set.
		/// </summary>
		private DateTime moduleItemCategoryItemLastUpdated;
		private bool moduleItemCategoryItemIsDeleted;


		#endregion

		#region constructors
		public ModuleItemCategoryItem()
		{
			
		}
		#endregion
	
		#region public properties
		
		public int ModuleItemCategoryItemID
		{
			get
			{
				return moduleItemCategoryItemID;
			}
		
			set
			{
				moduleItemCategoryItemID = value;
			}
		}

		public int ModuleItemCategoryItemModuleID
		{
			get
			{
				return moduleItemCategoryItemModuleID;
			}
		
			set
			{
				moduleItemCategoryItemModuleID = value;
			}
		}

		public string ModuleItemCategoryItemModuleName
		{
			get
			{
				return moduleItemCategoryItemModuleName;
			}
		
			set
			{
				moduleItemCategoryItemModuleName = value;
			}
		}

        public int ModuleItemCategoryItemModuleItemID
		{
			get
			{
				return moduleItemCategoryItemModuleItemID;
			}
		
			set
			{
				moduleItemCategoryItemModuleItemID = value;
			}
		}

		public string ModuleItemCategoryItemModuleItemName
		{
			get
			{
				return moduleItemCategoryItemModuleItemName;
			}
		
			set
			{
				moduleItemCategoryItemModuleItemName = value;
			}
		}

        public int ModuleItemCategoryItemCategoryItemID
		{
			get
			{
				return moduleItemCategoryItemCategoryItemID;
			}
		
			set
			{
				moduleItemCategoryItemCategoryItemID = value;
			}
		}

		public string ModuleItemCategoryItemCategoryItemName
		{
			get
			{
				return moduleItemCategoryItemCategoryItemName;
			}
		
			set
			{
				moduleItemCategoryItemCategoryItemName = value;
			}
		}

		
		public DateTime ModuleItemCategoryItemLastUpdated
		{
			get
			{
				return moduleItemCategoryItemLastUpdated;
			}
		
			set
			{
				moduleItemCategoryItemLastUpdated = value;
			}
		}

		/// <summary>
		/// This only stores the flag. Nothing in this class filters on it or acts on it.
		/// </summary>
		public bool ModuleItemCategoryItemIsDeleted
		{
			get
			{
				return moduleItemCategoryItemIsDeleted;
			}
		
			set
			{
				moduleItemCategoryItemIsDeleted = value;
			}
		}

		#endregion
	}
}
