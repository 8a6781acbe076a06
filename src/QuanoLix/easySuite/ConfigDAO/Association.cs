/*
 * A plain record linking a parent module and item to a child module and item, with a last-updated
 * time and a deleted flag. Each property only reads and writes its backing field.
 */
using System;

namespace QuanoLix.easySuite.ConfigDAO
{
	public class Association
	{

		private int associationID;
		private int associationParentModuleID;
		private int associationParentModuleItemID;
		private int associationChildModuleID;
		private int associationChildModuleItemID;
		private DateTime associationLastUpdated;
		private bool associationIsDeleted;

		public Association()
		{
		}

		public int AssociationID
		{
			get
			{ return associationID; }

			set
			{ associationID = value;}
		}

		public int AssociationParentModuleID
		{
			get
			{ return associationParentModuleID; }

			set
			{ associationParentModuleID = value;}
		}

		/// <summary>
		/// Reads and writes associationParentModuleItemID as an int.
		/// </summary>
		public int AssociationParentModuleItemName
		{
			get
			{ return associationParentModuleItemID; }

			set
			{ associationParentModuleItemID = value;}
		}

		public int AssociationChildModuleID
		{
			get
			{ return associationChildModuleID; }

			set
			{ associationChildModuleID = value;}
		}

		public int AssociationChildModuleItemID
		{
			get
			{ return associationChildModuleItemID; }

			set
			{ associationChildModuleItemID = value;}
		}

		public DateTime AssociationLastUpdated
		{
			get
			{ return associationLastUpdated; }

			set
			{ associationLastUpdated = value;}
		}

		public bool AssociationIsDeleted
		{
			get
			{ return associationIsDeleted; }

			set
			{ associationIsDeleted = value;}
		}
	}
}
