/*
 * Rewrites a user data XML string in three passes, driven by conversion tables that are loaded
 * once from an upgrade configuration file. Attributes are renamed by plain text substitution, then
 * added to and removed from the nodes that currentXPath selects. The configuration is read into
 * the shared dataSet on first use. Each table's rows are filtered by a FILETYPE column matching
 * the integer value of the FileType enum. AddFields and RemoveFields need currentXPath to be set
 * by the caller first.
 */
using System;
using System.Data;
using System.Xml;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;

namespace QuanoLix.easySuite.Controllers.UserDataConvertController
{
	public class UserDataConvertManager
	{
		private readonly string MODULENAME = "UserDataConvertManager.cs"; 
		public ErrorLogger errorLogger = new ErrorLogger();
		
		public int currentModuleID = 0;
		public DataSet dataSet = new DataSet("UserDataFile");
		public bool configFileLoaded = false;
		public string categoryXML ="";
		public string userCategoryXML =""; 
		public string currentXPath ="";
		private string dashDelimiter = "-";
		private char[] charDashDelimiter;
		private readonly string TABLE_NAME_REPLACEFIELDNAMES = "REPLACEFIELDNAME";
		private readonly string TABLE_NAME_ADDNEWFIELDS = "ADDNEWFIELD";
		private readonly string TABLE_NAME_REMOVEOLDFIELDS = "REMOVEOLDFIELD";
		private readonly string FIELD_OLDFIELDNAME = "OLDFIELDNAME";
		private readonly string FIELD_NEWFIELDNAME = "NEWFIELDNAME";
		private readonly string FIELD_NEWFIELDVALUE = "NEWFIELDVALUE"; 

		public int errorCode = 0;
		public string errorMessage = "";

		/// <summary>
		/// These integer values are what the FILETYPE column is compared against; for example,
		/// Thread selects rows whose FILETYPE is 4.
		/// </summary>
		public enum FileType : int
		{
			Inventory = 0,
			Favorites = 1,
			Manufacturer = 2,
			Brand = 3,
			Thread = 4,
			ThreadSet = 5,
			ThreadSetThread = 6,
			Category = 7,
			CategoryItem = 8,
			Column = 9,
			License=10,
			Preferences = 11,
			UserPreferences = 12
		}


		public UserDataConvertManager()
		{
			charDashDelimiter = dashDelimiter.ToCharArray();
		}

		public UserDataConvertManager(int moduleid)
		{
			currentModuleID = moduleid;
			charDashDelimiter = dashDelimiter.ToCharArray();
		}

		/// <summary>
		/// Renames run before additions and removals, so removal rows must name attributes as they
		/// read after renaming.
		/// </summary>
		public string ConvertUserDataFile(FileType fileType, string fileText)
		{
			bool result = false;
			string resultXml = fileText;	
			result = loadConfigFile();
			int iType = (int)Enum.Parse(typeof(FileType) ,fileType.ToString()); 

			resultXml = ReplaceFieldNames(fileType, resultXml);
			resultXml = AddFields(fileType, resultXml);
			resultXml = RemoveFields(fileType, resultXml);


			return resultXml;
		}


		public string ReplaceFieldNames(FileType fileType, string fileText)
		{
			string resultXml = fileText;	
			
			// The configuration is loaded here if the data set has no tables, so this method also
			// works when called on its own.
			if (dataSet.Tables.Count == 0) 
			{
				loadConfigFile();
			}			

			int iType = (int)Enum.Parse(typeof(FileType) ,fileType.ToString()); 

			// FILETYPE is converted to Int32 because columns inferred by ReadXml hold strings. For
			// Category the filter reads "Convert(FILETYPE, 'System.Int32') = 7".
			string sFilter = "Convert(FILETYPE, 'System.Int32') = " + iType;
			string sSort = ""; 

			if (dataSet != null)
			{
				if (dataSet.Tables[TABLE_NAME_REPLACEFIELDNAMES] != null)
				{


					DataView tableView = new DataView(dataSet.Tables[TABLE_NAME_REPLACEFIELDNAMES], 
						sFilter, 
						sSort, 
						DataViewRowState.CurrentRows);

					for(int i=0; i<tableView.Count; i++)
					{
						// Only text of the form space, name, "=" is matched, so a row qty→quantity
						// turns ` qty="3"` into ` quantity="3"` but leaves `xqty=` alone. Every
						// occurrence in the whole string is replaced, on any element.
						resultXml = resultXml.Replace(" " + tableView[i][FIELD_OLDFIELDNAME].ToString() + "=", " " + tableView[i][FIELD_NEWFIELDNAME].ToString() + "=");
					}

				}
			}

			return resultXml;


		}


		/// <summary>
		/// This method does not load the configuration itself. With no ADDNEWFIELD table loaded,
		/// the text comes back unchanged.
		/// </summary>
		public string AddFields(FileType fileType, string fileText)
		{
			string resultXml = fileText;	
			int iType = (int)Enum.Parse(typeof(FileType) ,fileType.ToString()); 
			string sFilter = "Convert(FILETYPE, 'System.Int32') = " + iType;
			string sSort = ""; 

			if (dataSet != null)
			{
				if (dataSet.Tables[TABLE_NAME_ADDNEWFIELDS] != null)
				{


					DataView tableView = new DataView(dataSet.Tables[TABLE_NAME_ADDNEWFIELDS], 
						sFilter, 
						sSort, 
						DataViewRowState.CurrentRows);

					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;

					xmlDoc.LoadXml(resultXml);						
					XmlNodeList nodeList = xmlDoc.SelectNodes(currentXPath);

					if (nodeList.Count > 0)
					{
						for(int i=0; i<tableView.Count; i++)
						{
							nodeList = AppendAttribute(nodeList, tableView[i][FIELD_NEWFIELDNAME].ToString(), tableView[i][FIELD_NEWFIELDVALUE].ToString());
						}
						// Only the parent of the first matched node is serialized, so the result
						// is that element and its descendants rather than the whole document. With
						// no match, the input text is returned as is.
						resultXml = nodeList[0].ParentNode.OuterXml;
					}


				}
			}

			return resultXml;


		}


