using System;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;


namespace QuanoLix.easySuite.UpdateDAO
{
	/// <summary>	
	/// Class Name     DesignCharts
	/// Description    This class allows you to add, update, remove, select, 
	/// save, or load design chart information.
	/// </summary>
	public class DesignCharts
	{
		//DESIGNCHART INFO///////////////////////////////////////////////////////////		
		public DataTable currentDataTable;
		/// <summary>
		/// Table name used in every SQL string built here and set as the TableName on every
		/// returned table.
		/// </summary>
		public readonly string TABLE_NAME = "DESIGNCHART";
		public readonly string PLURAL_TABLE_NAME = "DESIGNCHARTS";
		/// <summary>
		/// Element name of one chart record in the XML files. Reading and saving both select it
		/// with the XPath "//" + NODE_NAME, so it can match at any depth.
		/// </summary>
		public readonly string NODE_NAME = "CHART";
		/// <summary>
		/// Root element name, written only when SaveFile builds a new file from scratch.
		/// </summary>
		public readonly string PLURAL_NODE_NAME = "CHARTS";
		public readonly string FIELD_DESIGNCHARTID = "CHARTID";
		public readonly string FIELD_DESIGNCHARTNAME = "CHARTNAME";
		public readonly string FIELD_DESIGNCHARTPATTERNNAME = "PATTERNNAME";
		public readonly string FIELD_DESIGNCHARTDESIGNEDBY = "DESIGNEDBY";
		public readonly string FIELD_DESIGNCHARTCOMPANY = "COMPANY";
		public readonly string FIELD_DESIGNCHARTCOPYRIGHT = "COPYRIGHT";
		public readonly string FIELD_DESIGNCHARTIMAGEFILENAME = "IMAGEFILENAME";
		public readonly string FIELD_DESIGNCHARTEMBEDDEDIMAGE = "EMBEDDEDIMAGE";
		public readonly string FIELD_DESIGNCHARTLASTUPDATED = "LASTUPDATED";
		public readonly string FIELD_DESIGNCHARTNOTES = "NOTES";
		public readonly string FIELD_DESIGNCHARTSORT = "SORT";
		public readonly string FIELD_DESIGNCHARTISDELETED = "ISDELETED";
		public readonly string FIELD_DESIGNCHARTFILEPATH = "FILEPATH";
		/// <summary>
		/// Set by the Load overloads that take a file path. None of the methods shown read it back.
		/// </summary>
		public int currentChartIndex = 0;
		/// <summary>
		/// Zero means no particular chart. getChartDataTable(bool) then drops the WHERE clause and
		/// reads every row.
		/// </summary>
		public int currentChartID = 0;
		/// <summary>
		/// Path of the per-chart XML file. Loading, saving and the FILEPATH fallback all use it.
		/// </summary>
		public string currentFilePath = "";

		/// <Doc>
		/// <Title> 
		/// DesignChart Class
		/// </Title>
		/// <Description>
		/// Constructor for the DesignChart class.
		/// </Description>
		/// <Return>
		/// N/A
		/// </Return>
		/// <Script>
		/// N/A
		/// </Script>
		/// </Doc>
		public DesignCharts()
		{
		}
		//OVERLOADED								//Overloaded Load
		/// <Doc>
		/// <Title> 
		/// Load DesignChart
		/// </Title>
		/// <Description>
		/// Gets the design chart information from an Xml file.
		/// </Description>
		/// <Return>
		/// A dataTable containing design chart information
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Load(int chartIndex, string filePath) 
		///// </code>
		///// <para>
		/// 1)	Set the OBJECT_NAME.currentChartIndex variable to the chartIndex
		/// 2)	Set the OBJECT_NAME.currentFilePath variable to the filePath
		/// 3)	A datatable is returned to the calling procedure
		/// </para>
		/// </Script>
		/// </Doc>
		public DataTable Load(int chartIndex, string filePath)
		{
			DataTable dataTable;
			// Set the state first, because the parameterless Load reads these fields instead of
			// taking arguments.
			currentChartIndex = chartIndex;
			currentFilePath = filePath;
			dataTable = Load();
			return dataTable;
		}

		public DataTable Load(int currentchartid, int chartIndex, string filePath)
		{
			DataTable dataTable;
			// The chart id must be set before Load. Otherwise the database query filters on
			// whatever id the last call left behind.
			currentChartID = currentchartid;
			currentChartIndex = chartIndex;
			currentFilePath = filePath;
			dataTable = Load();
			return dataTable;
		}

		/// <summary>
		/// This overload goes through getChartDataTable(bool). That version keeps the database rows
		/// and appends the file rows, and it reads every row when currentChartID is 0.
		/// </summary>
		public DataTable Load(int chartIndex, string filePath, bool alertOfCorruptedFile)
		{
			DataTable dataTable;
			currentChartIndex = chartIndex;
			currentFilePath = filePath;
			dataTable = Load(alertOfCorruptedFile);
			return dataTable;
		}

		//Load
		/// <Doc>
		/// <Title> 
		/// Load DesignChart
		/// </Title>
		/// <Description>
		/// Gets the design chart information from an Xml file.
		/// </Description>
		/// <Return>
		/// A dataTable containing design chart information
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Load() 
		///// </code>
		///// <para>
		/// 1)	A datatable containing designchart information is returned to the calling procedure.
		/// </para>
		/// </Script>
		/// </Doc>
		public DataTable Load()
		{
			DataTable dataTable;
			// The database query always runs. The XML file, if it has content, then replaces those
			// rows.
			dataTable = getChartDataTable();
			// Every returned table is renamed to TABLE_NAME, whatever the handler named it.
			dataTable.TableName = TABLE_NAME;
			// Later Find, Change, Remove and Save calls work on this cached table.
			currentDataTable = dataTable;
			return dataTable;
		}

		//Load
		/// <Doc>
		/// <Title> 
		/// Load DesignChart
		/// </Title>
		/// <Description>
		/// Gets the specified design chart information from the 
		/// users database.
		/// </Description>
		/// <Return>
		/// A datatable containing the design chart id
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Load(int id) 
		///// </code>
		///// <para>
		/// 1)	A datatable containing the design chart id is returned to the calling procedure
		/// </para>
		/// </Script>
		/// </Doc>
		public DataTable Load(int id)
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string mainSelectScript = getMainSelectScript();
			DataTable dataTable;
			// The id is an int, so the concatenation can only insert digits into the SQL.
			mainSelectScript = mainSelectScript + handler.SQLSCRIPT_WHERE + FIELD_DESIGNCHARTID + " = " + id;
			dataTable = handler.GetUserDataTable(mainSelectScript, TABLE_NAME);
			dataTable.TableName = TABLE_NAME;
			currentDataTable = dataTable;
			handler = null;
			return dataTable;
		}

