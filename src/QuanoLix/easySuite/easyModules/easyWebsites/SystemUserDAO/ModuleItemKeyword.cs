/*
 * Holds one link between a module item and a keyword: the ids and display names of the module,
 * module item and keyword, plus a last-updated time and a deleted flag. Each value is a private
 * field exposed by a get/set property that stores and returns it with no checks.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
	public class ModuleItemKeyword
	{
		private int moduleItemKeywordID;
		private int moduleItemKeywordModuleID;
		private string moduleItemKeywordModuleName;
		private int moduleItemKeywordModuleItemID;
		private string moduleItemKeywordModuleItemName;
		private int moduleItemKeywordKeywordID;
		private string moduleItemKeywordKeywordName;
		/// <summary>
		/// Holds DateTime.MinValue until it is set.
		/// </summary>
		private DateTime moduleItemKeywordLastUpdated;
		/// <summary>
		/// False until set, so a new instance reads as not deleted.
		/// </summary>
		private bool moduleItemKeywordIsDeleted;

		public ModuleItemKeyword()
		{

		}

		public int ModuleItemKeywordID
		{
			get
			{
				return moduleItemKeywordID;
			}
			set
			{
				moduleItemKeywordID = value;
			}
		}

		public int ModuleItemKeywordModuleID
		{
			get
			{
				return moduleItemKeywordModuleID;
			}
			set
			{
				moduleItemKeywordModuleID = value;
			}
		}

		public string ModuleItemKeywordModuleName
		{
			get
			{
				return moduleItemKeywordModuleName;
			}
			set
			{
				moduleItemKeywordModuleName = value;
			}
		}

		public int ModuleItemKeywordModuleItemID
		{
			get
			{
				return moduleItemKeywordModuleItemID;
			}
			set
			{
				moduleItemKeywordModuleItemID = value;
			}
		}

		public string ModuleItemKeywordModuleItemName
		{
			get
			{
				return moduleItemKeywordModuleItemName;
			}
			set
			{
				moduleItemKeywordModuleItemName = value;
			}
		}

		public int ModuleItemKeywordKeywordID
		{
			get
			{
				return moduleItemKeywordKeywordID;
			}
			set
			{
				moduleItemKeywordKeywordID = value;
			}
		}

		/// <summary>
		/// The property name is spelled differently from the others, but it reads and writes
		/// moduleItemKeywordKeywordName.
		/// </summary>
		public string ModuleItemKeyworKeyworddName
		{
			get
			{
				return moduleItemKeywordKeywordName;
			}
			set
			{
				moduleItemKeywordKeywordName = value;
			}
		}

		public DateTime ModuleItemKeywordLastUpdated
		{
			get
			{
				return moduleItemKeywordLastUpdated;
			}
			set
			{
				moduleItemKeywordLastUpdated = value;
			}
		}

		public bool ModuleItemKeywordIsDeleted
		{
			get
			{
				return moduleItemKeywordIsDeleted;
			}
			set
			{
				moduleItemKeywordIsDeleted = value;
			}
		}
		
	}
}
