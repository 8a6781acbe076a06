using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController
{
	#region Column Style classes
	/// <summary>
	/// Column style method collection for the columns filtered by chart type
	/// </summary>
	public class ColumnStyleController : IDatagridController
	{
		#region variable declarations

		private const string MODULENAME = "ColumnStyleController.cs";

		// datagrid column makeup functions
		// these are reference to datatable containing 'columns' information
		private string columnName_ThreadRed;
		private string columnName_ThreadGreen;
		private string columnName_ThreadBlue;
		private string columnName_ThreadSwatch;

		private string columnName_INVENTORYTHREADAMOUNT;

		/// <summary>
		/// One font for this controller, 8.25 points in the generic sans-serif family.
		/// </summary>
		private Font _font = new Font(FontFamily.GenericSansSerif, 8.25f);

		#endregion


		/// <summary>
		/// Constructor, initializes columns.
		/// </summary>
		public ColumnStyleController()
		{
			// Both constructors only read the field names, so any instance can build styles
			// straight away.
			InitializeVariables();
		}

		/// <summary>
		/// Constructor, may not be used much.
		/// </summary>
		/// <param name="readOnly"></param>
		public ColumnStyleController(bool readOnly)
		{
			// called to update our version of the grid styles
			InitializeVariables();
		}



		/// <summary>
		/// This class mostly needs just the necessary column names to do its work
		/// </summary>
		public override void InitializeVariables()
		{
			Threads threadsDAO = new Threads();
			columnName_ThreadRed = threadsDAO.FIELD_RED;
			columnName_ThreadGreen = threadsDAO.FIELD_GREEN;
			columnName_ThreadBlue = threadsDAO.FIELD_BLUE;
			columnName_ThreadSwatch = threadsDAO.FIELD_THREADSWATCH;
			InventoryThreads inventoryThreadsDAO = new InventoryThreads();
			columnName_INVENTORYTHREADAMOUNT = inventoryThreadsDAO.FIELD_INVENTORYTHREADAMOUNT;

			threadsDAO = null;
			inventoryThreadsDAO = null;
		}
	}
	#endregion




	#region Column style FunctionCall classes

	/// <summary>
	/// Column Checkbox behavior collection.
	/// </summary>
	public class DatagridCheckBoxColumnController : IDatagridController
	{
		#region variable declarations

		private const string MODULENAME = "DatagridCheckBoxColumnController.cs";

		#endregion

		/// <summary>
		/// Constructor needed when 3 param constructor is used in the calling module.
		/// </summary>
		/// <param name="mappingName"></param>
		/// <param name="colName"></param>
		public DatagridCheckBoxColumnController(string mappingName, string colName)
		{
		}

		/// <summary>
		/// Change the value in datatable, add a record to the family if 
		/// it is checked or delete it if it is not checked, and add/delete the thread to the inventory.
		/// </summary>
		/// <param name="dataRow"></param>
		/// <param name="currentChartTypeID"></param>
		/// <param name="currentModule"></param>
		/// <param name="isInInventoryColumnName"></param>
		/// <param name="brandIDColumnName"></param>
		/// <param name="threadIDColumnName"></param>
		/// <param name="matchBrandIDColumnName"></param>
		/// <param name="matchThreadIDColumnName"></param>
		public override void SetData_IsInInventory(DataRow dataRow, int currentChartTypeID, easyModule currentModule, string isInInventoryColumnName, string brandIDColumnName, string threadIDColumnName, string matchBrandIDColumnName, string matchThreadIDColumnName)
		{
			try
			{
				easyThreadsSystemUserDAO_Handler daoHandler = new easyThreadsSystemUserDAO_Handler();

				int brandID = 0;
				int threadID = 0;

				if (dataRow != null)
				{
					// always get the base brand/thread ID so that we'll be able to discover 
					// which of the rows in the threads table the guy is actually 
					// checking as 'in my inventory'
					brandID = System.Convert.ToInt32(dataRow[brandIDColumnName].ToString());
					threadID = System.Convert.ToInt32(dataRow[threadIDColumnName].ToString());

					// differentiate with internal threads in case there are duplicates
					if (currentChartTypeID == IDatagridController.ChartTypes.DesignChart.GetHashCode() ||
						currentChartTypeID == IDatagridController.ChartTypes.Favorites.GetHashCode())
					{
						brandID = System.Convert.ToInt32(dataRow[matchBrandIDColumnName].ToString());
						threadID = System.Convert.ToInt32(dataRow[matchThreadIDColumnName].ToString());
					}
				}

				// A zero thread ID, including a null row, means no matching thread, so nothing is
				// written and only the message is shown.
				if (threadID == 0)
				{
					string message = "Inventory only applies to matching threads.";
					MsgBox(message, "", MessageBoxButtons.OK);
				}
				else
				{
					InventoryThreads dao = new InventoryThreads();
					DataTable inventoryTable = null;
					int inventoryID = 0;

					bool inventoryOpened = false;
					if (currentModule != null)
					{
						// An open inventory keeps its table and ID, so edits go into the same
						// table the inventory view shows; otherwise the table is loaded fresh and
						// the inventory is found by the name "My Inventory".
						inventoryOpened = currentModule.IsInventoryOpen();

						if (inventoryOpened)
						{
							inventoryTable = currentModule.GetInventoryDataTable();
							inventoryID = currentModule.GetInventoryID();
						}
						else
						{
							inventoryTable = dao.Load();
							inventoryID = GetCategoryItemID("My Inventory");
						}
					}

					if (dataRow != null)
					{
						// The flag shows the state before the click: false means the thread is
						// being added, true means it is being removed.
						if (daoHandler.ConvertStringToBoolean(dataRow[isInInventoryColumnName].ToString()) == false)
						{
							dao.Add(inventoryTable, inventoryID, brandID, threadID);
							// The DAO is saved straight away, and then the same change is made in
							// this chart's data set so the grid matches without a reload.
							dao.Save();
							dao.Add(dataRow.Table.DataSet.Tables[dao.TABLE_NAME], inventoryID, brandID, threadID);
						}
						else
						{
							dao.RemoveByThread(inventoryTable, threadID, inventoryID);
							dao.Save();
							dao.RemoveByThread(dataRow.Table.DataSet.Tables[dao.TABLE_NAME], threadID, inventoryID);

							// here we have to find the other values in the inventory we have added to other 
							// controls and make sure those go away also.
							DataRow[] existingRows = dao.FindByInventory(dataRow.Table.DataSet.Tables[dao.TABLE_NAME], inventoryID, threadID);
							if (existingRows != null)
							{
								foreach (DataRow aRow in existingRows)
								{
									if (aRow != null)
									{
										aRow.Delete();
									}
								}
							}

						}
					}

					// now update the other controls
					if (currentModule != null)
					{
						// Dereferences dataRow without a null check, so a null row reaching here
						// throws and is caught and logged.
						currentModule.UpdateInventoryInOpenCharts(dataRow, daoHandler.ConvertStringToBoolean(dataRow[isInInventoryColumnName].ToString()));
					}

					dao = null;
					inventoryTable = null;
				}


				daoHandler = null;

			}
			catch (Exception ex)
			{
				// Errors are logged, not rethrown, so the caller cannot tell a failed toggle from
				// a successful one.
				errorLogger.LogError(MODULENAME, "SetData_IsInInventory(DataRow dataRow, int currentChartTypeID, easyModule currentModule, string isInInventoryColumnName, string brandIDColumnName, string threadIDColumnName, string matchBrandIDColumnName, string matchThreadIDColumnName)", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Set or unset the column indicating the thread is included in a part of a chart as specified in the calling form
		/// </summary>
		/// <param name="dataRow"></param>
		/// <param name="isIncludedColumnName"></param>
		/// <param name="brandIDColumnName"></param>
		/// <param name="isChecked"></param>
		public override void SetData_IsIncluded(DataRow dataRow, string isIncludedColumnName, string brandIDColumnName, bool isChecked)
		{
			try
			{
				if (dataRow != null)
				{
					// the only actual work we do is to toggle the included flag
					dataRow[isIncludedColumnName] = isChecked;

					int brandID = System.Convert.ToInt32(dataRow[brandIDColumnName].ToString());
				}

			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "SetData_IsIncluded(DataRow dataRow, string isIncludedColumnName, string brandIDColumnName, bool isChecked)", ex.Message, ex.StackTrace, ex);
			}
		}

		/// <summary>
		/// Change the value in datatable, and add a record to the family if 
		/// it is checked or delete it if it is not checked
		/// </summary>
		/// <param name="dataRow"></param>
		/// <param name="isVariegatedColumnName"></param>
		/// <param name="threadIDColumnName"></param>
		/// <param name="colorFamilyIDColumnName"></param>
		/// <param name="threadRedColumnName"></param>
		/// <param name="threadGreenColumnName"></param>
		/// <param name="threadBlueColumnName"></param>
		/// <param name="isChecked"></param>
		public override void SetData_IsVariegated(DataRow dataRow, string isVariegatedColumnName, string threadIDColumnName, string colorFamilyIDColumnName, string threadRedColumnName, string threadGreenColumnName, string threadBlueColumnName, bool isChecked)
		{
			try
			{
				if (dataRow != null)
				{
					// The flag is set in the grid row first; the Variegateds table is changed only
					// after it.
					dataRow[isVariegatedColumnName] = isChecked;

					int threadID = System.Convert.ToInt32(dataRow[threadIDColumnName]);

					Variegateds variegatedsDAO = new Variegateds();

					DataTable variegatedsTable = variegatedsDAO.Load();

					DataRow[] existingVariegatedRows = variegatedsDAO.FindByThread(threadID);

					// Add an entry for the thread in the Variegateds table, to show that it is variegated.
					if (isChecked == true)
					{
						// Adds only when the lookup found no rows, so checking an already
						// variegated thread twice makes no duplicate; a null lookup result also
						// adds nothing.
						if (existingVariegatedRows != null && existingVariegatedRows.Length == 0)
						{
							int colorFamilyID = System.Convert.ToInt32(dataRow[colorFamilyIDColumnName]);
							int red = System.Convert.ToInt32(dataRow[threadRedColumnName]);
							int green = System.Convert.ToInt32(dataRow[threadGreenColumnName]);
							int blue = System.Convert.ToInt32(dataRow[threadBlueColumnName]);
							// The minimum RGB value is the thread's own colour as text, e.g. 12,
							// 200 and 7 give "12,200,7".
							string minimumRGBValue = red + "," + green + "," + blue;
							variegatedsDAO.Add(variegatedsTable, threadID, colorFamilyID, red, green, blue, minimumRGBValue);
							variegatedsDAO.Save();
						}
					}
					else // unchecked - remove the entry for the thread from the Variegateds table, to show that it NOT variegated.
					{
						if (variegatedsTable != null)
						{
							// Removing is skipped when the loaded table is empty, since there is
							// nothing to remove.
							if (variegatedsTable.Rows.Count > 0)
							{
								variegatedsDAO.RemoveByThread(threadID);
								variegatedsDAO.Save();
							}
						}
					}
				}

			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "SetData_IsVariegated(DataRow dataRow, string isVariegatedColumnName, string threadIDColumnName, string colorFamilyIDColumnName, string threadRedColumnName,string threadGreenColumnName, string threadBlueColumnName, bool isChecked)", ex.Message, ex.StackTrace, ex);
			}
		}


		/// <summary>
		/// Reverse the current setting of the IsDeleted row by row.
		/// </summary>
		/// <param name="dataRow"></param>
		/// <param name="isDeletedColumnName"></param>
		public override void SetData_IsDeleted(DataRow dataRow, string isDeletedColumnName)
		{
			try
			{
				if (dataRow != null)
				{
					// Convert.ToBoolean throws on DBNull, so a row with no value is logged by the
					// catch and left unchanged.
					bool isDeleted = System.Convert.ToBoolean(dataRow[isDeletedColumnName]);
					dataRow[isDeletedColumnName] = !isDeleted;
				}

			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "SetData_IsDeleted(DataRow dataRow, string isDeletedColumnName)", ex.Message, ex.StackTrace, ex);
			}
		}


	}


	/// <summary>
	/// ComboBox column behavior collection.
	/// </summary>
	public class DatagridComboBoxColumnController : IDatagridController
	{
		#region variable declarations

		private const string MODULENAME = "DatagridComboBoxColumnController.cs";

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public DatagridComboBoxColumnController()
		{
		}
	}
	#endregion

}