		//Load
		/// <Doc>
		/// <Title> 
		/// Load DesignChart
		/// </Title>
		/// <Description>
		/// Gets the specified design chart inforamtion from the 
		/// users database.
		/// </Description>
		/// <Return>
		/// A datatable containing the design chart name
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Load(string name) 
		///// </code>
		///// <para>
		/// 1)	A datatable containing the design chart name is returned to the calling procedure
		/// </para>
		/// </Script>
		/// </Doc>
		public DataTable Load(string name)
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			string mainSelectScript = getMainSelectScript();
			DataTable dataTable;
			// The name is quoted inside the SQL, so it goes through FormatStringForSave before it
			// is added to the string.
			mainSelectScript = mainSelectScript + handler.SQLSCRIPT_WHERE + FIELD_DESIGNCHARTNAME
				+ " = '" + commonFormatFunctions.FormatStringForSave(name) + "'";
			dataTable = handler.GetUserDataTable(mainSelectScript, TABLE_NAME);
			dataTable.TableName = TABLE_NAME;
			currentDataTable = dataTable;
			handler = null;
			commonFormatFunctions = null;
			return dataTable;
		}

		//Load
		/// <Doc>
		/// <Title> 
		/// Load DesignChart
		/// </Title>
		/// <Description>
		/// Gets the design chart information from an Xml file.
		/// </Description>
		/// <Return>
		/// A dataTable containing design chart information
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Load(true) 
		///// </code>
		///// <para>
		/// 1)	Dependant on Object.currentFilePath
		///	A)	datatable	Object.getChartDataTable(true)
		/// </para>
		/// </Script>
		/// </Doc>
		public DataTable Load(bool alertOfCorruptedFile)
		{
			DataTable dataTable;
			dataTable = getChartDataTable(alertOfCorruptedFile);
			dataTable.TableName = TABLE_NAME;
			currentDataTable = dataTable;
			return dataTable;
		}

		//PRIVATE								//Private Methods
		/// <Doc>
		/// <Title> 
		/// Get Main Select Script
		/// </Title>
		/// <Description>
		/// Gets the main script to run against the users database
		/// or design chart file.
		/// </Description>
		/// <Return>
		/// A string containing the main design chart script
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.getMainSelectScript() 
		///// </code>
		/// </Script>
		/// </Doc>
		private string getMainSelectScript()
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string mainSelectScript;
			// Every query returns the same column list. ISDELETED comes back as the literal false
			// under that alias, so a loaded row always reads not deleted, whatever the table
			// stores.
			mainSelectScript = handler.SQLSCRIPT_SELECT +
				FIELD_DESIGNCHARTID + handler.SQLSCRIPT_FIELDDELIMITER +
				FIELD_DESIGNCHARTNAME + handler.SQLSCRIPT_FIELDDELIMITER +
				FIELD_DESIGNCHARTPATTERNNAME + handler.SQLSCRIPT_FIELDDELIMITER +
				FIELD_DESIGNCHARTDESIGNEDBY + handler.SQLSCRIPT_FIELDDELIMITER +
				FIELD_DESIGNCHARTCOMPANY + handler.SQLSCRIPT_FIELDDELIMITER +
				FIELD_DESIGNCHARTCOPYRIGHT + handler.SQLSCRIPT_FIELDDELIMITER +
				FIELD_DESIGNCHARTIMAGEFILENAME + handler.SQLSCRIPT_FIELDDELIMITER +
				FIELD_DESIGNCHARTEMBEDDEDIMAGE + handler.SQLSCRIPT_FIELDDELIMITER +
				FIELD_DESIGNCHARTLASTUPDATED + handler.SQLSCRIPT_FIELDDELIMITER +
				FIELD_DESIGNCHARTNOTES + handler.SQLSCRIPT_FIELDDELIMITER +
				FIELD_DESIGNCHARTSORT + handler.SQLSCRIPT_FIELDDELIMITER +
				FIELD_DESIGNCHARTFILEPATH + handler.SQLSCRIPT_FIELDDELIMITER + "false" +
				handler.SQLSCRIPT_AS + FIELD_DESIGNCHARTISDELETED + " " +
				handler.SQLSCRIPT_FROM + TABLE_NAME + " ";
			handler = null;
			return mainSelectScript;
		}

		/// <Doc>
		/// <Title> 
		/// Get Chart DataTable
		/// </Title>
		/// <Description>
		/// Gets the design chart information from an Xml file.
		/// </Description>
		/// <Return>
		/// A dataTable containing design chart information
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.getChartDataTable() 
		///// </code>
		/// </Script>
		/// </Doc>
		private DataTable getChartDataTable()
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string mainSelectScript = getMainSelectScript();
			DataTable dataTable;
			string chartXML;
			// This filters on the current id even when it is 0, so with no id set the database
			// part may come back empty.
			mainSelectScript = mainSelectScript + handler.SQLSCRIPT_WHERE + FIELD_DESIGNCHARTID + " = " + currentChartID;
			dataTable = handler.GetUserDataTable(mainSelectScript, TABLE_NAME);

			// An empty string means no usable file. The database result is then returned
			// unchanged.
			chartXML = handler.GetChartXML(currentFilePath);
			if (chartXML != "")
			{
				// The database rows are cleared before parsing, so the file content wins
				// completely. Only the column schema from the query is kept.
				dataTable.Rows.Clear();
				dataTable = getChartDataTable(dataTable, chartXML);
			}
			dataTable.TableName = TABLE_NAME;
			handler = null;
			return dataTable;
		}

		//Get Chart DataTable
		/// <Doc>
		/// <Title> 
		/// Get Chart DataTable
		/// </Title>
		/// <Description>
		/// Gets the design chart information from an Xml file.
		/// </Description>
		/// <Return>
		/// A dataTable containing design chart information
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.getChartDataTable() 
		///// </code>
		/// </Script>
		/// </Doc>
		private DataTable getChartDataTable(bool alertOfCorruptedFile)
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string mainSelectScript = getMainSelectScript();
			DataTable dataTable;
			string chartXML;

			// With no id set, every design chart row is read. The file rows below are added to
			// those rows rather than replacing them.
			if (currentChartID != 0)
			{
				mainSelectScript = mainSelectScript + handler.SQLSCRIPT_WHERE + FIELD_DESIGNCHARTID + " = " + currentChartID;
			}
			dataTable = handler.GetUserDataTable(mainSelectScript, TABLE_NAME);
			// The flag is passed to the handler, which decides whether to tell the user the file
			// is corrupt.
			chartXML = handler.GetChartXML(currentFilePath, alertOfCorruptedFile);
			if (chartXML != "")
			{
				dataTable = getChartDataTable(dataTable, chartXML);
			}
			dataTable.TableName = TABLE_NAME;
			handler = null;
			return dataTable;
		}

		/// <Doc>
		/// <Title> 
		/// Get Chart DataTable
		/// </Title>
		/// <Description>
		/// Gets the design chart information from an Xml file.
		/// </Description>
		/// <Return>
		/// A dataTable containing design chart information
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.getChartDataTable(string chartXML, DataTable dataTable) 
		///// </code>
		///// <para>
		/// 1)	A datatable containing the design chart information is returned to the calling procedure.
		/// </para>
		/// </Script>
		/// </Doc>
		private DataTable getChartDataTable(DataTable dataTable, string chartXML)
		{
			// The same empty-string check as the callers, so an empty XML string returns the table
			// untouched.
			if (chartXML != "")
			{
				CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
				// A separate instance is used for the lookups below. Its own Load and
				// FindByFilePath then do not overwrite this object's currentDataTable.
				QuanoLix.easySuite.UpdateDAO.DesignCharts designChart = new DesignCharts();
				XmlDocument doc = new XmlDocument();
				// With no resolver, the parse does not fetch external DTDs or entities named in
				// the file.
				doc.XmlResolver = null;
				try
				{
					doc.LoadXml(chartXML);
				}
				catch (Exception)
				{
					//there was an error in the XML, most likely
					chartXML = repairXML(chartXML);

					try
					{
						doc.LoadXml(chartXML);
					}
					catch (Exception)
					{
						return dataTable;
					}
				}

				XmlNodeList nodes = doc.SelectNodes("//" + this.NODE_NAME);

				for (int i = 0; i < nodes.Count; i++)
				{
					XmlNode rootNode = nodes[i];
					DataRow row = dataTable.NewRow();

					int designchartid = 0;

					// A known path reuses the id of the database row already pointing at that
					// file. A missing or empty path asks a fresh instance for the next free id.
					if (currentFilePath != "" && currentFilePath != null)
					{
						// The helper instance has no cached table. This call therefore loads
						// through getChartDataTable(true) with the helper's own default state.
						DataRow searchDataRow = designChart.FindByFilePath(currentFilePath);
						if (searchDataRow != null)
						{
							designchartid = System.Convert.ToInt32(searchDataRow[designChart.FIELD_DESIGNCHARTID].ToString());
						}
					}
					else
					{
						DataTable searchDataTable = designChart.Load();
						designchartid = designChart.GetNextID(searchDataTable);
					}

					// Falls back to the next id based on this object's cached table. GetNextID
					// also accepts null and still checks the database maximum.
					if (designchartid == 0)
					{
						designchartid = this.GetNextID(currentDataTable);
					}

					// Each column is filled only if the query returned it. The loop therefore
					// works with partial schemas.
					if (dataTable.Columns.Contains(FIELD_DESIGNCHARTID))
					{
						row[FIELD_DESIGNCHARTID] = designchartid;
					}
					if (dataTable.Columns.Contains(FIELD_DESIGNCHARTNAME))
					{
						row[FIELD_DESIGNCHARTNAME] = commonFormatFunctions.FormatStringForDisplay(rootNode.Attributes[FIELD_DESIGNCHARTNAME].Value);
					}
					if (dataTable.Columns.Contains(FIELD_DESIGNCHARTPATTERNNAME))
					{
						row[FIELD_DESIGNCHARTPATTERNNAME] = commonFormatFunctions.FormatStringForDisplay(rootNode.Attributes[FIELD_DESIGNCHARTPATTERNNAME].Value);
					}
					if (dataTable.Columns.Contains(FIELD_DESIGNCHARTDESIGNEDBY))
					{
						row[FIELD_DESIGNCHARTDESIGNEDBY] = commonFormatFunctions.FormatStringForDisplay(rootNode.Attributes[FIELD_DESIGNCHARTDESIGNEDBY].Value);
					}
					if (dataTable.Columns.Contains(FIELD_DESIGNCHARTCOMPANY))
					{
						row[FIELD_DESIGNCHARTCOMPANY] = commonFormatFunctions.FormatStringForDisplay(rootNode.Attributes[FIELD_DESIGNCHARTCOMPANY].Value);
					}
					if (dataTable.Columns.Contains(FIELD_DESIGNCHARTCOPYRIGHT))
					{
						row[FIELD_DESIGNCHARTCOPYRIGHT] = commonFormatFunctions.FormatStringForDisplay(rootNode.Attributes[FIELD_DESIGNCHARTCOPYRIGHT].Value);
					}
					if (dataTable.Columns.Contains(FIELD_DESIGNCHARTNOTES))
					{
						row[FIELD_DESIGNCHARTNOTES] = commonFormatFunctions.FormatStringForDisplay(rootNode.Attributes[FIELD_DESIGNCHARTNOTES].Value);
					}
					// These optional attributes may be absent in older files. In that case the row
					// keeps DBNull for them.
					if (rootNode.Attributes[FIELD_DESIGNCHARTIMAGEFILENAME] != null)
					{
						if (dataTable.Columns.Contains(FIELD_DESIGNCHARTIMAGEFILENAME))
						{
							row[FIELD_DESIGNCHARTIMAGEFILENAME] = rootNode.Attributes[FIELD_DESIGNCHARTIMAGEFILENAME].Value;
						}
					}
					if (rootNode.Attributes[FIELD_DESIGNCHARTEMBEDDEDIMAGE] != null)
					{
						if (dataTable.Columns.Contains(FIELD_DESIGNCHARTEMBEDDEDIMAGE))
						{
							row[FIELD_DESIGNCHARTEMBEDDEDIMAGE] = rootNode.Attributes[FIELD_DESIGNCHARTEMBEDDEDIMAGE].Value;
						}
					}
					if (rootNode.Attributes[FIELD_DESIGNCHARTSORT] != null)
					{
						if (dataTable.Columns.Contains(FIELD_DESIGNCHARTSORT))
						{
							row[FIELD_DESIGNCHARTSORT] = rootNode.Attributes[FIELD_DESIGNCHARTSORT].Value;
						}
					}
					// The guard tests the SORT column, but the assignments below write FILEPATH.
					if (dataTable.Columns.Contains(FIELD_DESIGNCHARTSORT))
					{
						if (rootNode.Attributes[FIELD_DESIGNCHARTFILEPATH] != null)
						{
							row[FIELD_DESIGNCHARTFILEPATH] = commonFormatFunctions.FormatStringForDisplay(rootNode.Attributes[FIELD_DESIGNCHARTFILEPATH].Value);
							// An empty FILEPATH attribute, or a missing one, falls back to the
							// path the file was read from, so each row records where it came from.
							if (row[FIELD_DESIGNCHARTFILEPATH].ToString() == "")
							{
								row[FIELD_DESIGNCHARTFILEPATH] = commonFormatFunctions.FormatStringForDisplay(currentFilePath);
							}
						}
						else
						{
							row[FIELD_DESIGNCHARTFILEPATH] = commonFormatFunctions.FormatStringForDisplay(currentFilePath);
						}
					}
					dataTable.Rows.Add(row);
				}
				commonFormatFunctions = null;
				doc = null;
				nodes = null;
			}
			return dataTable;
		}

		//SAVE									//Save Methods
		//Save											//Overloaded Save
		/// <Doc>
		/// <Title> 
		/// Save DesignCharts
		/// </Title>
		/// <Description>
		/// Saves the design chart information in an Xml file.
		/// </Description>
		/// <Return>
		/// true if the save is successful, false if not (bool)
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Save() 
		///// </code>
		///// <para>
		/// 1)	true/false (bool)	Object.Save(true)
		/// </para>
		/// </Script>
		/// </Doc>
		public bool Save()
		{
			bool boolSaveSuccessful = false;
			// The parameterless Save writes both the database and the file.
			boolSaveSuccessful = Save(true);
			return boolSaveSuccessful;
		}

		/// <Doc>
		/// <Title> 
		/// Save DesignCharts
		/// </Title>
		/// <Description>
		/// Saves the design chart information in an Xml file and/or the 
		/// users database depending on the saveFile parameter.
		/// </Description>
		/// <Return>
		/// true if the save is successful, false if not (bool)
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Save(bool saveFile) 
		///// </code>
		///// <para>
		/// 1)	Dependant on Argument passed in as saveFile
		///	A)	if true
		///		1)	true/false (bool)	Object.SaveFile()
		/// </para>
		/// </Script>
		/// </Doc>
		public bool Save(bool saveFile)
		{
			bool boolSaveSuccessful = false;

			UserDesignCharts userDesignCharts = new UserDesignCharts();
			// The database save runs first. If saveFile is true, its result is overwritten by the
			// file save result, so only the last step decides the return value.
			boolSaveSuccessful = userDesignCharts.Save(currentDataTable);
			if (saveFile == true)
			{
				boolSaveSuccessful = SaveFile();
			}
			userDesignCharts = null;
			return boolSaveSuccessful;
		}

		/// <Doc>
		/// <Title> 
		/// Save DesignCharts File
		/// </Title>
		/// <Description>
		/// Saves the design chart information in an Xml file.
		/// </Description>
		/// <Return>
		/// true if the save is successful, false if not (bool)
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.SaveFile() 
		///// </code>
		///// <para>
		/// 1)	Creates the instance of the easySuiteUpdateDAO_Handler class.
		/// 2)	Creates the instance of the CommonFormatFunctions class.
		/// 3)	Creates the instance of the XmlDocument class.
		/// 4)	true/false (bool)	easySuiteUpdateDAO_Handler_Instance.GetChartXML(filePath)
		/// 5)	Dependant on The Value of chartXML
		///	A)	if than
		///		1)	Tell XmlDocument Instance to LoadXml(chartXML)
		///		2)	XmlNodeList	Tell XmlDocument Instance to SelectNodes("//CHART")
		///		3)	Iterate through each XmlNode of the XmlNodeList
		///		4)	Instance	Nothing
		///		5)	Dependant on The Number of Rows in currentDataTable
		///		A)	if than
		///			1)	currentDataTable.Rows[i]	DataRow
		///			2)	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTNAME].Value
		///				Tell CommonFormatFunctions Instance to FormatStringForSave(DataRow [FIELD_DESIGNCHARTNAME])
		///			3)	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTPATTERNNAME].Value
		///				Tell CommonFormatFunctions Instance to FormatStringForSave(DataRow [FIELD_DESIGNCHARTPATTERNNAME])
		///			4)	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTDESIGNEDBY].Value
		///				Tell CommonFormatFunctions Instance to FormatStringForSave(DataRow [FIELD_DESIGNCHARTDESIGNEDBY])
		///			5)	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTCOMPANY].Value
		///				Tell CommonFormatFunctions Instance to FormatStringForSave(DataRow [FIELD_DESIGNCHARTCOMPANY])
		///			6)	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTCOPYRIGHT].Value
		///				Tell CommonFormatFunctions Instance to FormatStringForSave(DataRow [FIELD_DESIGNCHARTCOPYRIGHT])
		///			7)	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTNOTES].Value
		///				Tell CommonFormatFunctions Instance to FormatStringForSave(DataRow [FIELD_DESIGNCHARTNOTES])
		///			8)	Nothing	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTIMAGEFILENAME]
		///				Dependant on 
		///				A)	if than
		///					1)	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTIMAGEFILENAME].Value
		///						Tell CommonFormatFunctions Instance to FormatStringForSave(DataRow [FIELD_DESIGNCHARTIMAGEFILENAME])
		///				B)	if else
		///					1)	XmlNodeList	Tell Object to appendAttribute(XmlDocument,XmlNodeList,FIELD_DESIGNCHARTIMAGEFILENAME,Tell CommonFormatFunctions Instance to FormatStringForSave(DataRow [FIELD_DESIGNCHARTIMAGEFILENAME]))
		///			9)	Nothing	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTEMBEDDEDIMAGE]
		///				Dependant on 
		///				A)	if than
		///					1)	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTEMBEDDEDIMAGE].Value
		///						DataRow [FIELD_DESIGNCHARTEMBEDDEDIMAGE]
		///				B)	if else
		///					1)	XmlNodeList	Tell Object to appendAttribute(XmlDocument,XmlNodeList,FIELD_DESIGNCHARTEMBEDDEDIMAGE,DataRow [FIELD_DESIGNCHARTEMBEDDEDIMAGE])
		///			10)	Nothing	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTSORT]
		///				Dependant on 
		///				A)	if than
		///					1)	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTSORT].Value
		///						DataRow [FIELD_DESIGNCHARTSORT]
		///				B)	if else
		///					1)	XmlNodeList	Tell Object to appendAttribute(XmlDocument,XmlNodeList,FIELD_DESIGNCHARTSORT,DataRow [FIELD_DESIGNCHARTSORT])
		///			11)	Nothing	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTFILEPATH]
		///				Dependant on 
		///				A)	if than
		///					1)	Tell XmlNode Instance to Attributes[FIELD_DESIGNCHARTFILEPATH].Value
		///						Tell CommonFormatFunctions Instance to FormatStringForSave(DataRow [FIELD_DESIGNCHARTFILEPATH])
		///				B)	if else
		///					1)	XmlNodeList	Tell Object to appendAttribute(XmlDocument,XmlNodeList,FIELD_DESIGNCHARTFILEPATH,Tell CommonFormatFunctions Instance to FormatStringForSave(DataRow [FIELD_DESIGNCHARTFILEPATH]))
		///		6)	Instance	Nothing
		///		7)	Instance	Nothing
		///	B)	if than
		///		1)	A DataTable	currentDataTable Object Is Equal To Nothing
		///		2)	DataRow	currentDataTable.Rows[0]
		///		3)	Dependant
		///		A)	if than
		///			1)	DataRow	currentDataTable.Rows[0]
		///		B)	if else
		///			1)	DataRow	currentDataTable.NewRow()
		///			2)	True	set True
		///		4)	String	aray.ToString()
		///		5)	Instance	Nothing
		///		6)	Dependant on Current DataTable Contains FIELD_DESIGNCHARTNAME
		///		A)	if than
		///			1)	String + String
		///			2)	String + String
		///			3)	String + String
		///			4)	String + String
		///			5)	String + String
		///			6)	String + String
		///			7)	String + String
		///			8)	String + String
		///			9)	String + String
		///			10)	String + String
		///			11)	String + String
		///			12)	String Constant
		///			13)	String + String
		///			14)	String + String
		///			15)	String Constant
		///			16)	String + String
		///	6)	true/false (bool)	easySuiteUpdateDAO_Handler_Instance.SaveFile(filePath,designChartXML)
		///	7)	Instance	Nothing
		///	8)	Instance	Nothing
		///	9)	return
		// DesignChart</code>
		/// </Script>
		/// </Doc>
		public bool SaveFile()
		{
			bool boolSaveSuccessful = false;
			DataRow dataRow = null;
			bool booladded = false;
			easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			// The existing file content decides between the two branches. Non-empty content means
			// the nodes are updated in place; empty content means a new document is built from the
			// first row.
			string chartXML = easySuiteUpdateDAO_Handler.GetChartXML(currentFilePath);
			string designChartXML = "";

			if (chartXML != "")
			{
				// get the existing node
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				// This load has no repair fallback, unlike loading. A file that fails to parse
				// throws out of SaveFile.
				doc.LoadXml(chartXML);
				XmlNodeList nodes = doc.SelectNodes("//" + this.NODE_NAME);

				for (int i = 0; i < nodes.Count; i++)
				{
					XmlNode rootNode = nodes[i];

					// Node i is paired with row i by position. The table therefore needs at least
					// as many rows as the file has CHART elements.
					if (currentDataTable.Rows.Count > 0)
					{
						dataRow = currentDataTable.Rows[i];
						rootNode.Attributes[FIELD_DESIGNCHARTNAME].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTNAME].ToString());
						rootNode.Attributes[FIELD_DESIGNCHARTPATTERNNAME].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTPATTERNNAME].ToString());
						rootNode.Attributes[FIELD_DESIGNCHARTDESIGNEDBY].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTDESIGNEDBY].ToString());
						rootNode.Attributes[FIELD_DESIGNCHARTCOMPANY].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTCOMPANY].ToString());
						rootNode.Attributes[FIELD_DESIGNCHARTCOPYRIGHT].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTCOPYRIGHT].ToString());
						rootNode.Attributes[FIELD_DESIGNCHARTNOTES].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTNOTES].ToString());
						// A missing optional attribute is added rather than set. appendAttribute
						// puts it, with the row's value, on the chart nodes that lack it; a later
						// node takes its own row's value when its turn comes.
						if (rootNode.Attributes[FIELD_DESIGNCHARTIMAGEFILENAME] == null)
						{
							nodes = appendAttribute(doc, nodes, FIELD_DESIGNCHARTIMAGEFILENAME, commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString()));
						}
						else
						{
							rootNode.Attributes[FIELD_DESIGNCHARTIMAGEFILENAME].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString());
						}
						if (rootNode.Attributes[FIELD_DESIGNCHARTEMBEDDEDIMAGE] == null)
						{
							nodes = appendAttribute(doc, nodes, FIELD_DESIGNCHARTEMBEDDEDIMAGE, dataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString());
						}
						else
						{
							// The embedded image and sort values are copied as they are, without
							// FormatStringForSave, unlike the text fields above.
							rootNode.Attributes[FIELD_DESIGNCHARTEMBEDDEDIMAGE].Value = dataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString();
						}
						if (rootNode.Attributes[FIELD_DESIGNCHARTSORT] == null)
						{
							nodes = appendAttribute(doc, nodes, FIELD_DESIGNCHARTSORT, dataRow[FIELD_DESIGNCHARTSORT].ToString());
						}
						else
						{
							rootNode.Attributes[FIELD_DESIGNCHARTSORT].Value = dataRow[FIELD_DESIGNCHARTSORT].ToString();
						}
						if (rootNode.Attributes[FIELD_DESIGNCHARTFILEPATH] == null)
						{
							nodes = appendAttribute(doc, nodes, FIELD_DESIGNCHARTFILEPATH, commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTFILEPATH].ToString()));
						}
						else
						{
							rootNode.Attributes[FIELD_DESIGNCHARTFILEPATH].Value = commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTFILEPATH].ToString());
						}
					}
				}
				// OuterXml holds the whole document, so any other nodes in the file survive the
				// rewrite.
				designChartXML = doc.OuterXml;
				doc = null;
				nodes = null;
			}
			else
			{
				//No Existing Node
				if (currentDataTable != null)
				{
					if (currentDataTable.Rows.Count > 0)
					{
						dataRow = currentDataTable.Rows[0];
					}
					else
					{
						// With an empty table, a blank row supplies the values. That row is added
						// to the table only after the XML is built.
						dataRow = currentDataTable.NewRow();
						booladded = true;
					}
					// The XML is built by string concatenation with single-quoted attributes. This
					// is why the text fields go through FormatStringForSave.
					designChartXML = designChartXML + ("<" + PLURAL_NODE_NAME + "> ");
					designChartXML = designChartXML + ("<" + NODE_NAME + " ");
					if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTNAME))
					{
						designChartXML = designChartXML + (FIELD_DESIGNCHARTNAME + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTNAME].ToString()) + "' ");
					}
					if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTPATTERNNAME))
					{
						designChartXML = designChartXML + (FIELD_DESIGNCHARTPATTERNNAME + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTPATTERNNAME].ToString()) + "' ");
					}
					if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTDESIGNEDBY))
					{
						designChartXML = designChartXML + (FIELD_DESIGNCHARTDESIGNEDBY + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTDESIGNEDBY].ToString()) + "' ");
					}
					if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTCOMPANY))
					{
						designChartXML = designChartXML + (FIELD_DESIGNCHARTCOMPANY + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTCOMPANY].ToString()) + "' ");
					}
					if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTCOPYRIGHT))
					{
						designChartXML = designChartXML + (FIELD_DESIGNCHARTCOPYRIGHT + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTCOPYRIGHT].ToString()) + "' ");
					}
					if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTNOTES))
					{
						designChartXML = designChartXML + (FIELD_DESIGNCHARTNOTES + "='" + commonFormatFunctions.FormatStringForSave(dataRow[FIELD_DESIGNCHARTNOTES].ToString()) + "' ");
					}
					if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTIMAGEFILENAME))
					{
						// The image file name, embedded image, sort and file path are written
						// unformatted in this branch. A quote in any of them ends up inside the
						// attribute as it is.
						designChartXML = designChartXML + (FIELD_DESIGNCHARTIMAGEFILENAME + "='" + dataRow[FIELD_DESIGNCHARTIMAGEFILENAME].ToString() + "' ");
					}
					if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTEMBEDDEDIMAGE))
					{
						designChartXML = designChartXML + (FIELD_DESIGNCHARTEMBEDDEDIMAGE + "='" + dataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString() + "' ");
					}
					if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTSORT))
					{
						designChartXML = designChartXML + (FIELD_DESIGNCHARTSORT + "='" + dataRow[FIELD_DESIGNCHARTSORT].ToString() + "' ");
					}
					if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTFILEPATH))
					{
						designChartXML = designChartXML + (FIELD_DESIGNCHARTFILEPATH + "='" + dataRow[FIELD_DESIGNCHARTFILEPATH].ToString() + "' ");
					}
					designChartXML += " />";
					designChartXML = designChartXML + ("</" + PLURAL_NODE_NAME + "> ");
					// The blank row joins the table only after the markup has been built from it.
					if (booladded)
					{
						currentDataTable.Rows.Add(dataRow);
					}
				}
			}
			// write the string to the xml file.
			boolSaveSuccessful = easySuiteUpdateDAO_Handler.SaveFile(currentFilePath, designChartXML);
			easySuiteUpdateDAO_Handler = null;
			commonFormatFunctions = null;
			return boolSaveSuccessful;
		}

		/// <Doc>
		/// <Title> 
		/// Save DesignChart
		/// </Title>
		/// <Description>
		/// Saves the design chart information in the users database depending on the 
		/// saveFile parameter.
		/// </Description>
		/// <Return>
		/// true if the save is successful, false if not (bool)
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Save(DataTable dataTable, bool saveFile) 
		///// </code>
		///// <para>
		/// 1)	true/false (bool)	Object.currentDataTable
		/// 2)	true/false (bool)	Object.Save(saveFile)
		/// </para>
		/// </Script>
		/// </Doc>
		public bool Save(DataTable dataTable, bool saveFile)
		{
			bool boolSaveSuccessful = false;
			// Whatever table the caller passes becomes the cached table that Save writes.
			currentDataTable = dataTable;
			boolSaveSuccessful = Save(saveFile);
			return boolSaveSuccessful;
		}

		/// <Doc>
		/// <Title> 
		/// Save DesignChart
		/// </Title>
		/// <Description>
		/// Saves the design chart information in the users database and an Xml file.
		/// </Description>
		/// <Return>
		/// true if the save is successful, false if not (bool)
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Save(DataTable dataTable) 
		///// </code>
		///// <para>
		/// 1)	true/false (bool)	Object.currentDataTable
		/// 2)	true/false (bool)	Object.Save(true)
		/// </para>
		/// </Script>
		/// </Doc>
		public bool Save(DataTable dataTable)
		{
			bool boolSaveSuccessful = false;
			currentDataTable = dataTable;
			boolSaveSuccessful = Save(true);
			return boolSaveSuccessful;
		}

		/// <Doc>
		/// <Title> 
		/// Append XML Attribute
		/// </Title>
		/// <Description>
		/// Returns a nodeList appending the attribute name/value pair passed
		/// in the function signature to each node where the attribute does not exist.
		/// </Description>
		/// <Return>
		/// XmlNodeList
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.appendAttribute(XmlDocument doc, XmlNodeList nodeList, string strAttributeName, string strValue) 
		///// </code>
		///// <para>
		/// 1)	Set System.Xml.XmlAttribute DataControl to it's value
		/// 2)	Dependant on Doc Object Is Not Equal To Nothing
		/// A)	if than
		///		1)	Iterate through each XmlNode of the nodeList
		///	1)	Dependant on XmlNode.Attributes(strAttributeName) Object Is Equal To Nothing
		///		1)	XmlNode.Attributes()
		///		2)	System.Xml.XmlAttributeCollection.Append(DataControl.Clone())
		/// </para>
		/// </Script>
		/// </Doc>
		public XmlNodeList appendAttribute(XmlDocument doc, XmlNodeList nodeList, string strAttributeName, string strValue)
		{
			// The attribute is created before the null check on doc, so a null doc throws here.
			XmlAttribute itmAttribute = doc.CreateAttribute(strAttributeName);
			itmAttribute.Value = strValue;

			if (doc != null)
			{
				foreach (XmlNode node in nodeList)
				{
					// The attribute goes on each node in nodeList that lacks it, not on the
					// CHARTS root. The list is returned with those nodes changed.
					if (node.Attributes[strAttributeName] == null)
					{
						node.Attributes.Append((XmlAttribute)itmAttribute.Clone());
					}
				}
			}

			return nodeList;
		}

		//FIND									//Find Methods							
		//Find											//Overloaded Public Find.
		/// <Doc>
		/// <Title> 
		/// Find DesignChart
		/// </Title>
		/// <Description>
		/// Finds the design chart information contained in the 
		/// passed design chart id, and returns a datarow.
		/// </Description>
		/// <Return>
		/// A datarow containing the design chart information.
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Find(DataTable dataTable, int id) 
		///// </code>
		///// <para>
		/// 1)	true/false (bool)	Object.currentDataTable
		/// 2)	true/false (bool)	Object.Find(id)
		/// 3)	DataRow		The Selected DataRow
		/// </para>
		/// </Script>
		/// </Doc>
		public DataRow Find(DataTable dataTable, int id)
		{
			DataRow DataRow;
			// Replacing the cached table means later calls on this instance search the caller's
			// table.
			currentDataTable = dataTable;
			DataRow = Find(id);
			return DataRow;
		}

		/// <Doc>
		/// <Title> 
		/// Find DesignChart
		/// </Title>
		/// <Description>
		/// Finds the design chart information contained in the 
		/// passed design chart id, and returns a datarow.
		/// </Description>
		/// <Return>
		/// A datarow containing the design chart information.
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Find(int id) 
		///// </code>
		///// <para>
		/// 1)	Set the datarow to nothing.
		/// 2)	Dependant on the currentDataTable = nothing.
		/// 	a)	if true
		/// 	1)	The currentDataTable = Object.Load(id)
		/// 3)	Dependant on the currentDataTable contains the field id
		/// 	a)	if true
		/// 	1)	Select the datarow[] whose field = id
		/// 	a)	if true
		/// 	1)	set the datarow = the first datarow[0]
		/// 4)	Return the selected datarow
		/// </para>
		/// </Script>
		/// </Doc>
		public DataRow Find(int id)
		{
			DataRow DataRow = null;

			// The lazy load only happens when no table is cached. A cached table from an earlier
			// call is searched as it stands, even if it does not hold this id.
			if (currentDataTable == null)					// Load the datatable 
			{												// dependant on if the
				currentDataTable = Load(id);			    // currentDataTable is	
			}												// set or not.

			if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTID))
			{
				// Convert lets the filter work whether the id column is typed as text or as a
				// number. Only the first match is returned.
				DataRow[] selectedRows = currentDataTable.Select("Convert(" + FIELD_DESIGNCHARTID + ", 'System.Int32') = " + id);
				if (selectedRows.Length > 0)
				{
					DataRow = selectedRows[0];
				}
			}
			return DataRow;
		}

		//Find											//Overloaded Find
		/// <Doc>
		/// <Title> 
		/// Find DesignChart
		/// </Title>
		/// <Description>
		/// Finds the design chart information contained in the 
		/// passed design chart name, and returns a datarow.
		/// </Description>
		/// <Return>
		/// A datarow containing the design chart information
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Find(DataTable dataTable, string name) 
		///// </code>
		///// <para>
		/// 1)	true/false (bool)	Object.currentDataTable
		/// 2)	true/false (bool)	Object.Find(name)
		/// 3)	DataRow		The Selected DataRow
		/// </para>
		/// </Script>
		/// </Doc>
		public DataRow Find(DataTable dataTable, string name)
		{
			DataRow DataRow;
			currentDataTable = dataTable;
			DataRow = Find(name);
			return DataRow;
		}

		/// <Doc>
		/// <Title> 
		/// Find DesignChart
		/// </Title>
		/// <Description>
		/// Finds the design chart information contained in the 
		/// passed design chart name, and returns a datarow.
		/// </Description>
		/// <Return>
		/// A datarow containing the design chart information
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Find(string name) 
		///// </code>
		///// <para>
		/// 1)	Set the datarow to nothing.
		/// 2)	Dependant on the currentDataTable = nothing.
		/// a)	if true
		/// 1)	The currentDataTable = Object.Load()
		/// 3)	Dependant on the currentDataTable contains the field name
		/// a)	if true
		/// 1)	Select the datarow[] whose field = name
		/// a)	if true
		/// 1)	set the datarow = the first datarow[0]
		/// 4)	Return the selected datarow
		/// </para>
		/// </Script>
		/// </Doc>
		public DataRow Find(string name)
		{
			DataRow DataRow = null;

			if (currentDataTable == null)					// Load the datatable 
			{												// dependant on if the
				// Unlike Find(int), this loads through the file-based Load, which depends on
				// currentChartID and currentFilePath.
				currentDataTable = Load();			        // currentDataTable is	
			}												// set or not.

			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			DataRow = handler.Find(currentDataTable, name, FIELD_DESIGNCHARTNAME);
			handler = null;
			return DataRow;
		}

		/// <Doc>
		/// <Title> 
		/// Find DesignChart
		/// </Title>
		/// <Description>
		/// </Description>
		/// <Return>
		/// A datarow containing the design chart information
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.FindByFilePath(DataTable dataTable, string filepath) 
		///// </code>
		///// <para>
		/// 1)	true/false (bool)	Object.currentDataTable
		/// 2)	true/false (bool)	Object.FindByFilePath(filepath)
		/// 3)	DataRow		The Selected DataRow
		/// </para>
		/// </Script>
		/// </Doc>
		public DataRow FindByFilePath(DataTable dataTable, string filepath)
		{
			DataRow DataRow;
			currentDataTable = dataTable;
			DataRow = FindByFilePath(filepath);
			return DataRow;
		}

		/// <Doc>
		/// <Title> 
		/// Find DesignChart
		/// </Title>
		/// <Description>
		/// Finds the design chart information contained in the 
		/// passed design chart filepath, and returns a datarow.
		/// </Description>
		/// <Return>
		/// A datarow containing the design chart information
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.FindByFilePath(string filepath) 
		///// </code>
		///// <para>
		/// 1)	true/false (bool)	Object.FindByFilePath(filepath,true)
		/// 2)	True/False (bool)	isDeleted
		/// 3)	DataRow		The Selected DataRow
		/// </para>
		/// </Script>
		/// </Doc>
		public DataRow FindByFilePath(string filepath)
		{
			DataRow DataRow = null;
			// Defaults to alerting the user if the file turns out to be corrupt during the lazy
			// load.
			DataRow = FindByFilePath(filepath, true);
			return DataRow;
		}

		/// <Doc>
		/// <Title> 
		/// FindByFilePath
		/// </Title>
		/// <Description>
		/// </Description>
		/// <Return>
		/// A datarow containing design chart information.
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.FindByFilePath(string filepath, bool alertOfCorruptedFile) 
		///// </code>
		///// <para>
		/// 1)	Set DataRow = nothing
		/// 2)	Dependant on Object.currentDataTable = nothing
		///	A)	if true
		///		1)	currentDataTable = Object.Load(alertOfCorruptedFile)
		/// 3)	Instance of CommonFormatFunctions
		/// 4)	string	CommonFormatFunctions.FormatStringForSave(filepath)
		/// 5)	Nothing	Nothing
		/// 6)	Dependant on currentDataTable contains FIELD_DESIGNCHARTFILEPATH
		///	A)	if true
		///		1)	DataRow[]	currentDataTable.Select("FIELD_DESIGNCHARTFILEPATH = '" + commonFormatFunctions + "'")
		///		2)	Dependant on the length of the selected rows is greater than 0.
		///	A)	if true
		///		1)	DataRow = the first datarow (row[0])
		/// 7) return
		// FindByFilePath</code>
		/// </Script>
		/// </Doc>
		public DataRow FindByFilePath(string filepath, bool alertOfCorruptedFile)
		{
			DataRow DataRow = null;

			if (currentDataTable == null)					// Load the datatable 
			{												// dependant on if the
				currentDataTable = Load(alertOfCorruptedFile);			        // currentDataTable is	
			}												// set or not.
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			// The path is formatted the same way as on save, so the filter compares stored values
			// with stored values.
			string filepath1 = commonFormatFunctions.FormatStringForSave(filepath);
			commonFormatFunctions = null;
			if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTFILEPATH))
			{
				// The formatted path is placed between single quotes in a DataTable filter
				// expression. The first match is returned, or null if none.
				DataRow[] selectedRows = currentDataTable.Select(FIELD_DESIGNCHARTFILEPATH + " = '" + filepath1 + "'");
				if (selectedRows.Length > 0)
				{
					DataRow = selectedRows[0];
				}
			}
			return DataRow;
		}

		//ADD									//Add Methods
		//Add											//Overloaded Add
		/// <Doc>
		/// <Title> 
		/// Add DesignChart
		/// </Title>
		/// <Description>
		/// Adds the design chart information contained in the parameters
		/// and returns a boolean true or false depending on if the update
		/// was successful or not.
		/// </Description>
		/// <Return>
		/// A boolean of true or false based on the success of the update.
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Add(DataTable dataTable, ...) 
		///// </code>
		///// <para>
		/// 1)	true/false (bool)	Object.currentDataTable
		/// 2)	true/false (bool)	Object.Add(...)
		/// </para>
		/// </Script>
		/// </Doc>
		public bool Add(DataTable dataTable, string name, string patternname, string designedby, string company, string copyright, string imagefilename, string embeddedimage,
			DateTime lastupdated, string notes, string sort, string filepath)
		{
			bool boolAddSuccessful = false;
			// The row is added to the caller's table, which becomes the cached table.
			currentDataTable = dataTable;
			boolAddSuccessful = Add(name, patternname, designedby, company, copyright, imagefilename, embeddedimage, lastupdated, notes, sort, filepath);
			return boolAddSuccessful;
		}

		/// <Doc>
		/// <Title> 
		/// Add DesignChart
		/// </Title>
		/// <Description>
		/// Adds the design chart information contained in the parameters
		/// and returns a boolean true or false depending on if the update
		/// was successful or not.
		/// </Description>
		/// <Return>
		/// A boolean of true or false based on the success of the update.
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Add(string name, string patternname, string designedby, string company, string copyright, string imagefilename,
		///// string embeddedimage, string notes, string sort, string filepath) 
		///// </code>
		///// <para>
		/// 1)	This method adds a new row containing the parameters contained in the
		///		argument passed to the function signature.
		/// 2)	Dependant on the value of the currentDataTable (that it has a value)
		///	A)	if it has no columns
		///		1)	Instance of CommonFormFunctions
		///		2)	String	CommonFormFunctions.MsgBox(null,"Your user database is not updated. ...","User Database Not Updated")
		///	B)	if else
		///		1)	Instance of DataRow
		///		2)	Dependant on the currentDataTable.
		///	A)	if Has It's Columns
		///		1)	int DataRow[FIELD_DESIGNCHARTID] + int currentDataTable
		///		2)	String DataRow[FIELD_DESIGNCHARTNAME] + String Name Parameter Passed
		///		3)	String DataRow[FIELD_DESIGNCHARTPATTERNNAME] + String PATTERNNAME Parameter Passed
		///		4)	String DataRow[FIELD_DESIGNCHARTDESIGNEDBY] + String DESIGNEDBY Parameter Passed
		///		5)	String DataRow[FIELD_DESIGNCHARTCOMPANY] + String COMPANY Parameter Passed
		///		6)	String DataRow[FIELD_DESIGNCHARTCOPYRIGHT] + String COPYRIGHT Parameter Passed
		///		7)	String DataRow[FIELD_DESIGNCHARTIMAGEFILENAME] + String IMAGEFILENAME Parameter Passed
		///		8)	String DataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE] + String EMBEDDEDIMAGE Parameter Passed
		///		9)	String DataRow[FIELD_DESIGNCHARTNOTES] + String NOTES Parameter Passed
		///		10)	String DataRow[FIELD_DESIGNCHARTSORT] + String SORT Parameter Passed
		///		11)	String DataRow[FIELD_DESIGNCHARTFILEPATH] + String FILEPATH Parameter Passed
		///		12)	String DataRow[FIELD_DESIGNCHARTISDELETED] + False (bool)
		///		13)	Dependant on 
		///	A)	if Currentdatatable.Rows.Add(DataRow)
		///		1)	true (bool)	Success (bool)
		///	B)	else (ERROR CASE)
		///		1)	false (bool)	Success (bool)
		/// 13) Return Success (bool)
		// Add</code>
		/// </Script>
		/// </Doc>
		public bool Add(string name, string patternname, string designedby, string company, string copyright, string imagefilename, string embeddedimage,
			DateTime lastupdated, string notes, string sort, string filepath)
		{
			bool boolAddSuccessful = false;

			// With no cached table, nothing is added and the method returns false with no message.
			if (currentDataTable != null)
			{
				DataRow DataRow = currentDataTable.NewRow();
				// No columns means the schema query returned nothing usable. The user is told to
				// run the update program, and the new row is discarded.
				if (currentDataTable.Columns.Count == 0)
				{
					string strMsg = "Your user database is not updated.  Please manually run the update program. " +
						"You can find instructions on the website at http://www.sample-vendor.example/HowTo/howto.asp.";
					string strTitle = "User Database Not Updated";
					CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
					commonFormFunctions.MsgBox((IWin32Window)null, strMsg, strTitle);
					commonFormFunctions = null;
					return false;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTID))
				{
					// The id comes from GetNextID, which also checks the database. Rows added one
					// after another get increasing ids only because each new row is in the table
					// before the next call.
					DataRow[FIELD_DESIGNCHARTID] = GetNextID(currentDataTable);
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTNAME))
				{
					DataRow[FIELD_DESIGNCHARTNAME] = name;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTPATTERNNAME))
				{
					DataRow[FIELD_DESIGNCHARTPATTERNNAME] = patternname;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTDESIGNEDBY))
				{
					DataRow[FIELD_DESIGNCHARTDESIGNEDBY] = designedby;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTCOMPANY))
				{
					DataRow[FIELD_DESIGNCHARTCOMPANY] = company;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTCOPYRIGHT))
				{
					DataRow[FIELD_DESIGNCHARTCOPYRIGHT] = copyright;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTIMAGEFILENAME))
				{
					DataRow[FIELD_DESIGNCHARTIMAGEFILENAME] = imagefilename;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTEMBEDDEDIMAGE))
				{
					DataRow[FIELD_DESIGNCHARTEMBEDDEDIMAGE] = embeddedimage;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTLASTUPDATED))
				{
					DataRow[FIELD_DESIGNCHARTLASTUPDATED] = lastupdated;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTNOTES))
				{
					DataRow[FIELD_DESIGNCHARTNOTES] = notes;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTSORT))
				{
					DataRow[FIELD_DESIGNCHARTSORT] = sort;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTFILEPATH))
				{
					DataRow[FIELD_DESIGNCHARTFILEPATH] = filepath;
				}
				if (currentDataTable.Columns.Contains(FIELD_DESIGNCHARTISDELETED))
				{
					// New rows always start as not deleted.
					DataRow[FIELD_DESIGNCHARTISDELETED] = false;
				}

				try
				{
					// Rows.Add raises on constraint or type violations. The exception becomes a
					// false return.
					currentDataTable.Rows.Add(DataRow);
					boolAddSuccessful = true;
				}
				catch (Exception)
				{
					boolAddSuccessful = false;
				}
			}
			return boolAddSuccessful;
		}

		//CHANGE								//Change Methods
		//Change										//Overloaded Change
		/// <Doc>
		/// <Title> 
		/// Change DesignChart
		/// </Title>
		/// <Description>
		/// Updates the design chart information contained in the parameters.
		/// </Description>
		/// <Return>
		/// A boolean of true or false based on the success of the update.
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Change(DataTable dataTable, int id, ...) 
		///// </code>
		///// <para>
		/// 1)	true/false (bool)	Object.currentDataTable
		/// 2)	true/false (bool)	Object.Change(...)
		/// </para>
		/// </Script>
		/// </Doc>
		public bool Change(DataTable dataTable, int id, string name, string patternname, string designedby, string company, string copyright, string imagefilename,
			string embeddedimage, DateTime lastupdated, string notes, string sort, string filepath)
		{
			bool boolChangeSuccessful = false;
			// Change and Remove edit the row inside this table. Nothing is persisted until Save is
			// called.
			currentDataTable = dataTable;
			boolChangeSuccessful = Change(id, name, patternname, designedby, company, copyright, imagefilename, embeddedimage, lastupdated, notes, sort, filepath);
			return boolChangeSuccessful;
		}

		/// <Doc>
		/// <Title> 
		/// Change DesignChart
		/// </Title>
		/// <Description>
		/// Updates the design chart information contained in the parentheses.
		/// </Description>
		/// <Return>
		/// A boolean of true or false based on the success of the update.
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Change(int id, string name, string patternname, string designedby, string company, string copyright, string imagefilename,
		///// string embeddedimage, string notes, string sort, string filepath) 
		///// </code>
		///// <para>
		/// 1)	Instance of DataRow.
		/// 2)	true/false (bool)	Object.Find(id)
		/// 3)	Dependant on if the DataRow value is not null.
		///	A)	if Has a Value
		///		1)	Instance of easySuiteUpdateDAO_Handler.
		///		2)	true/false (bool)	easySuiteUpdateDAO_Handler.SetField(currentDataTable,DataRow,FIELD_DESIGNCHARTNAME,name)
		///		3)	true/false (bool)	easySuiteUpdateDAO_Handler.SetField(currentDataTable,DataRow,FIELD_DESIGNCHARTPATTERNNAME,patname)
		///		4)	true/false (bool)	easySuiteUpdateDAO_Handler.SetField(currentDataTable,DataRow,FIELD_DESIGNCHARTDESIGNEDBY,desby)
		///		5)	true/false (bool)	easySuiteUpdateDAO_Handler.SetField(currentDataTable,DataRow,FIELD_DESIGNCHARTCOMPANY,comp)
		///		6)	true/false (bool)	easySuiteUpdateDAO_Handler.SetField(currentDataTable,DataRow,FIELD_DESIGNCHARTCOPYRIGHT,copy)
		///		7)	true/false (bool)	easySuiteUpdateDAO_Handler.SetField(currentDataTable,DataRow,FIELD_DESIGNCHARTIMAGEFILENAME,imagefn)
		///		8)	true/false (bool)	easySuiteUpdateDAO_Handler.SetField(currentDataTable,DataRow,FIELD_DESIGNCHARTEMBEDDEDIMAGE,embedimage)
		///		9)	true/false (bool)	easySuiteUpdateDAO_Handler.SetField(currentDataTable,DataRow,FIELD_DESIGNCHARTNOTES,notes)
		///		10)	true/false (bool)	easySuiteUpdateDAO_Handler.SetField(currentDataTable,DataRow,FIELD_DESIGNCHARTSORT,sort)
		///		11)	true/false (bool)	easySuiteUpdateDAO_Handler.SetField(currentDataTable,DataRow,FIELD_DESIGNCHARTFILEPATH,fpath)
		///		12)	Instance	Nothing
		///		13)	Instance	Nothing
		/// 4) Return Success (bool)
		// Change</code>
		/// </Script>
		/// </Doc>
		public bool Change(int id, string name, string patternname, string designedby, string company, string copyright, string imagefilename,
			string embeddedimage, DateTime lastupdated, string notes, string sort, string filepath)
		{
			bool boolChangeSuccessful = false;
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			// Find loads from the database by id only when no table is cached.
			DataRow DataRow = Find(id);
			if (DataRow != null)
			{
				easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();
				// The fields are set in sequence and the chain stops at the first failure. Fields
				// before the failure stay changed in the row.
				boolChangeSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTNAME, name);
				if (boolChangeSuccessful)
				{
					boolChangeSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTPATTERNNAME, patternname);
				}
				if (boolChangeSuccessful)
				{
					boolChangeSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTDESIGNEDBY, designedby);
				}
				if (boolChangeSuccessful)
				{
					boolChangeSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTCOMPANY, company);
				}
				if (boolChangeSuccessful)
				{
					boolChangeSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTCOPYRIGHT, copyright);
				}
				if (boolChangeSuccessful)
				{
					// Only the image file name goes through FormatStringForSave here. The other
					// fields are stored as passed.
					boolChangeSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTIMAGEFILENAME, commonFormatFunctions.FormatStringForSave(imagefilename));
				}
				if (boolChangeSuccessful)
				{
					boolChangeSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTEMBEDDEDIMAGE, embeddedimage);
				}
				if (boolChangeSuccessful)
				{
					boolChangeSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTLASTUPDATED, (object)lastupdated);
				}
				if (boolChangeSuccessful)
				{
					boolChangeSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTNOTES, notes);
				}
				if (boolChangeSuccessful)
				{
					boolChangeSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTSORT, sort);
				}
				if (boolChangeSuccessful)
				{
					boolChangeSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTFILEPATH, filepath);
				}
				easySuiteUpdateDAO_Handler = null;
				commonFormatFunctions = null;
			}
			return boolChangeSuccessful;
		}

		//REMOVE								//Remove Methods
		//Remove										//Overloaded Remove
		/// <Doc>
		/// <Title> 
		/// Remove Design Chart
		/// </Title>
		/// <Description>
		/// Removes the design chart information contained in the passed 
		/// design chart id, and returns a boolean true or false 
		/// depending on if the remove was successful or not.
		/// </Description>
		/// <Return>
		/// A boolean of true or false based on the success of the remove.
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Remove(DataTable dataTable, int id)
		///// </code>
		///// <para>
		/// 1)	true/false (bool)	Object.currentDataTable
		/// 2)	true/false (bool)	Object.Remove(id)
		/// </para>
		// Remove</code>
		/// </Script>
		/// </Doc>
		public bool Remove(DataTable dataTable, int id)
		{
			bool boolRemoveSuccessful = false;
			currentDataTable = dataTable;
			boolRemoveSuccessful = Remove(id);
			return boolRemoveSuccessful;
		}

		/// <Doc>
		/// <Title> 
		/// Remove Design Chart
		/// </Title>
		/// <Description>
		/// Removes the design chart information contained in the passed 
		/// design chart id, and returns a boolean true or false 
		/// depending on if the remove was successful or not.
		/// </Description>
		/// <Return>
		/// A boolean of true or false based on the success of the remove.
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Remove(int id) 
		///// </code>
		///// <para>
		/// 1)	Instance of DataRow.
		/// 2)	true/false (bool)	Object.Find(id)
		/// 3)	Dependant on if the DataRow value is not null.
		///	A)	if Has a Value
		///		1)	Instance of easySuiteUpdateDAO_Handler.
		///		2)	true/false (bool) easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTISDELETED, true)
		///		3)	Instance	Nothing
		/// 4) Return Success (bool)
		// Remove</code>
		/// </Script>
		/// </Doc>
		public bool Remove(int id)
		{
			bool boolRemoveSuccessful = false;
			DataRow DataRow = Find(id);
			if (DataRow != null)
			{
				easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();
				// Removing only marks the row deleted. The row stays in the table. Note that loads
				// always return ISDELETED as false.
				boolRemoveSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTISDELETED, (object)true);
				easySuiteUpdateDAO_Handler = null;
			}
			return boolRemoveSuccessful;
		}

		//Remove										//Overloaded Remove
		/// <Doc>
		/// <Title> 
		/// Remove Design Chart
		/// </Title>
		/// <Description>
		/// Removes the design chart information contained in the passed 
		/// design chart name, and returns a boolean true or false 
		/// depending on if the remove was successful or not.
		/// </Description>
		/// <Return>
		/// A boolean of true or false based on the success of the remove.
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Remove(DataTable dataTable, string name) 
		///// </code>
		///// <para>
		/// 1)	true/false (bool)	Object.currentDataTable
		/// 2)	true/false (bool)	Object.Remove(name)
		/// </para>
		/// </Script>
		/// </Doc>
		public bool Remove(DataTable dataTable, string name)
		{
			bool boolRemoveSuccessful = false;
			currentDataTable = dataTable;
			boolRemoveSuccessful = Remove(name);
			return boolRemoveSuccessful;
		}

		/// <Doc>
		/// <Title> 
		/// Remove Design Chart
		/// </Title>
		/// <Description>
		/// Removes the design chart information contained in the passed 
		/// design chart name, and returns a boolean true or false 
		/// depending on if the remove was successful or not.
		/// </Description>
		/// <Return>
		/// A boolean of true or false based on the success of the remove.
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.Remove(string name) 
		///// </code>
		///// <para>
		/// 1)	Instance of DataRow.
		/// 2)	true/false (bool)	Object.Find(name)
		/// 3)	Dependant on if the DataRow value is not null.
		///	A)	if Has a Value
		///		1)	Instance of easySuiteUpdateDAO_Handler.
		///		2)	true/false (bool) easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTISDELETED, true)
		///		3)	Instance	Nothing
		/// 4) Return Success (bool)
		// Remove</code>
		/// </Script>
		/// </Doc>
		public bool Remove(string name)
		{
			bool boolRemoveSuccessful = false;
			// Find(string) delegates matching to the handler, so whether the name match ignores
			// case depends on the handler.
			DataRow DataRow = Find(name);
			if (DataRow != null)
			{
				easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();
				boolRemoveSuccessful = easySuiteUpdateDAO_Handler.SetField(currentDataTable, DataRow, FIELD_DESIGNCHARTISDELETED, (object)true);
				easySuiteUpdateDAO_Handler = null;
			}
			return boolRemoveSuccessful;
		}

		//GetNextID								//GetNextID Method
		/// <Doc>
		/// <Title> 
		/// GetNextID
		/// </Title>
		/// <Description>
		/// Returns the next unique id for a given dataTable.
		/// </Description>
		/// <Return>
		/// int
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.GetNextID(DataTable currentDataTable) 
		///// </code>
		///// <para>
		/// 1)	Set returnID value to 0
		/// 2)	Dependant on currentDataTable not equal to nothing
		///	A)	if true
		///		1)	rownum 	foreach (DataRow rownum In currentDataTable.Rows)
		///				Dependant on (rownum.Item(FIELD_DESIGNCHARTID)) IsNot Equal To Nothing
		///			A)	if True
		///				1)	Integer to 0
		///				2)	Instance of Convert with System.Convert system
		///				3)	int System.Convert.ToInt32(rownum.Item(FIELD_DESIGNCHARTID)) If there is a value in the row
		///				4)	int returnID.Max((System.Convert.ToInt32(rownum.Item(FIELD_DESIGNCHARTID))), returnID) max 
		///	B)	returns
		///		1)	returnID
		/// </para>
		/// </Script>
		/// </Doc>
		public int GetNextID(DataTable currentDataTable)
		{
			// Returns one more than the largest id found in either the given table or the
			// database, never less than 500001. For example, table max 12 and database max 500010
			// give 500011. An empty table with an empty database gives 500001.
			int returnID = 0;
			int NumFound;
			if (currentDataTable != null)
			{
				foreach (DataRow rownum in currentDataTable.Rows)
				{
					NumFound = 0;
					// Empty ids, including DBNull, which prints as an empty string, count as 0. A
					// non-numeric id throws in ToInt32.
					if (rownum[FIELD_DESIGNCHARTID].ToString() != "")
					{
						NumFound = System.Convert.ToInt32(rownum[FIELD_DESIGNCHARTID].ToString());
					}
					returnID = Math.Max((NumFound), returnID);
				}
			}

			// Ids are kept above 500000 even when both sources are lower.
			if (returnID < 500000)
			{
				returnID = 500000;
			}

			int maxNumber = 0;
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string script = "SELECT MAX(" + FIELD_DESIGNCHARTID + ") AS MAXDESIGNCHARTID FROM " + TABLE_NAME;
			// The database maximum is checked too, so rows saved elsewhere but missing from the
			// in-memory table are not reused.
			DataTable cleanDataTable = handler.GetUserDataTable(script, TABLE_NAME);
			if (cleanDataTable != null)
			{
				if (cleanDataTable.Rows.Count > 0)
				{
					NumFound = 0;
					// MAX over an empty table gives NULL, which prints as an empty string and is
					// treated as 0.
					if (cleanDataTable.Rows[0]["MAXDESIGNCHARTID"].ToString() != "")
					{
						NumFound = System.Convert.ToInt32(cleanDataTable.Rows[0]["MAXDESIGNCHARTID"].ToString());
					}
					maxNumber = (NumFound);
				}
			}

			if (maxNumber < 500000)
			{
				maxNumber = 500000;
			}
			if (maxNumber > returnID)
			{
				returnID = maxNumber;
			}

			// Adding 1 to int.MaxValue would wrap to a negative number, because the code is not
			// checked.
			int NextID = returnID + 1;
			return NextID;
		}

		//OTHER											//OTHER Functions for this Class
		private string repairXML(string chartXML)
		{
			string returnXML = chartXML;
			QuanoLix.easySuite.UpdateDAO.DesignCharts designChart = new DesignCharts();

			// Each call handles the value that sits between one attribute and the next, in the
			// order the attributes appear when written. The order of these calls follows that
			// attribute order.
			returnXML = replaceSpecialCharacters(returnXML, designChart.FIELD_DESIGNCHARTNAME, designChart.FIELD_DESIGNCHARTPATTERNNAME);
			returnXML = replaceSpecialCharacters(returnXML, designChart.FIELD_DESIGNCHARTPATTERNNAME, designChart.FIELD_DESIGNCHARTDESIGNEDBY);
			returnXML = replaceSpecialCharacters(returnXML, designChart.FIELD_DESIGNCHARTDESIGNEDBY, designChart.FIELD_DESIGNCHARTCOMPANY);
			returnXML = replaceSpecialCharacters(returnXML, designChart.FIELD_DESIGNCHARTCOMPANY, designChart.FIELD_DESIGNCHARTCOPYRIGHT);
			returnXML = replaceSpecialCharacters(returnXML, designChart.FIELD_DESIGNCHARTCOPYRIGHT, designChart.FIELD_DESIGNCHARTNOTES);
			returnXML = replaceSpecialCharacters(returnXML, designChart.FIELD_DESIGNCHARTNOTES, designChart.FIELD_DESIGNCHARTIMAGEFILENAME);
			returnXML = replaceSpecialCharacters(returnXML, designChart.FIELD_DESIGNCHARTIMAGEFILENAME, designChart.FIELD_DESIGNCHARTEMBEDDEDIMAGE);

			designChart = null;

			return returnXML;
		}

		/// <Doc>
		/// <Title> 
		/// replaceSpecialCharacters
		/// </Title>
		/// <Description>
		/// </Description>
		/// <Return>
		/// </Return>
		/// <Script>
		///// <code>
		///// Object.replaceSpecialCharacters(string chartXML, string firstFieldName, string secondFieldName) 
		///// </code>
		///// <para>
		/// 1)	string = chartXML
		/// 2)	instance of DesignCharts
		/// 3)	string = "="
		/// 4)	string = " "
		/// 5)	string = "'"
		/// 6)	string = "apos;"
		/// 7)	string = "&amp;"
		/// 8)	string = "amp;"
		/// 9)	string = "&"
		/// 10)	string = "amp;"
		/// 11)	int firstLocation = chartXML.IndexOf(firstFieldName) + firstFieldName.Length + equal.Length + singlequote.Length
		/// 12)	int secondLocation = chartXML.IndexOf(secondFieldName) - space.Length - singlequote.Length
		///		if firstLocation < chartXML.Length 
		///	A)	if true
		///		1) string found = chartXML.Substring(firstLocation, secondLocation - firstLocation);
		///		if found.IndexOf(singlequote) <> -1
		///	B)	if true
		///		1)	chartXML = chartXML.Replace(firstFieldName + equal + singlequote + found +
		///			singlequote,
		///			firstFieldName + equal + singlequote + found.Replace(singlequote, apos) + singlequote);
		///		if found.IndexOf(ampersand) <> -1
		///	C)	if True
		///		1)	chartXML = chartXML.Replace(firstFieldName + equal + singlequote + found +
		///			singlequote, firstFieldName + equal + singlequote + found.Replace(ampersand, amp) + singlequote);
		///		if found.IndexOf(ampersandalone) <> -1
		///	D)	if True
		///		1)	chartXML = chartXML.Replace(firstFieldName + equal + singlequote + found + singlequote,
		///			firstFieldName + equal + singlequote + found.Replace(ampersandalone, ampamp) + singlequote);
		///	13) return
		// replaceSpecialCharacters</code>
		/// </Script>
		/// </Doc>
		private string replaceSpecialCharacters(string chartXML, string firstFieldName, string secondFieldName)
		{
			string returnedChartXML = chartXML;
			QuanoLix.easySuite.UpdateDAO.DesignCharts designChart = new DesignCharts();

			string equal = "=";
			string space = " ";
			string singlequote = "'";
			string apos = "apos;";
			string ampersand = "&amp;";
			string amp = "amp;";
			string ampersandalone = "&";
			string ampamp = "amp;";

			// The value starts right after NAME=' and ends before the space and quote that precede
			// the next attribute. For "CHARTNAME='A&B' PATTERNNAME=", the start is 0+9+1+1=11, the
			// end is 16-1-1=14, and the value found is "A&B". A missing first name gives IndexOf
			// -1, so the start is computed from -1.
			int firstLocation = returnedChartXML.IndexOf(firstFieldName) + firstFieldName.Length + equal.Length + singlequote.Length;
			int secondLocation = returnedChartXML.IndexOf(secondFieldName) - space.Length - singlequote.Length;
			// Only the start is bounds-checked. An end before the start makes Substring throw, and
			// that exception reaches the caller's catch.
			if (firstLocation < returnedChartXML.Length)
			{
				string found = returnedChartXML.Substring(firstLocation, secondLocation - firstLocation);
				if (found.IndexOf(singlequote) != (-1))
				{
					// Each Replace searches for the original value. If an earlier replacement has
					// already changed that text, a later one finds no match.
					returnedChartXML = returnedChartXML.Replace(firstFieldName + equal + singlequote + found +
						singlequote,
						firstFieldName + equal + singlequote + found.Replace(singlequote, apos) + singlequote);
				}
				// The already-escaped form is checked before the bare ampersand. Both checks see
				// the same found value.
				if (found.IndexOf(ampersand) != (-1))
				{
					returnedChartXML = returnedChartXML.Replace(firstFieldName + equal + singlequote + found +
						singlequote, firstFieldName + equal + singlequote + found.Replace(ampersand, amp) + singlequote);
				}
				if (found.IndexOf(ampersandalone) != (-1))
				{
					returnedChartXML = returnedChartXML.Replace(firstFieldName + equal + singlequote + found + singlequote,
						firstFieldName + equal + singlequote + found.Replace(ampersandalone, ampamp) + singlequote);
				}
			}
			designChart = null;
			return returnedChartXML;
		}
	}
}