		/// <summary>
		/// Rows are looked up by OLDFIELDNAME, and each named attribute is stripped from every node
		/// that currentXPath selects. The result is shaped the same way as in AddFields.
		/// </summary>
		public string RemoveFields(FileType fileType, string fileText)
		{
			string resultXml = fileText;
			int iType = (int)Enum.Parse(typeof(FileType) ,fileType.ToString()); 
			string sFilter = "Convert(FILETYPE, 'System.Int32') = " + iType;
			string sSort = ""; 

			if (dataSet != null)
			{
				if (dataSet.Tables[TABLE_NAME_REMOVEOLDFIELDS] != null)
				{


					DataView tableView = new DataView(dataSet.Tables[TABLE_NAME_REMOVEOLDFIELDS], 
						sFilter, 
						sSort, 
						DataViewRowState.CurrentRows);

					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;

					xmlDoc.LoadXml(resultXml);						
					XmlNodeList nodeList = xmlDoc.SelectNodes(currentXPath);

					if (nodeList != null)
					{
						if (nodeList.Count > 0)
						{
							for(int i=0; i<tableView.Count; i++)
							{
								nodeList = RemoveAttribute(nodeList, tableView[i][FIELD_OLDFIELDNAME].ToString());
							}
							resultXml = nodeList[0].ParentNode.OuterXml;
						}
					}


				}
			}

			return resultXml;


		}


		/// <summary>
		/// One attribute is built from the owner document and a clone is appended to each node,
		/// since a single attribute node can belong to only one element. The list must hold at
		/// least one node, because its first entry supplies the document.
		/// </summary>
		public XmlNodeList AppendAttribute(XmlNodeList nodeList, string attributeName, string value)
		{
			if (nodeList != null)
			{
				XmlDocument xmlDocument = nodeList[0].ParentNode.OwnerDocument;

				if (xmlDocument != null)
				{
    
					XmlAttribute attribute = xmlDocument.CreateAttribute(attributeName);

					if (attribute != null) 
					{
						attribute.Value = value;
        
						if (xmlDocument.DocumentElement != null)
						{
							// The attribute goes onto each matched node. Appending an attribute with
							// a name the node already has replaces the existing one.
							for (int i = 0; i < nodeList.Count; i++)
							{
								XmlAttributeCollection attributes = nodeList[i].Attributes;
								if (attributes != null)
								{
									attributes.Append((XmlAttribute)attribute.Clone());
								}
							}
						}
					}
				}
			}

			return nodeList;
		}

		public XmlNodeList RemoveAttribute(XmlNodeList nodeList, string attributeName)
		{
			if (nodeList != null)
			{
				for (int i = 0; i < nodeList.Count; i++)
				{
					// The attribute is looked up by name separately on each node, so nodes that
					// lack it are handled one by one.
					XmlAttribute attribute = nodeList[i].Attributes[attributeName];
					nodeList[i].Attributes.Remove(attribute);
				}
			}

			return nodeList;
		}


		/// <summary>
		/// The flag is set even when the file text is empty, so a missing file is never retried on
		/// later calls. The method returns true in every case.
		/// </summary>
		private bool loadConfigFile()
		{
			bool result = false;

			if (configFileLoaded == false)
			{
				UpdateDAO.Config_System config= new Config_System();
				result = config.Load();

				string baseDir = AppDomain.CurrentDomain.BaseDirectory;
				string fileName = config.File_UpgradeConfig;
				// The path joins the application base directory and the configured file name with
				// a backslash, and the file is read unencrypted.
				string fileXML = this.OpenFile(baseDir + "\\" + fileName, false);

				// reload the data set from the file
				if (fileXML != "")
				{
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.LoadXml(fileXML);
					XmlNodeReader nodeReader = new XmlNodeReader(doc);
					// ReadXml fills dataSet with one table per repeated element, such as
					// REPLACEFIELDNAME. AcceptChanges then marks the loaded rows as unchanged.
					dataSet.ReadXml(nodeReader);
					dataSet.AcceptChanges();
					doc = null;
					nodeReader = null;
				}

				configFileLoaded = true;

				config = null;
			}

			result = true;
			
			return result;
		}


		/// <summary>
		/// A thin wrapper that passes its arguments straight to FileFunctions.OpenFile.
		/// </summary>
		public string OpenFile(string filePath, bool encrypted)
		{
			IOFunctions.FileFunctions fileFunctions = new IOFunctions.FileFunctions();
			string fileXml = fileFunctions.OpenFile(filePath, encrypted, true);
			fileFunctions = null;
			return fileXml;
		}

		public bool SaveFile(string filePath, string xmlText, bool encrypted)
		{
			IOFunctions.FileFunctions fileFunctions = new IOFunctions.FileFunctions();
			bool result = fileFunctions.SaveFile(filePath, xmlText, encrypted);
			fileFunctions = null;
			return result;
		}

 		

	}
}
