/*
 * Holds one module item image record as plain fields with matching read/write properties. It has
 * no validation or logic, and its constructor leaves every field at its default value. The fields
 * mirror the columns that ModuleItemImages reads and writes in its DataTable.
 */
using System;
using System.Data.OleDb;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
	/// <summary>
	/// User business class
	/// </summary>
	public class ModuleItemImage
	{
		#region Class Members
		
		private int moduleItemImageID;
		private int moduleItemImageModuleID;
		private string moduleItemImageModuleName;
		private int moduleItemImageModuleItemID;
		private string moduleItemImageModuleItemName;
		private string moduleItemImageImageFileName;
		/// <summary>
		/// Kept as a string, the same type that ModuleItemImages.Add and Change write into the
		/// embedded image column.
		/// </summary>
		private string moduleItemImageEmbeddedImage;
		/// <summary>
		/// Matches the column that ModuleItemImages.Add and Change set to DateTime.Now whenever
		/// they write a row.
		/// </summary>
		private DateTime moduleItemImageLastUpdated;
		/// <summary>
		/// Soft-delete flag: ModuleItemImages.Remove and Unremove toggle this column and leave the
		/// row itself in the table.
		/// </summary>
		private bool moduleItemImageIsDeleted;

		#endregion	

		#region Constructors and Destructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleItemImage()
		{
			
		}

		#endregion
				
		#region Accessor Routines

		public int ModuleItemImageID
		{
			get {return moduleItemImageID;}
			set {moduleItemImageID = value;}
		}
		public int ModuleItemImageModuleID
		{
			get {return moduleItemImageModuleID;}
			set {moduleItemImageModuleID = value;}
		}
		public string ModuleItemImageModuleName
		{
			get {return moduleItemImageModuleName;}
			set {moduleItemImageModuleName = value;}
		}
		public int ModuleItemImageModuleItemID
		{
			get {return moduleItemImageModuleItemID;}
			set {moduleItemImageModuleItemID = value;}
		}
		public string ModuleItemImageModuleItemName
		{
			get {return moduleItemImageModuleItemName;}
			set {moduleItemImageModuleItemName = value;}
		}
		public string ModuleItemImageImageFileName
		{
			get {return moduleItemImageImageFileName;}
			set {moduleItemImageImageFileName = value;}
		}
		public string ModuleItemImageEmbeddedImage
		{
			get {return moduleItemImageEmbeddedImage;}
			set {moduleItemImageEmbeddedImage = value;}
		}
		public DateTime ModuleItemImageLastUpdated
		{
			get {return moduleItemImageLastUpdated;}
			set {moduleItemImageLastUpdated = value;}
		}
		public bool ModuleItemImageIsDeleted
		{
			get {return moduleItemImageIsDeleted;}
			set {moduleItemImageIsDeleted = value;}
		}
		
		#endregion	
	}
}
