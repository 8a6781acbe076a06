/*
 * Reads and writes the list of display columns for a chart, drawing rows from database queries run
 * through easyThreadsSystemUserDAO_Handler and from a COLUMNS block inside the chart XML file at
 * currentFilePath. Loading queries the user source, appends one row per COLUMN node found in the
 * file, and falls back to per-chart-type defaults when no rows result. Saving rebuilds the COLUMNS
 * block from the rows, writes it back into the file, then hands the table to
 * UserDesignChartColumns. Every member works on the shared currentDataTable; overloads taking a
 * DataTable assign it first and then delegate.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Security;
using System.Xml;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	/// <summary>
	/// Holds one table of chart columns at a time in currentDataTable, plus the chart type, chart
	/// index, chart view ID and file path that loads and saves use.
	/// </summary>
	public class DesignChartColumns
	{
		#region variables
		/// <summary>
		/// TABLE_NAME is given to each loaded table; NODE_NAME and PLURAL_NODE_NAME are the element
		/// names read from and written to the chart XML.
		/// </summary>
		public readonly string TABLE_NAME = "DESIGNCHARTCOLUMN";
		public readonly string PLURAL_TABLE_NAME = "DESIGNCHARTCOLUMNS";

		public readonly string NODE_NAME = "COLUMN";
		public readonly string PLURAL_NODE_NAME = "COLUMNS";

		/// <summary>
		/// Each FIELD_ value names both a DataTable column and an XML attribute, since
		/// getChartDataTable reads attributes and getXML writes them under the same names.
		/// </summary>
		public readonly string FIELD_COLUMNID = "COLUMNID";
		public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
		public readonly string FIELD_COLUMNCHARTINDEX = "COLUMNCHARTINDEX";
		public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
		public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
		public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
		public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";
		public readonly string FIELD_COLUMNISDELETED = "COLUMNISDELETED";

		/// <summary>
		/// Stored procedure names passed to the handler; SP_SELECT_ALL is not used by any method in
		/// this class.
		/// </summary>
		public readonly string SP_SELECT = "COLUMN_SELECT";
		public readonly string SP_SELECT_ALL = "COLUMN_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "COLUMN_SELECT_BYNAME";
		public readonly string SP_SELECT_BYCHARTTYPE = "COLUMN_SELECT_BYCHARTTYPE";


		/// <summary>
		/// Positions of the fields; only COLUMNID_INDEX is used here, as slot 0 of the one-element
		/// parameter arrays, whatever field that parameter holds.
		/// </summary>
		public readonly int COLUMNID_INDEX = 0;
		public readonly int COLUMNCHARTTYPEID_INDEX = 1;
		public readonly int COLUMNCHARTINDEX_INDEX = 2;
		public readonly int COLUMNMAPPINGNAME_INDEX = 3;
		public readonly int COLUMNNAME_INDEX = 4;
		public readonly int COLUMNWIDTH_INDEX = 5;
		public readonly int COLUMNALIGNMENT_INDEX = 6;
		public readonly int COLUMNISDELETED_INDEX = 7;


		public readonly string COLUMNID_PARAMETERNAME = "@ColumnID";
		public readonly string COLUMNCHARTTYPEID_PARAMETERNAME = "@ColumnChartTypeID";
		public readonly string COLUMNCHARTINDEX_PARAMETERNAME = "@ColumnChartIndex";
		public readonly string COLUMNMAPPINGNAME_PARAMETERNAME = "@ColumnMappingName";
		public readonly string COLUMNNAME_PARAMETERNAME = "@ColumnName";
		public readonly string COLUMNWIDTH_PARAMETERNAME = "@ColumnWidth";
		public readonly string COLUMNALIGNMENT_PARAMETERNAME = "@ColumnAlignment";
		public readonly string COLUMNISDELETED_PARAMETERNAME = "@ColumnIsDeleted";


        /// <summary>
        /// Shared working table; Find, Add, Change, Remove and Save all read it, and the DataTable
        /// overloads overwrite it before delegating.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// Stamped onto every new or changed row, and used as the parameter of the per-chart-type
        /// default query when a load finds no rows.
        /// </summary>
        public int currentChartTypeID;
        public int currentChartIndex = 0;
        /// <summary>
        /// Only set by Load(int, int, string); getChartDataTable sends it as the parameter of the
        /// SP_SELECT query.
        /// </summary>
        public int currentChartViewID;
        /// <summary>
        /// Path of the chart XML file read on load and rewritten on save.
        /// </summary>
        public string currentFilePath = "";

        /// <summary>
        /// Cache for GetNextID; a value of 0 makes the next call rescan the table for its highest
        /// ID.
        /// </summary>
        private int nextID = 0;
		#endregion variables


        #region constructors
        // ------------------------------------------------------------------------------------
        // CONSTRUCTOR
        // ------------------------------------------------------------------------------------ 
        public DesignChartColumns()
		{
			easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();

			// Chart type starts at 0 and is public, so the fallback query uses whatever value it
			// holds when a load runs.
			this.currentChartTypeID = 0; 
            dataHandler = null;
        } 
        #endregion constructors

        #region load methods
        // ------------------------------------------------------------------------------------
        // LOAD
        // ------------------------------------------------------------------------------------ 
        public DataTable Load(int chartIndex, string filePath)
        {
            // Stores the chart index and path, then reuses Load(); the chart view ID keeps
            // whatever value it had before.
            currentChartIndex = chartIndex;
            currentFilePath = filePath;

            DataTable dt = Load();

            return dt;
        }

        public DataTable Load(int chartid, int chartIndex, string filePath)
        {
            // Sets all three load inputs, so SP_SELECT is queried for this chart view ID.
            currentChartViewID = chartid;
            currentChartIndex = chartIndex;
            currentFilePath = filePath;

            DataTable dt = Load();

            return dt;
        }


        public DataTable Load()
        {
            // getChartDataTable already names the table and stores it in currentDataTable; the
            // name is set again here on the returned object.
            DataTable dt = getChartDataTable();
            dt.TableName = TABLE_NAME;

            currentDataTable = dt;

            return dt;
        }


        /// <summary>
        /// Looks up a single column by ID through the system source; the result replaces
        /// currentDataTable only when a table comes back.
        /// </summary>
        public DataTable Load(int id)
		{
			easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();
			
			OleDbParameter[] parameters = new OleDbParameter[1];
				OleDbParameter p1 = new OleDbParameter(COLUMNID_PARAMETERNAME, id);
			parameters[COLUMNID_INDEX] = p1;

			DataTable dt = dataHandler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);
			
			if(dt != null)
			{
				dt.TableName = TABLE_NAME;
				currentDataTable = dt;
                // AcceptChanges marks the loaded rows as unchanged, so later edits show up as the
                // only pending changes.
                currentDataTable.AcceptChanges();
			}

			dataHandler = null;
			return dt;
		}


		public DataTable Load(string name)
		{
			easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();
			
			OleDbParameter[] parameters = new OleDbParameter[1];
				OleDbParameter p1 = new OleDbParameter(COLUMNNAME_PARAMETERNAME, name);
			parameters[COLUMNID_INDEX] = p1;

			// Unlike Load(int), this reads through the user source with the name as parameter.
			DataTable dt = dataHandler.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);

			if(dt != null)
			{
				dt.TableName = TABLE_NAME;
				currentDataTable = dt;
                currentDataTable.AcceptChanges();
			}

			dataHandler = null;
			return dt;
		}


        /// <summary>
        /// Builds the working table in three steps: query the user source, append rows parsed from
        /// the chart file, and if the table still has zero rows replace it with the chart type
        /// defaults.
        /// </summary>
        private DataTable getChartDataTable()
        {
            easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // The parameter is named after the chart index field but carries currentChartViewID.
            OleDbParameter p1 = new OleDbParameter(FIELD_COLUMNCHARTINDEX, currentChartViewID);
            parameters[COLUMNID_INDEX] = p1;

            DataTable dt = dataHandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            // try to get from the current xml
            string chartXML = dataHandler.GetChartXML(currentFilePath, false);
            // An empty string from GetChartXML means there is no file content to merge, so only
            // database rows are kept.
            if (chartXML != "")
            {
                dt = getChartDataTable(dt, chartXML);
            }

            // if we still have no data then we need to go into our defaults
            if (dt.Rows.Count == 0)
            {
                // The same array slot is reused for the chart type parameter; the defaults table
                // replaces dt as a whole.
                p1 = new OleDbParameter(FIELD_COLUMNCHARTTYPEID, currentChartTypeID);
                parameters[COLUMNID_INDEX] = p1;

                dt = dataHandler.GetSystemDataTable(SP_SELECT_BYCHARTTYPE, parameters, TABLE_NAME);
            }

            if (dt != null)
            {
                dt.TableName = TABLE_NAME;
                currentDataTable = dt;
                currentDataTable.AcceptChanges();
            }

            dataHandler = null;
            return dt;
        }



        /// <summary>
        /// Appends one row per COLUMN node in chartXML to dataTable and returns that same table;
        /// when the XML cannot be parsed even after repair, the table comes back with no rows
        /// added.
        /// </summary>
        private DataTable getChartDataTable(DataTable dataTable, string chartXML)
        {
            if (chartXML != "")
            {

                // add the added columns if they dont already exist
                if (!dataTable.Columns.Contains(FIELD_COLUMNCHARTINDEX))
                {
                    // The types matter because the row fill below assigns an int chart index and a
                    // false deleted flag.
                    DataColumn dc = new DataColumn();
                    dc.ColumnName = FIELD_COLUMNCHARTINDEX;
                    dc.DataType = System.Type.GetType("System.Int32");
                    dataTable.Columns.Add(dc);
                }
                if (!dataTable.Columns.Contains(FIELD_COLUMNISDELETED))
                {
                    DataColumn dc = new DataColumn();
                    dc.ColumnName = FIELD_COLUMNISDELETED;
                    dc.DataType = System.Type.GetType("System.Boolean");
                    dataTable.Columns.Add(dc);
                }

                // build a chartdesign based on the confirmed existence of a design
                XmlDocument xmlDocument = new XmlDocument();

                // First attempt parses the text as stored; a failure leads to one repair pass and
                // one retry.
                try
                {
                    xmlDocument.LoadXml(chartXML);
                }
                catch (Exception exc)
                {
                    string excMessage = exc.Message;
                    string excStackTrace = exc.StackTrace;

                    // try to fix the design
                    chartXML = repairXML(chartXML);
                    try
                    {
                        xmlDocument.LoadXml(chartXML);
                    }
                    catch (Exception _exc)
                    {
                        string _excMessage = _exc.Message;
                        string _excStackTrace = _exc.StackTrace;

                        // Both parses failed; any columns added above stay on the table.
                        return dataTable;
                    }
                }

                // The "//" prefix matches COLUMN elements at any depth, not only under one COLUMNS
                // parent.
                XmlNodeList xmlNodeListColumns = xmlDocument.SelectNodes("//" + this.NODE_NAME);
                // This local counter shadows the field, so parsed rows are numbered 1, 2, 3 and so
                // on per call without touching the GetNextID cache; three nodes give IDs 1, 2 and
                // 3.
                int nextID = 1;

                for (int i = 0; i < xmlNodeListColumns.Count; i++)
                {
                    XmlNode xmlNodeColumn = xmlNodeListColumns[i];

                    DataRow dataRowColumn = dataTable.NewRow();

                    dataRowColumn[this.FIELD_COLUMNID] = nextID;
                    dataRowColumn[this.FIELD_COLUMNCHARTTYPEID] = currentChartTypeID;
                    dataRowColumn[this.FIELD_COLUMNCHARTINDEX] = currentChartIndex;
                    // If a node lacks one of these attributes, the indexer returns null and
                    // reading Value throws, which is not caught here.
                    dataRowColumn[this.FIELD_COLUMNMAPPINGNAME] = xmlNodeColumn.Attributes[this.FIELD_COLUMNMAPPINGNAME].Value;
                    dataRowColumn[this.FIELD_COLUMNNAME] = xmlNodeColumn.Attributes[this.FIELD_COLUMNNAME].Value;
                    // Width text must parse as an integer; text such as "wide" makes
                    // Convert.ToInt32 throw a FormatException.
                    dataRowColumn[this.FIELD_COLUMNWIDTH] = Convert.ToInt32(xmlNodeColumn.Attributes[this.FIELD_COLUMNWIDTH].Value);
                    dataRowColumn[this.FIELD_COLUMNALIGNMENT] = xmlNodeColumn.Attributes[this.FIELD_COLUMNALIGNMENT].Value;
                    // Rows from the file always start as not deleted, so getXML will write them
                    // back.
                    dataRowColumn[this.FIELD_COLUMNISDELETED] = false;

                    dataTable.Rows.Add(dataRowColumn);

                    nextID++;
                }

                xmlDocument = null;
                xmlNodeListColumns = null;
            }

            return dataTable;            
        }

        #endregion load methods

        #region save methods
        // ------------------------------------------------------------------------------------
        // SAVE
        // ------------------------------------------------------------------------------------        
        public bool Save()
		{
			// Save() equals Save(true), which equals Save(true, true): write the file and pass the
			// corrupted-file flag through.
			bool saved = false;
			saved = this.Save(true);
			return saved;
		}


        public bool Save(bool saveFile)
        {
            bool saved = this.Save(saveFile, true);
            return saved;  
        }

		
		/// <summary>
		/// Merges the current rows into the chart XML, optionally writes the file, and only then
		/// saves the table through UserDesignChartColumns; the result is false when the file text
		/// is empty or either save fails.
		/// </summary>
		public bool Save(bool saveFile, bool alertOfCorruptedFile)
		{
			bool saved = false;
			easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();

			string chartXML = dataHandler.GetChartXML(currentFilePath, alertOfCorruptedFile);
			// With no file text nothing is written, and saved stays false.
			if(chartXML != "")
			{
				XmlDocument xmlDocument = new XmlDocument();
				// There is no repair retry on this path; text that fails to parse makes LoadXml
				// throw out of Save.
				xmlDocument.LoadXml(chartXML);

				XmlNodeList xmlNodeList = xmlDocument.SelectNodes("//" + NODE_NAME);

				string xml = this.getXML();

				if(xmlNodeList.Count == 0)
				{
					// Without existing COLUMN nodes the new block is spliced in as text just
					// before the closing CHARTS tag; if that tag text is absent, Replace changes
					// nothing.
					xmlDocument.InnerXml = xmlDocument.InnerXml.Replace("</CHARTS>",  xml + "</CHARTS>");
				}
				else
				{
					// The parent of the first COLUMN node is replaced as a whole by the
					// new block. Any other children of that parent, and COLUMN nodes under other
					// parents, are handled no differently from how the SelectNodes result places
					// them.
					XmlNode columnsNode = xmlNodeList[0].ParentNode;
					XmlDocumentFragment xmlFragment = xmlDocument.CreateDocumentFragment();
					xmlFragment.InnerXml = xml;
					columnsNode.ParentNode.ReplaceChild(xmlFragment, columnsNode);
				}
				
				string fullFileContents = xmlDocument.OuterXml;

				// With saveFile false the file is left alone and the merge counts as saved, so the
				// user table is still saved.
				if(saveFile)
				{
					saved = dataHandler.SaveFile(currentFilePath, fullFileContents);
				}
				else
				{
					saved = true;
				}

				if(saved)
				{
					// save the user data table
					UserDesignChartColumns userDesignChartColumns = new UserDesignChartColumns();
					// The user table save decides the final result once the file step has
					// succeeded.
					saved = userDesignChartColumns.Save(currentDataTable);
					userDesignChartColumns = null;
				}

				xmlDocument = null;
				xmlNodeList = null;
			}

			dataHandler = null;
			return saved;
		}


		/// <summary>
		/// These overloads differ only in which Save flags they pass on after assigning the table.
		/// </summary>
		public bool Save(DataTable dataTable)
		{
			bool saved = false;
			this.currentDataTable = dataTable;
			saved = this.Save();
			return saved;
		}


		public bool Save(DataTable dataTable, bool saveFile)
		{
			bool saved = false;
			this.currentDataTable = dataTable;
			saved = this.Save(saveFile);
			return saved;
        }


		public bool Save(DataTable dataTable, bool saveFile, bool alertOfCorruptedFile)
		{
			bool saved = false;
			this.currentDataTable = dataTable;
			saved = this.Save(saveFile, alertOfCorruptedFile);
			return saved;
		}
		#endregion save methods


        #region search methods
        // ------------------------------------------------------------------------------------
        // SEARCH
        // ------------------------------------------------------------------------------------
        private string getXML()
		{
			string xml = "";
			easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();

			xml += "<" + this.PLURAL_NODE_NAME + "> ";
			foreach(DataRow dataRow in this.currentDataTable.Rows)
			{
				// Rows flagged as deleted in the data are left out of the file.
				if(dataHandler.ConvertStringToBoolean(dataRow[this.FIELD_COLUMNISDELETED].ToString()) == false)
				{
					// Rows whose ID is 0 are also left out; an ID that does not parse as an
					// integer throws here.
					if(Convert.ToInt32(dataRow[this.FIELD_COLUMNID].ToString()) != 0)
					{
						xml += "<" + this.NODE_NAME + " ";
					
						// Attribute values are quoted with apostrophes and escaped before they
						// are joined in, so a title such as O'Brien yields well formed text.
						xml += this.FIELD_COLUMNID + "='" + SecurityElement.Escape(dataRow[this.FIELD_COLUMNID].ToString()) + "' ";
						xml += this.FIELD_COLUMNMAPPINGNAME + "='" + SecurityElement.Escape(dataRow[this.FIELD_COLUMNMAPPINGNAME].ToString()) + "' ";
						xml += this.FIELD_COLUMNNAME + "='" + SecurityElement.Escape(dataRow[this.FIELD_COLUMNNAME].ToString()) + "' ";
						xml += this.FIELD_COLUMNWIDTH + "='" + SecurityElement.Escape(dataRow[this.FIELD_COLUMNWIDTH].ToString()) + "' ";
						xml += this.FIELD_COLUMNALIGNMENT + "='" + SecurityElement.Escape(dataRow[this.FIELD_COLUMNALIGNMENT].ToString()) + "' ";

						xml += " />";
					}
				}
			}

			xml += "</" + this.PLURAL_NODE_NAME + "> ";				

			// The returned text, not the raw block built above, is what Save puts into the
			// document.
			xml = dataHandler.UpdateChartXML(xml);

			dataHandler = null;
			return xml;	
		}


		/// <summary>
		/// Assigns the table, then searches it with the same rules as Find(int).
		/// </summary>
		public DataRow Find(DataTable dataTable, int id)
		{
			this.currentDataTable = dataTable;
			DataRow dataRow = Find(id);
			return dataRow;
		}
		public DataRow Find(int id)
		{
			DataRow dataRow = null;
			// A table that is null, or has neither columns nor rows, is reloaded by ID before
			// searching.
			if(this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				this.currentDataTable = Load(id);
			}

			if(this.currentDataTable.Columns.Contains(this.FIELD_COLUMNID))
			{
				// For id 3 the filter reads Convert(COLUMNID, 'System.Int32') = 3, so text and
				// numeric IDs both match; only the first match is returned.
				DataRow[] dataRows = this.currentDataTable.Select("Convert(" + this.FIELD_COLUMNID + ", 'System.Int32') = " + id);
				if(dataRows.Length > 0)
				{
					dataRow = dataRows[0];
				}
			}

			return dataRow;
		}


		public DataRow Find(DataTable dataTable, string name)
		{
			this.currentDataTable = dataTable;
			DataRow dataRow = Find(name);
			return dataRow;
		}
		public DataRow Find(string name)
		{
			DataRow dataRow = null;
			if(this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				this.currentDataTable = Load(name);
			}

			easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();
			// The handler's Find does the match against the mapping name field; the name argument
			// is not compared to COLUMNNAME here.
			dataRow = dataHandler.Find(this.currentDataTable, name, this.FIELD_COLUMNMAPPINGNAME);
			dataHandler = null;

			return dataRow;
		}



        public DataRow Find(DataTable dataTable, int chartindex, string name)
        {
            currentDataTable = dataTable;
            DataRow dataRow = Find(chartindex, name);
            return dataRow;
        }
        public DataRow Find(int chartindex, string name)
        {
            DataRow dataRow = null;
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // This reload passes chartindex and the current file path to Load(int, string).
                currentDataTable = Load(chartindex, currentFilePath);
            }

            if (currentDataTable.Columns.Contains(FIELD_COLUMNCHARTINDEX) && currentDataTable.Columns.Contains(this.FIELD_COLUMNMAPPINGNAME))
            {
                // Apostrophes are doubled for the Select expression, so O'Brien becomes O''Brien;
                // a null name searches for an empty mapping name.
                string escapedName = (name == null) ? "" : name.Replace("'", "''");
                DataRow[] dataRows = this.currentDataTable.Select("Convert(" + FIELD_COLUMNCHARTINDEX + ", 'System.Int32') = " + chartindex + " and " + FIELD_COLUMNMAPPINGNAME + " = '" + escapedName + "'");
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
            }

            return dataRow;
        }


        public DataRow[] FindByChartIndex(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow[] dataRows = FindByChartIndex(id);
            return dataRows;
        }

        /// <summary>
        /// Returns null when the table lacks the chart index column, and an empty array when the
        /// column exists but nothing matches.
        /// </summary>
        public DataRow[] FindByChartIndex(int chartindex)
        {
            DataRow[] dataRows = null;
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = this.Load();
            }

            if (currentDataTable.Columns.Contains(FIELD_COLUMNCHARTINDEX))
            {
                dataRows = this.currentDataTable.Select("Convert(" + FIELD_COLUMNCHARTINDEX + ", 'System.Int32') = " + chartindex);
            }

            return dataRows;
        }
        #endregion search methods


        #region actions
        // ------------------------------------------------------------------------------------
        // ADD
        // ------------------------------------------------------------------------------------        
        public bool Add (DataTable dataTable, string mappingname, string name, int width, string alignment)
        {
            bool added = false;

            currentDataTable = dataTable;
            added = Add(mappingname, name, width, alignment);
            return added;
        }

		/// <summary>
		/// Appends a new row to currentDataTable, loading it first when it is null or empty;
		/// returns false if Rows.Add throws.
		/// </summary>
		public bool Add (string mappingname, string name, int width, string alignment)
		{
			bool added = false;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            DataRow dataRow = currentDataTable.NewRow();
            // GetNextID can read currentDataTable, so this runs after the reload above.
            dataRow[this.FIELD_COLUMNID] = GetNextID();
			dataRow[this.FIELD_COLUMNCHARTTYPEID] = currentChartTypeID;
            // Tables from the defaults query may lack this column, so it is filled only when
            // present.
            if (currentDataTable.Columns.Contains(FIELD_COLUMNCHARTINDEX))
            {
                dataRow[this.FIELD_COLUMNCHARTINDEX] = currentChartIndex;
            }
			dataRow[this.FIELD_COLUMNMAPPINGNAME] = mappingname;
			dataRow[this.FIELD_COLUMNNAME] = name;
			dataRow[this.FIELD_COLUMNWIDTH] = width;
			dataRow[this.FIELD_COLUMNALIGNMENT] = alignment;
			
			// The row is not accepted, so it stays in the Added state for Save to pick up; a
			// constraint failure on Add is caught and reported as false.
			try
			{
			    currentDataTable.Rows.Add(dataRow);
			    added = true;
			}
			catch(Exception exc)
			{
				string excMessage = exc.Message;
				string excStackTrace = exc.StackTrace;

				added = false;						
			}

			return added;
			
		} 

		
		// ------------------------------------------------------------------------------------
		// CHANGE
		// ------------------------------------------------------------------------------------
		public bool Change(DataTable dataTable, int id, string mappingname, string name, int width, string alignment)
		{
			bool changed = false;

			this.currentDataTable = dataTable;
			changed = this.Change(id, mappingname, name, width, alignment);

			return changed;
		}
		/// <summary>
		/// Finds the row by ID and rewrites its fields in order; each SetField runs only if the
		/// previous one returned true, so the first failure leaves later fields unchanged.
		/// </summary>
		public bool Change(int id, string mappingname, string name, int width, string alignment)
		{
			bool changed = false;

			DataRow dataRow = Find(id);
			if(dataRow != null)
			{
				easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();

				if(currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
				{
					currentDataTable = this.Load();
				}

				// The ID is written back unchanged, and chart type and chart index come from the
				// current fields, not from arguments.
				changed = dataHandler.SetField(this.currentDataTable, dataRow, this.FIELD_COLUMNID, id);
				if(changed)
				{
					changed = dataHandler.SetField(this.currentDataTable, dataRow, this.FIELD_COLUMNCHARTTYPEID, currentChartTypeID);
				}
                if (changed)
                {
                    changed = dataHandler.SetField(this.currentDataTable, dataRow, this.FIELD_COLUMNCHARTINDEX, currentChartIndex);
                }
                if (changed)
				{
					changed = dataHandler.SetField(this.currentDataTable, dataRow, this.FIELD_COLUMNMAPPINGNAME, mappingname);
				}
				if(changed)
				{
					changed = dataHandler.SetField(this.currentDataTable, dataRow, this.FIELD_COLUMNNAME, name);
				}
				if(changed)
				{
					changed = dataHandler.SetField(this.currentDataTable, dataRow, this.FIELD_COLUMNWIDTH, width);
				}
				if(changed)
				{
					changed = dataHandler.SetField(this.currentDataTable, dataRow, this.FIELD_COLUMNALIGNMENT, alignment);
				}

			    dataHandler = null;
			}
			

			return changed;
		}


		// ------------------------------------------------------------------------------------
		// REMOVE
		// ------------------------------------------------------------------------------------ 
		public bool Remove(DataTable dataTable, int id)
		{
			bool removed = false;

			this.currentDataTable = dataTable;
			removed = this.Remove(id);

			return removed;
		}
		/// <summary>
		/// Delete removes a row that was only added since the last AcceptChanges; other rows stay
		/// in the table in the Deleted state until changes are accepted.
		/// </summary>
		public bool Remove(int id)
		{
			bool removed = false;

			DataRow dataRow = Find(id);
			if(dataRow != null)
			{
				dataRow.Delete();
				removed = true;
			}

			return removed;
		}


		public bool Remove(DataTable dataTable, string name)
		{
			bool removed = false;

			this.currentDataTable = dataTable;
			removed = this.Remove(name);

			return removed;
		}
		/// <summary>
		/// Removal by name goes through Find(string), so it matches on the mapping name.
		/// </summary>
		public bool Remove(string name)
		{
			bool removed = false;

			DataRow dataRow = Find(name);
			if(dataRow != null)
			{
				dataRow.Delete();
				removed = true;
			}

			return removed;
		}
		#endregion actions

		#region xml methods
		// ------------------------------------------------------------------------------------
		//  REPAIR XML
		// ------------------------------------------------------------------------------------
		
		private string repairXML(string chartXML) 
		{
			// Rewrites values of the chart header attributes in raw text so the file can parse,
			// one attribute at a time.
			string returnXML = chartXML;

			DesignCharts designCharts = new DesignCharts();

			// Each call takes an attribute and the one that follows it, and treats the text
			// between them as the first attribute's value.
			returnXML = replaceSpecialCharacters(returnXML, designCharts.FIELD_DESIGNCHARTNAME, designCharts.FIELD_DESIGNCHARTPATTERNNAME);
			returnXML = replaceSpecialCharacters(returnXML, designCharts.FIELD_DESIGNCHARTPATTERNNAME, designCharts.FIELD_DESIGNCHARTDESIGNEDBY);
			returnXML = replaceSpecialCharacters(returnXML, designCharts.FIELD_DESIGNCHARTDESIGNEDBY, designCharts.FIELD_DESIGNCHARTCOMPANY);
			returnXML = replaceSpecialCharacters(returnXML, designCharts.FIELD_DESIGNCHARTCOMPANY, designCharts.FIELD_DESIGNCHARTCOPYRIGHT);
			returnXML = replaceSpecialCharacters(returnXML, designCharts.FIELD_DESIGNCHARTCOPYRIGHT, designCharts.FIELD_DESIGNCHARTNOTES);
			returnXML = replaceSpecialCharacters(returnXML, designCharts.FIELD_DESIGNCHARTNOTES, designCharts.FIELD_DESIGNCHARTIMAGEFILENAME);
			returnXML = replaceSpecialCharacters(returnXML, designCharts.FIELD_DESIGNCHARTIMAGEFILENAME, designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE);

			designCharts = null;
			return returnXML;
		}


		/// <summary>
		/// Cuts out the value between two attribute names and rewrites apostrophes and ampersands
		/// found in it, replacing the whole name='value' text.
		/// </summary>
		private string replaceSpecialCharacters(string chartXML, string firstFieldName, string secondFieldName)
		{
			string returnXML = chartXML;

			DesignCharts designCharts = new DesignCharts();

			string equalsSign = "=";
			string space = " ";
			string quote = "'";

			string goodApos = "apos;";
			string badAmp = "&amp;";
			string goodAmp = "amp;";
			string badAmp2 = "&";
			string goodAmp2 = "amp;";

			int firstFieldNameIndex = returnXML.IndexOf(firstFieldName);
			if(firstFieldNameIndex != -1)
			{
				// For text A='x&y' B='z' with A at 0, the value starts at 0 + 1 + 1 + 1 = 3.
				firstFieldNameIndex += firstFieldName.Length + equalsSign.Length + quote.Length;
			}
			Int32 secondFieldNameIndex = returnXML.IndexOf(secondFieldName);
			if(secondFieldNameIndex != -1)
			{
				// Continuing the example, B sits at 8, so the value ends at 8 - 2 = 6 and the cut
				// is "x&y".
				secondFieldNameIndex -= space.Length + quote.Length;
			}			
			
			string originalField = returnXML;
			if(firstFieldNameIndex != -1 && secondFieldNameIndex != -1)
			{
				// When either field is missing, originalField stays the whole text and its
				// quotes are still examined. The Replace calls below match only when the exact
				// name='value' form is present.
				originalField = returnXML.Substring(firstFieldNameIndex, (secondFieldNameIndex-firstFieldNameIndex));
			}

			// if we got the field then continue 

			if(originalField.IndexOf(quote) != -1)
			{
				// The rewritten value uses the current strings, so "x&y" becomes "xamp;y"; once
				// one Replace rewrites the value, later calls look for text no longer present.
				returnXML = returnXML.Replace((firstFieldName + equalsSign + quote + originalField + quote), (firstFieldName + equalsSign + quote + originalField.Replace(quote, goodApos) + quote));
			}

			if(originalField.IndexOf(badAmp) != -1)
			{
				returnXML = returnXML.Replace((firstFieldName + equalsSign + quote + originalField + quote), (firstFieldName + equalsSign + quote + originalField.Replace(badAmp, goodAmp) + quote));
			}

			if(originalField.IndexOf(badAmp2) != -1)
			{
				returnXML = returnXML.Replace((firstFieldName + equalsSign + quote + originalField + quote), (firstFieldName + equalsSign + quote + originalField.Replace(badAmp2, goodAmp2) + quote));
			}

			return returnXML;
		}

		#endregion xml methods

		#region other methods
		// ------------------------------------------------------------------------------------
		// GET NEXT ID
		// ------------------------------------------------------------------------------------
		public int GetNextID()
		{
			// The scan runs whenever the cached value is 0, which includes the first call on a new
			// instance.
			if(nextID == 0)
			{
				easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();
				nextID = dataHandler.GetCurrentHighestID(currentDataTable, this.FIELD_COLUMNID);
				dataHandler = null;
			}

			UserDesignChartColumns userDesignChartColumns = new UserDesignChartColumns();
			// Each call passes the cached value through UserDesignChartColumns.GetNextID and
			// stores the result, so the next call starts from it.
			nextID = userDesignChartColumns.GetNextID(nextID);
			userDesignChartColumns = null;

			return nextID;
		}
		#endregion other methods		
	}
}
