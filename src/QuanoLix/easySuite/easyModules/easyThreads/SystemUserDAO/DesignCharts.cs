/*
 * Keeps design chart records in a DataTable and moves them between the user database and a chart
 * XML file. Loading runs a stored procedure through easyThreadsSystemUserDAO_Handler and then
 * reads the markup at currentFilePath; when there is markup, it adds one row for each CHART
 * element, and the no-argument path clears the database rows first. Saving hands currentDataTable
 * to UserDesignCharts and then rewrites the file from the rows. The public fields
 * currentDataTable, currentFilePath and currentChartViewID are the shared state: overloads that
 * take a table, path or id store them first and then call the shorter form. Find, Add, Change and
 * Remove work on currentDataTable in memory and load it when it is null or has neither columns nor
 * rows.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	/// <summary>
	/// Summary description for DesignCharts.
	/// </summary>
	public class DesignCharts
	{
		#region ------------------------ Constants --------------------------
		/// <summary>
		/// Module name given to ErrorLogger.LogError when SaveFile cannot parse the chart markup.
		/// </summary>
		private const string MODULENAME = "DesignCharts.cs";
		#endregion ------------------------ Constants --------------------------

		#region ------------------------ Variables ------------------------
		/// <summary>
		/// Working table shared by the load, find, edit and save methods; overloads that take a
		/// DataTable assign it here before delegating, so the rows edited through them are the rows
		/// Save later writes.
		/// </summary>
		public DataTable currentDataTable;
		#endregion ------------------------ Variables ------------------------

		#region ------------------------ Read-Only Variables ------------------------
		/// <summary>
		/// Set as TableName on each table this class hands out, and passed to GetUserDataTable as
		/// the table name.
		/// </summary>
		public readonly String TABLE_NAME = "DESIGNCHART";
		public readonly String PLURAL_TABLE_NAME = "DESIGNCHARTS";
		/// <summary>
		/// Element name matched with "//CHART" in the file markup; SaveFile wraps it in
		/// PLURAL_NODE_NAME when it builds markup from scratch.
		/// </summary>
		public readonly String NODE_NAME = "CHART";
		public readonly String PLURAL_NODE_NAME = "CHARTS";


		/// <summary>
		/// Each FIELD_ name is both a column name of the table and an attribute name on a CHART
		/// element; getChartDataTable and SaveFile read and write attributes under the same names,
		/// so renaming one renames both.
		/// </summary>
		public readonly String FIELD_DESIGNCHARTID = "CHARTID";
		public readonly String FIELD_DESIGNCHARTNAME = "CHARTNAME";
		public readonly String FIELD_DESIGNCHARTPATTERNNAME = "PATTERNNAME";
		public readonly String FIELD_DESIGNCHARTDESIGNEDBY = "DESIGNEDBY";
		public readonly String FIELD_DESIGNCHARTCOMPANY = "COMPANY";
		public readonly String FIELD_DESIGNCHARTCOPYRIGHT = "COPYRIGHT";
		public readonly String FIELD_DESIGNCHARTIMAGEFILENAME = "IMAGEFILENAME";
		public readonly String FIELD_DESIGNCHARTEMBEDDEDIMAGE = "EMBEDDEDIMAGE";
		public readonly String FIELD_DESIGNCHARTLASTUPDATED = "LASTUPDATED";
		public readonly String FIELD_DESIGNCHARTNOTES = "NOTES";
		public readonly String FIELD_DESIGNCHARTSORT = "SORT";
		public readonly String FIELD_DESIGNCHARTISDELETED = "ISDELETED";
		public readonly String FIELD_DESIGNCHARTFILEPATH = "FILEPATH";

		/// <summary>
		/// SP_SELECT takes one id parameter, SP_SELECT_ALL is run with no parameters when
		/// currentChartViewID is 0, and SP_SELECT_BYNAME takes one name parameter.
		/// </summary>
		public readonly String SP_SELECT = "DESIGNCHART_SELECT";
		public readonly String SP_SELECT_ALL = "DESIGNCHART_SELECT_ALL";
		public readonly String SP_SELECT_BYNAME = "DESIGNCHART_SELECT_BYNAME";

		
		/// <summary>
		/// Within this class only DESIGNCHARTID_INDEX is read; its value 0 is used as the slot of
		/// every one-element parameter array, including the array that carries a name.
		/// </summary>
		public readonly int DESIGNCHARTID_INDEX = 0;
		public readonly int DESIGNCHARTNAME_INDEX = 1;
		public readonly int DESIGNCHARTPATTERNNAME_INDEX = 2;
		public readonly int DESIGNCHARTDESIGNEDBY_INDEX = 3;
		public readonly int DESIGNCHARTCOMPANY_INDEX = 4;
		public readonly int DESIGNCHARTCOPYRIGHT_INDEX = 5;
		public readonly int DESIGNCHARTIMAGEFILENAME_INDEX = 6;
		public readonly int DESIGNCHARTEMBEDDEDIMAGE_INDEX = 7;
		public readonly int DESIGNCHARTLASTUPDATED_INDEX = 8;
		public readonly int DESIGNCHARTNOTES_INDEX = 9;
		public readonly int DESIGNCHARTSORT_INDEX = 10;
		public readonly int DESIGNCHARTISDELETED_INDEX = 11;
		public readonly int DESIGNCHARTFILEPATH_INDEX = 12;


		/// <summary>
		/// Load(int) uses the id name and Load(string) uses the name parameter; the other names are
		/// not read in this class.
		/// </summary>
		public readonly String DESIGNCHARTID_PARAMETERNAME = "@DesignChartID";
		public readonly String DESIGNCHARTNAME_PARAMETERNAME = "@DesignChartName";
		public readonly String DESIGNCHARTPATTERNNAME_PARAMETERNAME = "@DesignChartPatternName";
		public readonly String DESIGNCHARTDESIGNEDBY_PARAMETERNAME = "@DesignChartDesignedBy";
		public readonly String DESIGNCHARTCOMPANY_PARAMETERNAME = "@DesignChartCompany";
		public readonly String DESIGNCHARTCOPYRIGHT_PARAMETERNAME = "@DesignChartCopyright";
		public readonly String DESIGNCHARTIMAGEFILENAME_PARAMETERNAME = "@DesignChartImageFileName";
		public readonly String DESIGNCHARTEMBEDDEDIMAGE_PARAMETERNAME = "@DesignChartEmbeddedImage";
		public readonly String DESIGNCHARTLASTUPDATED_PARAMETERNAME = "@DesignChartLastUpdated";
		public readonly String DESIGNCHARTNOTES_PARAMETERNAME = "@DesignChartNotes";
		public readonly String DESIGNCHARTSORT_PARAMETERNAME = "@DesignChartSort";
		public readonly String DESIGNCHARTISDELETED_PARAMETERNAME = "@DesignChartIsDeleted";
		public readonly String DESIGNCHARTFILEPATH_PARAMETERNAME = "@DesignChartFilePath";
		#endregion ------------------------ Read-Only Variables ------------------------

		#region ------------------------ Schema Variables ------------------------
		/// <summary>
		/// Used only by SaveFile, which logs parse failures of the chart markup together with the
		/// markup itself.
		/// </summary>
		ErrorLogger errorLogger = new ErrorLogger();

		public int currentChartIndex = 0;
		/// <summary>
		/// Selects what getChartDataTable queries: 0 makes the bool overload run SP_SELECT_ALL, and
		/// any other value is sent to SP_SELECT. Only the three-argument Load sets it.
		/// </summary>
		public int currentChartViewID = 0;
		/// <summary>
		/// Path whose markup GetChartXML reads during loads and that SaveFile writes back; when it
		/// is empty, getChartDataTable takes new ids from a helper instance instead of looking them
		/// up by path.
		/// </summary>
		public String currentFilePath = "";

		/// <summary>
		/// 0 means not yet seeded. GetNextID seeds it from the highest CHARTID in currentDataTable
		/// and keeps each result, so later calls continue from the last id handed out and do not
		/// re-read the table.
		/// </summary>
		private int nextID = 0;
		#endregion ------------------------ Schema Variables ------------------------

		#region ------------------------ Methods ------------------------
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public DataTable Load(int chartIndex, string filePath)
		{
			// currentChartViewID is left as it was, 0 on a fresh instance, so Load() asks
			// SP_SELECT for that id.
			currentChartIndex = chartIndex;
			currentFilePath = filePath;

			DataTable dataTable = Load();
			return dataTable;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public DataTable Load(int currentchartid, int chartIndex, string filePath)
		{
			// Setting the view id before Load() makes SP_SELECT fetch that chart's database row,
			// which the file rows may then replace.
			currentChartViewID = currentchartid;
			currentChartIndex = chartIndex;
			currentFilePath = filePath;

			DataTable dataTable = Load();
			return dataTable;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public DataTable Load(int chartIndex, string filePath, bool alertOfCorruptedFile)
		{
			// Goes through getChartDataTable(bool), which runs SP_SELECT_ALL when
			// currentChartViewID is 0 and passes the alert flag on to GetChartXML.
			currentChartIndex = chartIndex;
			currentFilePath = filePath;

			DataTable dataTable = Load(alertOfCorruptedFile);
			return dataTable;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public DataTable Load()
		{
			
			DataTable dataTable = null;
			// AcceptChanges is not called here, unlike in Load(int) and Load(string), so rows
			// appended from the chart file keep the Added row state.
			dataTable = getChartDataTable();
			dataTable.TableName = TABLE_NAME;
			currentDataTable = dataTable;
			return dataTable;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public DataTable Load(int id)
		{

			// Database-only lookup: no chart file is read, and the one parameter carries the id
			// under @DesignChartID.
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] sprocParams = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(DESIGNCHARTID_PARAMETERNAME, id);
			sprocParams[DESIGNCHARTID_INDEX] = param;
			DataTable dataTable = easyThreadsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT, sprocParams, TABLE_NAME);
			// currentDataTable is replaced only when the handler returns a table; on null the
			// previous table stays in place.
			if(dataTable != null)
			{
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				// Marks the fetched rows unchanged, so later SetField edits are tracked as
				// modifications rather than additions.
				currentDataTable.AcceptChanges();
			}
			easyThreadsSystemUserDAO_Handler = null;
			return dataTable;
		}
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public DataTable Load(string name)
        {

            easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            OleDbParameter[] sprocParams = new OleDbParameter[1];
            // The name goes through FormatStringForSave before the lookup, the same formatting
            // that FindByFilePath applies to paths.
            OleDbParameter param = new OleDbParameter(DESIGNCHARTNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(name));
            // Slot 0 is the only slot; DESIGNCHARTID_INDEX serves here just as that index,
            // although the parameter holds the name.
            sprocParams[DESIGNCHARTID_INDEX] = param;
            DataTable dataTable = easyThreadsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT_BYNAME, sprocParams, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            easyThreadsSystemUserDAO_Handler = null;
            commonFormatFunctions = null;
            return dataTable;
        }

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public DataTable Load(bool alertOfCorruptedFile)
		{
			DataTable dataTable = null;
			// Same as Load() except that the rows come from the bool overload of
			// getChartDataTable, which can select all charts and does not clear the database rows.
			dataTable = getChartDataTable(alertOfCorruptedFile);
			dataTable.TableName = TABLE_NAME;
			currentDataTable = dataTable;
			return dataTable;
		}

		/// <summary>
		/// Loads all DesignCharts for this user database from database.
		/// </summary>
		/// <returns></returns>
		public DataTable LoadAll()
		{

			// Delegates the query to UserDesignCharts; no chart file is read, so currentFilePath
			// has no effect here.
			UserDesignCharts userDesignCharts = new UserDesignCharts();
			DataTable dataTable = userDesignCharts.LoadAll();
			dataTable.TableName = TABLE_NAME;
			currentDataTable = dataTable;
			userDesignCharts = null;
			return dataTable;
		}

		/// <summary>
		/// Gets the data table for the Design Charts.
		/// </summary>
		/// <returns>Design Chart DataTable with data filled.</returns>
		private DataTable getChartDataTable()
		{
			// First fetches the database row for currentChartViewID, then reads the chart file;
			// the file's rows take precedence over the database rows.
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] sprocParams = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(FIELD_DESIGNCHARTID, currentChartViewID);
			sprocParams[DESIGNCHARTID_INDEX] = param;

			DataTable dataTable = null;
			dataTable = easyThreadsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT, sprocParams, TABLE_NAME);

			string chartXML = easyThreadsSystemUserDAO_Handler.GetChartXML(currentFilePath);
			// Null or empty markup, such as an unreadable or missing file, leaves the database
			// rows as the result.
			if(!String.IsNullOrEmpty(chartXML))
			{
				// Clearing rows keeps the columns, so the rows built from the markup use the
				// schema returned by the database.
				dataTable.Rows.Clear();
				dataTable = getChartDataTable(dataTable, chartXML);
			}
			dataTable.TableName = TABLE_NAME;
			easyThreadsSystemUserDAO_Handler = null;
			return dataTable;
		}
		
		

		/// <summary>
		/// Gets the data table for the Design Charts.
		/// </summary>
		/// <returns>Design Chart DataTable with data filled.</returns>
		private DataTable getChartDataTable(bool alertOfCorruptedFile)
		{
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();

			DataTable dataTable = null;

			// With no chart selected, all charts are fetched; otherwise only the one whose id is
			// in currentChartViewID.
			if(currentChartViewID == 0)
			{
				dataTable = easyThreadsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			}
			else
			{
				OleDbParameter[] sprocParams = new OleDbParameter[1];
				OleDbParameter param = new OleDbParameter(FIELD_DESIGNCHARTID, currentChartViewID);
				sprocParams[DESIGNCHARTID_INDEX] = param;
				dataTable = easyThreadsSystemUserDAO_Handler.GetUserDataTable(SP_SELECT, sprocParams, TABLE_NAME);
			}

			// The flag is passed to GetChartXML, which decides what happens for a damaged file.
			string chartXML = easyThreadsSystemUserDAO_Handler.GetChartXML(currentFilePath, alertOfCorruptedFile);
			// The rows are not cleared on this path, so rows from the file are appended after the
			// database rows.
			if(chartXML != "")
			{
				dataTable = getChartDataTable(dataTable, chartXML);
			}
			dataTable.TableName = TABLE_NAME;
			easyThreadsSystemUserDAO_Handler = null;
			return dataTable;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="chartXML"></param>
		/// <returns></returns>
		private DataTable getChartDataTable(DataTable dataTable, string chartXML)
		{
			// Parses the markup, adds one row per CHART element and returns the same table it was
			// given. An empty string adds nothing.
			if (chartXML != "")
			{
				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				// A separate instance does the id lookups, so the loads they trigger fill its own
				// table and leave this instance's currentDataTable untouched.
				DesignCharts designCharts = new DesignCharts();

				
				XmlDocument xmlDocument = new XmlDocument();
				try
				{
					xmlDocument.LoadXml(chartXML);
				}
				catch(Exception ex)
				{
					string errmsg = ex.Message;
					string stacktrace = ex.StackTrace;
					// On a parse error, repairXML rewrites quotes and ampersands inside the known
					// attribute values and the markup is parsed once more.
					chartXML = repairXML(chartXML);
					try
					{
						xmlDocument.LoadXml(chartXML);
					}
					catch(Exception ex2)
					{
						string errmsg2 = ex2.Message;
						string stacktrace2 = ex2.StackTrace;
						// A second parse failure returns the table without any rows from the file.
						return dataTable;
					}
				}
				// The leading // matches CHART elements at any depth, in document order.
				XmlNodeList xmlNodeList = xmlDocument.SelectNodes("//" + NODE_NAME);
				for(int i = 0; i < xmlNodeList.Count; i++)
				{
					XmlNode xmlNode = xmlNodeList[i];

					DataRow dataRow = dataTable.NewRow();

					// ID choice: with a path, the CHARTID of the helper's row whose FILEPATH
					// matches; without one, the helper's next id; if still 0, this instance's
					// GetNextID. Example: a path matching the row with CHARTID 7 gives 7 to every
					// CHART node of that file, while a path with no match calls GetNextID once per
					// node.
					int new_id = 0;
					if(currentFilePath != "")
					{
						DataRow dr = designCharts.FindByFilePath(currentFilePath);
						if(dr != null)
						{
							new_id = Convert.ToInt32(dr[designCharts.FIELD_DESIGNCHARTID].ToString());
						}
					}
					else
					{
						// Loads the helper's table so that its GetNextID seeds from the highest id
						// found there; the helper's nextID carries over between loop iterations.
						DataTable dt = designCharts.Load();
						new_id = designCharts.GetNextID();
					}
                    if(new_id == 0)
                    {
                        new_id = GetNextID();
                    }
                    dataRow[FIELD_DESIGNCHARTID] = new_id;
					// These six attributes must be present on every CHART element: their lookups
					// are not null-checked, and the try blocks above cover only parsing.
					dataRow[FIELD_DESIGNCHARTNAME] = commonFormatFunctions.FormatStringForDisplay(xmlNode.Attributes[FIELD_DESIGNCHARTNAME].Value);
					dataRow[FIELD_DESIGNCHARTPATTERNNAME] = commonFormatFunctions.FormatStringForDisplay(xmlNode.Attributes[FIELD_DESIGNCHARTPATTERNNAME].Value);
					dataRow[FIELD_DESIGNCHARTDESIGNEDBY] = commonFormatFunctions.FormatStringForDisplay(xmlNode.Attributes[FIELD_DESIGNCHARTDESIGNEDBY].Value);
					dataRow[FIELD_DESIGNCHARTCOMPANY] = commonFormatFunctions.FormatStringForDisplay(xmlNode.Attributes[FIELD_DESIGNCHARTCOMPANY].Value);
					dataRow[FIELD_DESIGNCHARTCOPYRIGHT] = commonFormatFunctions.FormatStringForDisplay(xmlNode.Attributes[FIELD_DESIGNCHARTCOPYRIGHT].Value);
					dataRow[FIELD_DESIGNCHARTNOTES] = commonFormatFunctions.FormatStringForDisplay(xmlNode.Attributes[FIELD_DESIGNCHARTNOTES].Value);
					// Optional attributes: a missing one leaves that column at its default in the
					// new row.
					if(xmlNode.Attributes[FIELD_DESIGNCHARTIMAGEFILENAME] != null)
					{
						dataRow[FIELD_DESIGNCHARTIMAGEFILENAME] = xmlNode.Attributes[FIELD_DESIGNCHARTIMAGEFILENAME].Value;
					}
					if(xmlNode.Attributes[FIELD_DESIGNCHARTEMBEDDEDIMAGE] != null)
					{
						dataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE] = xmlNode.Attributes[FIELD_DESIGNCHARTEMBEDDEDIMAGE].Value;
					}
					if(xmlNode.Attributes[FIELD_DESIGNCHARTSORT] != null)
					{
						dataRow[FIELD_DESIGNCHARTSORT] = xmlNode.Attributes[FIELD_DESIGNCHARTSORT].Value;
					}

					// A CHART element without its own FILEPATH takes currentFilePath, so rows from
					// one file can later be found by that file's path.
					if(xmlNode.Attributes[FIELD_DESIGNCHARTFILEPATH] != null)
					{
						dataRow[FIELD_DESIGNCHARTFILEPATH] = commonFormatFunctions.FormatStringForDisplay(xmlNode.Attributes[FIELD_DESIGNCHARTFILEPATH].Value);
					}
					else
					{
						dataRow[FIELD_DESIGNCHARTFILEPATH] = commonFormatFunctions.FormatStringForDisplay(currentFilePath);
					}

					// LASTUPDATED and ISDELETED are never read from the markup, so they keep their
					// column defaults in rows added here.
					dataTable.Rows.Add(dataRow);
				}
				commonFormatFunctions = null;
				xmlDocument = null;
				xmlNodeList = null;
			}
			return dataTable;
		}

		/// <summary>
		/// Saves the underlying dataTable back to the database.
		/// </summary>
		/// <returns></returns>
		public bool Save()
		{
			bool success = false;
			// Saves to the database and writes the chart file.
			success = Save(true);
			return success;
		}
		
		/// <summary>
		/// Saves the underlying dataTable back to the database.
		/// </summary>
		/// <returns></returns>
		public bool Save(bool saveFile)
		{
			bool success = false;
			UserDesignCharts userDesignCharts = new UserDesignCharts();
			// The database save runs first; when saveFile is true its result is overwritten by
			// SaveFile's result, so the return value then reflects only the file write.
			success = userDesignCharts.Save(currentDataTable);
			if(saveFile)
			{
				success = SaveFile();
			}
			userDesignCharts = null;
			return success;
		}

		/// <summary>
		/// Saves the design chart file with the current design chart details.
		/// </summary>
		/// <returns></returns>
		public bool SaveFile()
		{
			bool success = false;
			DataRow dataRow = null;
			bool isNewRow = false;
			easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();


			// The file is updated in place when it has parseable markup; otherwise the markup is
			// built from scratch further down.
			string chartXML = easyThreadsSystemUserDAO_Handler.GetChartXML(currentFilePath);
			string updatedchartXML = "";
			if(!String.IsNullOrEmpty(chartXML))
			{
				// Before parsing, the markup passes through FormatStringForSave and then the
				// handler's FormatFilePaths.
				chartXML = commonFormatFunctions.FormatStringForSave(chartXML, false);
				chartXML = easyThreadsSystemUserDAO_Handler.FormatFilePaths(chartXML);
				XmlDocument chartDocument = new XmlDocument();
				try
				{
					chartDocument.LoadXml(chartXML);
				}
				catch(XmlException exXml)
				{
					// Both catch branches log the error with the markup and set the document to
					// null, which sends control to the from-scratch branch below.
					errorLogger.LogError(MODULENAME, "SaveFile()", exXml.Message + Environment.NewLine + "chartXML = " + chartXML, exXml.StackTrace, exXml);
					chartDocument = null;
				}
				catch(Exception ex)
				{
					errorLogger.LogError(MODULENAME, "SaveFile()", ex.Message + Environment.NewLine + "chartXML = " + chartXML, ex.StackTrace, ex);
					chartDocument = null;
				}

				if(chartDocument != null)
				{
					XmlNodeList chartNodeList = chartDocument.SelectNodes("//" + NODE_NAME);
					// Row i is written to CHART node i, so the table's row order must follow the
					// file's node order, and the table must hold at least as many rows as the file
					// has CHART nodes.
					for (int i=0; i<chartNodeList.Count; i++)
					{
						XmlNode chartXmlNode = chartNodeList.Item(i);

						if(currentDataTable != null)
						{
							if(currentDataTable.Rows.Count > 0)
							{
								dataRow = currentDataTable.Rows[i];
								// Only these attributes go to the file; CHARTID, LASTUPDATED and
								// ISDELETED stay in the database alone.
								chartXmlNode.Attributes[FIELD_DESIGNCHARTNAME].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTNAME].ToString());
								chartXmlNode.Attributes[FIELD_DESIGNCHARTPATTERNNAME].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTPATTERNNAME].ToString());
								chartXmlNode.Attributes[FIELD_DESIGNCHARTDESIGNEDBY].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTDESIGNEDBY].ToString());
								chartXmlNode.Attributes[FIELD_DESIGNCHARTCOMPANY].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTCOMPANY].ToString());
								chartXmlNode.Attributes[FIELD_DESIGNCHARTCOPYRIGHT].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTCOPYRIGHT].ToString());
								chartXmlNode.Attributes[FIELD_DESIGNCHARTNOTES].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTNOTES].ToString());
								if(chartXmlNode.Attributes[FIELD_DESIGNCHARTIMAGEFILENAME] == null)
								{
									// appendAttribute places the new attribute, with the row's
									// value, on the chart nodes that lack it; a later node takes
									// its own row's value when its turn comes.
									chartNodeList = appendAttribute(chartDocument, chartNodeList, FIELD_DESIGNCHARTIMAGEFILENAME, commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString()));
								}
								else
								{
									chartXmlNode.Attributes[FIELD_DESIGNCHARTIMAGEFILENAME].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString());
								}
								if(chartXmlNode.Attributes[FIELD_DESIGNCHARTEMBEDDEDIMAGE] == null)
								{
									// EMBEDDEDIMAGE and SORT are written as they are, without
									// FormatStringForSave, both when appended and when
									// overwritten.
									chartNodeList = appendAttribute(chartDocument, chartNodeList, FIELD_DESIGNCHARTEMBEDDEDIMAGE, dataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString());
								}
								else
								{
									chartXmlNode.Attributes[FIELD_DESIGNCHARTEMBEDDEDIMAGE].Value = dataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString();
								}
						
								if(chartXmlNode.Attributes[FIELD_DESIGNCHARTSORT] == null)
								{
									chartNodeList = appendAttribute(chartDocument, chartNodeList, FIELD_DESIGNCHARTSORT, dataRow[FIELD_DESIGNCHARTSORT].ToString());
								}
								else
								{
									chartXmlNode.Attributes[FIELD_DESIGNCHARTSORT].Value = dataRow[FIELD_DESIGNCHARTSORT].ToString();
								}

								if(chartXmlNode.Attributes[FIELD_DESIGNCHARTFILEPATH] == null)
								{
									chartNodeList = appendAttribute(chartDocument, chartNodeList, FIELD_DESIGNCHARTFILEPATH, commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTFILEPATH].ToString()));
								}
								else
								{
									chartXmlNode.Attributes[FIELD_DESIGNCHARTFILEPATH].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTFILEPATH].ToString());
								}
							}
						}
					}
					// OuterXml serializes the whole document, so other elements and attributes
					// already in the file are kept.
					updatedchartXML = chartDocument.OuterXml;
					chartNodeList = null;
				}
				chartDocument = null;
			}
			
			// Reached when the file gave no markup or it could not be parsed: a single CHART
			// element is built from the first row.
			if(String.IsNullOrEmpty(updatedchartXML))
			{

				if(currentDataTable != null)
				{
					if(currentDataTable.Rows.Count > 0)
					{
						dataRow = currentDataTable.Rows[0];
					}
					else
					{
						// With an empty table a blank row supplies the values; DBNull.ToString()
						// is empty, so each attribute carries an empty value before formatting.
						dataRow = currentDataTable.NewRow();         
						isNewRow = true;
					}
					// The result has the form <CHARTS> <CHART CHARTNAME='…' … /></CHARTS>, with
					// values in single quotes and one attribute for each column the table actually
					// has.
					updatedchartXML = updatedchartXML + "<" + PLURAL_NODE_NAME + "> ";
					updatedchartXML = updatedchartXML + "<" + NODE_NAME + " ";
					if(currentDataTable.Columns.Contains(FIELD_DESIGNCHARTNAME))
					{
						updatedchartXML = updatedchartXML + FIELD_DESIGNCHARTNAME + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTNAME].ToString()) + "' ";
					}
					if(currentDataTable.Columns.Contains(FIELD_DESIGNCHARTPATTERNNAME))
					{
						updatedchartXML = updatedchartXML + FIELD_DESIGNCHARTPATTERNNAME + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTPATTERNNAME].ToString()) + "' ";
					}
					if(currentDataTable.Columns.Contains(FIELD_DESIGNCHARTDESIGNEDBY))
					{
						updatedchartXML = updatedchartXML + FIELD_DESIGNCHARTDESIGNEDBY + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTDESIGNEDBY].ToString()) + "' ";
					}
					if(currentDataTable.Columns.Contains(FIELD_DESIGNCHARTCOMPANY))
					{
						updatedchartXML = updatedchartXML + FIELD_DESIGNCHARTCOMPANY + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTCOMPANY].ToString()) + "' ";
					}
					if(currentDataTable.Columns.Contains(FIELD_DESIGNCHARTCOPYRIGHT))
					{
						updatedchartXML = updatedchartXML + FIELD_DESIGNCHARTCOPYRIGHT + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTCOPYRIGHT].ToString()) + "' ";
					}
					if(currentDataTable.Columns.Contains(FIELD_DESIGNCHARTNOTES))
					{
						updatedchartXML = updatedchartXML + FIELD_DESIGNCHARTNOTES + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTNOTES].ToString()) + "' ";
					}
					if(currentDataTable.Columns.Contains(FIELD_DESIGNCHARTIMAGEFILENAME))
					{
						updatedchartXML = updatedchartXML + FIELD_DESIGNCHARTIMAGEFILENAME + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString()) + "' ";
					}
					if(currentDataTable.Columns.Contains(FIELD_DESIGNCHARTEMBEDDEDIMAGE))
					{
						updatedchartXML = updatedchartXML + FIELD_DESIGNCHARTEMBEDDEDIMAGE + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString()) + "' ";
					}
					if(currentDataTable.Columns.Contains(FIELD_DESIGNCHARTSORT))
					{
						// SORT is the only value in this block written without
						// FormatStringForSave.
						updatedchartXML = updatedchartXML + FIELD_DESIGNCHARTSORT + "='" + dataRow[FIELD_DESIGNCHARTSORT].ToString() + "' ";
					}
					if(currentDataTable.Columns.Contains(FIELD_DESIGNCHARTFILEPATH))
					{
						updatedchartXML = updatedchartXML + FIELD_DESIGNCHARTFILEPATH + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTFILEPATH].ToString()) + "' ";
					}
					updatedchartXML += " />";
					updatedchartXML = updatedchartXML + "</" + PLURAL_NODE_NAME + "> ";
			

					// The blank row is added only after its values have been read, so afterwards
					// the table and the new file each hold one chart.
					if(isNewRow)
					{
						currentDataTable.Rows.Add(dataRow);
					}
				}
			}
				
			// Runs on every path; when currentDataTable is null and no markup was produced, an
			// empty string is passed to the handler's SaveFile.
			success = easyThreadsSystemUserDAO_Handler.SaveFile(currentFilePath, updatedchartXML);

			
			easyThreadsSystemUserDAO_Handler = null;
			commonFormatFunctions = null;

			return success;
		}

		/// <summary>
		/// Saves the underlying dataTable back to the database.
		/// </summary>
		/// <returns></returns>
		public bool Save(DataTable dataTable, bool saveFile)
		{
			bool success = false;
			// Replaces the working table before saving, so a later Find or Add on this instance
			// works on the table given here.
			currentDataTable = dataTable;
			success = Save(saveFile);
			return success;
		}

		/// <summary>
		/// Saves the underlying dataTable back to the database.
		/// </summary>
		/// <returns></returns>
		public bool Save(DataTable dataTable)
		{
			bool success = false;
			// Same as the two-argument form with saveFile set to true.
			currentDataTable = dataTable;
			success = Save(true);
			return success;
		}

		/// <summary>
		/// Appends an attribute value to each node of the list that lacks it.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="nodeList"></param>
		/// <param name="strAttributeName"></param>
		/// <param name="strValue"></param>
		/// <returns></returns>
		public XmlNodeList appendAttribute(XmlDocument doc, XmlNodeList nodeList, string strAttributeName, string strValue)
		{

			// Builds one attribute holding the value and gives a copy to each node in the list
			// that lacks an attribute of that name; nodes that already have it keep their value. A
			// null document adds nothing, and the same list is returned.
			if (doc != null)
			{
				XmlAttribute xmlAttribute = doc.CreateAttribute(strAttributeName);
				if (xmlAttribute != null)
				{
					xmlAttribute.Value = strValue;
					foreach (XmlNode xmlNode in nodeList)
					{
						XmlAttributeCollection xmlAttributeCollection = xmlNode.Attributes;
						if (xmlAttributeCollection != null && xmlAttributeCollection[strAttributeName] == null)
						{
							// Each node gets its own clone, because one XmlAttribute instance
							// belongs to a single element.
							xmlAttributeCollection.Append((XmlAttribute)xmlAttribute.Clone());
						}
					}
				}
			}
			return nodeList;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataRow Find(DataTable dataTable, int id )
		{
			// Replaces the working table before searching, so the search runs on the table given
			// here.
			currentDataTable = dataTable;
			DataRow dataRow = Find(id);
			return dataRow;
		}
        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataRow Find(int id)
        {
            DataRow dataRow = null;
            // A missing or empty working table is filled by Load(id), which holds only the
            // database row with that id.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(id);
            }
            // A table without a CHARTID column yields null.
            if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTID))
            {
                // Converting the column lets the filter match whatever type CHARTID holds.
                // Example: id 7 gives the filter "Convert(CHARTID, 'System.Int32') = 7", and the
                // first matching row is returned.
                DataRow[] dataRowArray = currentDataTable.Select("Convert(" + FIELD_DESIGNCHARTID + ", 'System.Int32') = " + id);
                if (dataRowArray.Length > 0)
                {
                    dataRow = dataRowArray[0];
                }
            }
            return dataRow;
        }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public DataRow Find(DataTable dataTable, string name )
		{
			// Replaces the working table before searching, so the search runs on the table given
			// here.
			currentDataTable = dataTable;
			DataRow dataRow = Find(name);
			return dataRow;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public DataRow Find(string name)
		{


            DataRow dataRow = null;
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // Unlike Find(int), the table is filled by Load(), which uses currentChartViewID
                // and currentFilePath rather than the name.
                currentDataTable = Load();
            }
            easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
            // The handler's Find does the name match on the CHARTNAME column.
            dataRow = easyThreadsSystemUserDAO_Handler.Find(currentDataTable, name, FIELD_DESIGNCHARTNAME);
            easyThreadsSystemUserDAO_Handler = null;
            return dataRow;
		}

		/// <summary>
		/// Finds a specific design chart in the datatable by file path.
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="filepath"></param>
		/// <returns></returns>
		public DataRow FindByFilePath(DataTable dataTable, string filepath)
		{
			// Replaces the working table before searching, so the search runs on the table given
			// here.
			currentDataTable = dataTable;
			DataRow foundDataRow = FindByFilePath(filepath);
			return foundDataRow;
		}
		/// <summary>
		/// Finds the design chart based on the filepath.
		/// </summary>
		/// <param name="filepath"></param>
		/// <returns></returns>
		public DataRow FindByFilePath(string filepath)
		{
			DataRow foundDataRow = null;
			// Uses the alert flag set to true when the table has to be loaded.
			foundDataRow = FindByFilePath(filepath, true);
			return foundDataRow;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="filepath"></param>
		/// <param name="alertOfCorruptedFile">True to alert if the file that is being read is corrupted.</param>
		/// <returns></returns>
		public DataRow FindByFilePath(string filepath, bool alertOfCorruptedFile)
		{
			DataRow foundDataRow = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				// Loads through Load(bool), which runs SP_SELECT_ALL while currentChartViewID is
				// 0, so all charts can be searched.
				currentDataTable = Load(alertOfCorruptedFile);
			}
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			// The search value is the path after FormatStringForSave; the filter compares it with
			// the FILEPATH column as stored.
			string newfilepath = commonFormatFunctions.FormatStringForSave(filepath);
			commonFormatFunctions = null;
			if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTFILEPATH))
			{
				// The path is placed inside single quotes in a DataTable filter, and the first
				// matching row is returned.
				DataRow[] dataRowArray = currentDataTable.Select(FIELD_DESIGNCHARTFILEPATH + " = '" + newfilepath + "'");
				if (dataRowArray.Length > 0)
				{
					foundDataRow = dataRowArray[0];
				}
			}
			return foundDataRow;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dataTable"></param>
		public bool Add(DataTable dataTable, string name, string patternname, string designedby, string company, string copyright, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort, string filepath)
		{
			bool success = false;

			// Replaces the working table, so the new row is added to the table given here.
			currentDataTable = dataTable;
			success = Add(name, patternname, designedby, company, copyright, imagefilename, embeddedimage, lastupdated, notes, sort, filepath);

			return success;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public bool Add(string name, string patternname, string designedby, string company, string copyright, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort, string filepath)
		{
			bool success = false;

			// A missing or empty working table is loaded first, so the new row gets that table's
			// columns.
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = Load();
			}
			DataRow dataRow = currentDataTable.NewRow();
            // A table still without columns after loading means the user database lacks the chart
            // schema; the user is shown a message and nothing is added.
            if (currentDataTable.Columns.Count == 0)
            {
                string message = "Your user database is not updated.  Please manually run the update program. You can find instructions on the website at http://www.product-help.example/howto_updatemanually.";
                string caption = "User Database Not Updated";
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                commonFormFunctions.MsgBox(null, message, caption);
                commonFormFunctions = null;
                return false;
            }
            // The id always comes from GetNextID; ISDELETED starts false, and the other values are
            // stored as given, without formatting.
            dataRow[FIELD_DESIGNCHARTID] = GetNextID();
			dataRow[FIELD_DESIGNCHARTNAME] = name;
			dataRow[FIELD_DESIGNCHARTPATTERNNAME] = patternname;
			dataRow[FIELD_DESIGNCHARTDESIGNEDBY] = designedby;
			dataRow[FIELD_DESIGNCHARTCOMPANY] = company;
			dataRow[FIELD_DESIGNCHARTCOPYRIGHT] = copyright;
			dataRow[FIELD_DESIGNCHARTIMAGEFILENAME] = imagefilename;
			dataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE] = embeddedimage;
			dataRow[FIELD_DESIGNCHARTLASTUPDATED] = lastupdated;
			dataRow[FIELD_DESIGNCHARTNOTES] = notes;
			dataRow[FIELD_DESIGNCHARTSORT] = sort;
			dataRow[FIELD_DESIGNCHARTFILEPATH] = filepath;
			dataRow[FIELD_DESIGNCHARTISDELETED] = false;
			try
			{
				// Rows.Add can throw, for example on a duplicate key when the table has a primary
				// key; the exception is caught and false is returned.
				currentDataTable.Rows.Add(dataRow);
				success = true;
			}
			catch(Exception ex)
			{
				string errmsg = ex.Message;
				string stacktrace = ex.StackTrace;
				success = false;
			}
			return success;
		}
		/// <summary>
		/// Changes an existing design chart to the specified values, or adds a new design chart with the specified values if the design chart does not exist.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="patternname"></param>
		/// <param name="designedby"></param>
		/// <param name="company"></param>
		/// <param name="copyright"></param>
		/// <param name="imagefilename"></param>
		/// <param name="embeddedimage"></param>
		/// <param name="lastupdated"></param>
		/// <param name="notes"></param>
		/// <param name="sort"></param>
		/// <param name="filepath"></param>
		/// <returns>True if the process was successful or false if otherwise.</returns>
		public bool Change(DataTable dataTable, int id, string name, string patternname, string designedby, string company, string copyright, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort, string filepath)
		{
			bool success = false;
			// Replaces the working table, so the row is looked up and changed in the table given
			// here.
			currentDataTable = dataTable;
			success = Change(id, name, patternname, designedby, company, copyright, imagefilename, embeddedimage, lastupdated, notes, sort, filepath);
			return success;
		}

		/// <summary>
		/// Changes an existing design chart to the specified values, or adds a new design chart with the specified values if the design chart does not exist.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="patternname"></param>
		/// <param name="designedby"></param>
		/// <param name="company"></param>
		/// <param name="copyright"></param>
		/// <param name="imagefilename"></param>
		/// <param name="embeddedimage"></param>
		/// <param name="lastupdated"></param>
		/// <param name="notes"></param>
		/// <param name="sort"></param>
		/// <param name="filepath"></param>
		/// <returns>True if the process was successful or false if otherwise.</returns>
		public bool Change(int id, string name, string patternname, string designedby, string company, string copyright, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort, string filepath)
		{
			bool success = false;
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			// Find may load the table from the database when the working table is empty.
			DataRow dataRow = Find(id);
			if(dataRow == null)
			{
				// When no row has this id, a new row is added with an id from GetNextID, so the id
				// passed in is not used.
				success = Add(name, patternname, designedby, company, copyright, imagefilename, embeddedimage, lastupdated, notes, sort, filepath);
			}
			else
			{
				easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
				// Each SetField runs only if the previous one succeeded; a failure stops the chain
				// and leaves the earlier fields already changed.
				success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTNAME, name);
				if(success)
				{
					success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTPATTERNNAME, patternname);
				}
				if(success)
				{
					success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTDESIGNEDBY, designedby);
				}
				if(success)
				{
					success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTCOMPANY, company);
				}
				if(success)
				{
					success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTCOPYRIGHT, copyright);
				}
				if(success)
				{
					// Only the image file name is formatted with FormatStringForSave before it is
					// stored.
					success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTIMAGEFILENAME, commonFormatFunctions.FormatStringForSave(imagefilename));
				}
				if(success)
				{
					success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTEMBEDDEDIMAGE, embeddedimage);
				}
				if(success)
				{
					success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTLASTUPDATED, lastupdated);
				}
				if(success)
				{
					success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTNOTES, notes);
				}
                if (success)
                {
                    success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTSORT, sort);
                }
				if(success)
				{
					success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTFILEPATH, filepath);
				}
				easyThreadsSystemUserDAO_Handler = null;
			}
			commonFormatFunctions = null;
			return success;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="id"></param>
		/// <returns>True if the process was successful or false if otherwise.</returns>
		public bool Remove(DataTable dataTable, int id)
		{
			bool success = false;
			// Replaces the working table, so the row is looked up in the table given here.
			currentDataTable = dataTable;
			success = Remove(id);
			return success;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="id"></param>
		/// <returns>True if the process was successful or false if otherwise.</returns>
		public bool Remove(int id)
		{
			bool success = false;
			DataRow dataRow = Find(id);
			if(dataRow != null)
			{
				easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
				// Soft delete: the row stays in the table with ISDELETED set to true, and Save
				// later writes that flag.
				success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTISDELETED, true);
				easyThreadsSystemUserDAO_Handler = null;
			}
			return success;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="name"></param>
		/// <returns>True if the process was successful or false if otherwise.</returns>
		public bool Remove(DataTable dataTable, string name)
		{
			bool success = false;
			// Replaces the working table, so the row is looked up in the table given here.
			currentDataTable = dataTable;
			success = Remove(name);
			return success;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="name"></param>
		/// <returns>True if the process was successful or false if otherwise.</returns>
		public bool Remove(string name)
		{
			bool success = false;
			// Looks the row up by CHARTNAME through Find(string), which may load the table first.
			DataRow dataRow = Find(name);
			if(dataRow != null)
			{
				easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
				success = easyThreadsSystemUserDAO_Handler.SetField(currentDataTable, dataRow, FIELD_DESIGNCHARTISDELETED, true);
				easyThreadsSystemUserDAO_Handler = null;
			}
			return success;
		}

		/// <summary>
		/// Gets the designid for the next design chart location.
		/// </summary>
		/// <returns></returns>
		public int GetNextID()
		{
			// Seeds only once per instance, from the highest CHARTID in currentDataTable, so the
			// table should be loaded before the first call.
			if(nextID == 0)
			{
				easyThreadsSystemUserDAO_Handler easyThreadsSystemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
				nextID = easyThreadsSystemUserDAO_Handler.GetCurrentHighestID(currentDataTable, FIELD_DESIGNCHARTID);
				easyThreadsSystemUserDAO_Handler = null;
			}

			UserDesignCharts userDesignCharts = new UserDesignCharts();
			// UserDesignCharts.GetNextID turns the current value into the next id, and the result
			// is kept for the following call.
			nextID = userDesignCharts.GetNextID(nextID);
			userDesignCharts = null;
			return nextID;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="chartXML"></param>
		/// <returns></returns>
		private string repairXML(string chartXML)
		{

			string newString = chartXML;
			// The field names are readonly instance fields, so a fresh instance supplies them;
			// they equal this instance's values.
			DesignCharts designCharts = new DesignCharts();
			
			newString = replaceSpecialCharacters(newString, designCharts.FIELD_DESIGNCHARTNAME, designCharts.FIELD_DESIGNCHARTPATTERNNAME);
			newString = replaceSpecialCharacters(newString, designCharts.FIELD_DESIGNCHARTPATTERNNAME, designCharts.FIELD_DESIGNCHARTDESIGNEDBY);
			newString = replaceSpecialCharacters(newString, designCharts.FIELD_DESIGNCHARTDESIGNEDBY, designCharts.FIELD_DESIGNCHARTCOMPANY);
			newString = replaceSpecialCharacters(newString, designCharts.FIELD_DESIGNCHARTCOMPANY, designCharts.FIELD_DESIGNCHARTCOPYRIGHT);
			newString = replaceSpecialCharacters(newString, designCharts.FIELD_DESIGNCHARTCOPYRIGHT, designCharts.FIELD_DESIGNCHARTNOTES);
			newString = replaceSpecialCharacters(newString, designCharts.FIELD_DESIGNCHARTNOTES, designCharts.FIELD_DESIGNCHARTIMAGEFILENAME);
			newString = replaceSpecialCharacters(newString, designCharts.FIELD_DESIGNCHARTIMAGEFILENAME, designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE);

			designCharts = null;

			return newString;
		}

		private string replaceSpecialCharacters(string chartXML, string firstFieldName, string secondFieldName)
		{
			string newString = chartXML;
			DesignCharts designCharts = new DesignCharts();

			// The delimiters: = after the name, a space before the next name, and the single quote
			// around values.
			string first_item = "=";
			string second_item = " ";
			string third_item = "'";
			
			string apos = "apos;";
			string xmlamp = "&amp;";
			string newxmlamp = "amp;";
			string amp = "&";
			string newamp = "amp;";

			// Example: in "<CHART CHARTNAME='A&B' PATTERNNAME=…", CHARTNAME starts at 7, so the
			// value begins at 7+9+1+1 = 18; PATTERNNAME starts at 23, which gives an end of 22 and
			// Substring(18, 22-18-1) = "A&B". Only the first occurrence of each name is located.
			int beginattribute = newString.IndexOf(firstFieldName);
			if(beginattribute != -1) 
			{
				beginattribute = beginattribute + firstFieldName.Length + first_item.Length + third_item.Length;
			}

			int endattribute = newString.IndexOf(secondFieldName);
			if(endattribute != -1)
			{
				// This steps back over the space, so with the - 1 below the value ends before its
				// closing quote.
				endattribute = endattribute - second_item.Length;
			}

			// If either name is absent, the whole markup is scanned for quotes and ampersands
			// instead of a single value.
			string attributevalue = newString;
			if(beginattribute != -1 && endattribute != -1)
			{
				attributevalue = newString.Substring(beginattribute, endattribute - beginattribute - 1);
			}

			// Each quote inside the value is replaced by the text apos;, and the whole
			// name='value' text is swapped in the markup.
			if(attributevalue.IndexOf(third_item) != -1)
			{
				newString = newString.Replace(firstFieldName + first_item + third_item + attributevalue + third_item, firstFieldName + first_item + third_item + attributevalue.Replace(third_item, apos) + third_item);
			}

			// Each step searches for the original name='value' text, so once an earlier step has
			// rewritten it, a later step finds no match.
			if(attributevalue.IndexOf(xmlamp) != -1)
			{
				newString = newString.Replace(firstFieldName + first_item + third_item + attributevalue + third_item, firstFieldName + first_item + third_item + attributevalue.Replace(xmlamp, newxmlamp) + third_item);
			}


			// Each & in the value is replaced by the text amp;.
			if(attributevalue.IndexOf(amp) != -1)
			{
				newString = newString.Replace(firstFieldName + first_item + third_item + attributevalue + third_item, firstFieldName + first_item + third_item + attributevalue.Replace(amp, newamp) + third_item);
			}
			return newString;
		}
		#endregion ------------------------ Methods ------------------------
		#region ------------------------ Constructors ------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		public DesignCharts()
		{
		}
		#endregion ------------------------ Constructors ------------------------
	}
}
