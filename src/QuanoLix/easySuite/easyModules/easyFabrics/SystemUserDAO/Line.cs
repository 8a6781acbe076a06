/*
 * Holds a line's values in plain get/set properties, each backed by its own private field, with no
 * validation or derived values, so the whole record can be carried as one object.
 */
using System;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
	/// <summary>
	/// Summary description for Line.
	/// </summary>
	public class Line
	{
		#region Class: Line [Project: easyFabricsSystemUserDAO]  *********************************

		#region Constructors
		/// <summary>
		/// Sets nothing, so until assigned the int fields read 0, the strings null, the DateTime
		/// DateTime.MinValue and both flags false.
		/// </summary>
		public Line()
		{
		}
		#endregion 

		#region Properties
		private int lineID;
		public int LineID
		{
			get
			{
				return this.lineID;
			}
			set
			{
				this.lineID = value;
			}
		}
		
		private int lineManufacturerID;
		public int LineManufacturerID
		{
			get
			{
				return this.lineManufacturerID;
			}
			set
			{
				this.lineManufacturerID = value;
			}
		}

		/// <summary>
		/// Nothing keeps this name in step with LineManufacturerID; each setter only stores its own
		/// value.
		/// </summary>
		private string lineManufacturerName;
		public string LineManufacturerName
		{
			get
			{
				return this.lineManufacturerName;
			}
			set
			{
				this.lineManufacturerName = value;
			}
		}

		private string lineName;
		public string LineName
		{
			get
			{
				return this.lineName;
			}
			set
			{
				this.lineName = value;
			}
		}

		private string lineDescription;
		public string LineDescription
		{
			get
			{
				return this.lineDescription;
			}
			set
			{
				this.lineDescription = value;
			}
		}

		private int lineParentID;
		public int LineParentID
		{
			get
			{
				return this.lineParentID;
			}
			set
			{
				this.lineParentID = value;
			}
		}

		/// <summary>
		/// Like the manufacturer name, this is stored apart from LineParentID and is not checked
		/// against it.
		/// </summary>
		private string lineParentName;
		public string LineParentName
		{
			get
			{
				return this.lineParentName;
			}
			set
			{
				this.lineParentName = value;
			}
		}

		private DateTime lineLastUpdated;
		public DateTime LineLastUpdated
		{
			get
			{
				return this.lineLastUpdated;
			}
			set
			{
				this.lineLastUpdated = value;
			}
		}

		private bool lineIsIncluded;
		public bool LineIsIncluded
		{
			get
			{
				return this.lineIsIncluded;
			}
			set
			{
				this.lineIsIncluded = value;
			}
		}

		/// <summary>
		/// Only a stored flag: setting it removes or hides nothing by itself.
		/// </summary>
		private bool lineIsDeleted;
		public bool LineIsDeleted
		{
			get
			{
				return this.lineIsDeleted;
			}
			set
			{
				this.lineIsDeleted = value;
			}
		}
		#endregion 
		
		#endregion 
	}
}
