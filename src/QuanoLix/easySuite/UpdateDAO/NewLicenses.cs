/*
 * Builds and edits an in-memory table of license records, filling it from an encrypted XML string
 * read from the registry. Each load asks the update handler for the LICENSE table through a stored
 * procedure, then builds a registry key name by encrypting the configured license file name joined
 * with the first user's name. It decrypts that key's value and adds one row per matching LICENSE
 * element. Add, Change, Find, FindByModule and GetNextID all share currentDataTable, loading it
 * first when it is null or has no columns and no rows. Save passes the table to UserLicenses.Save,
 * and IsExpired judges a license by its service agreement package and activation date.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Xml;
using QuanoLix.easySuite.IOFunctions.EncryptDecrypt;
using QuanoLix.easySuite.DALController;
using QuanoLix.easySuite.Controllers.IOFunctions;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// State shared across calls: currentDataTable is the working table every lookup and edit uses,
    /// nextID caches the ID from GetNextID, and usersDataTable caches the user list that supplies
    /// the name mixed into the encrypted key and file names.
    /// </summary>
    public class NewLicenses
	{
		// Table Name
		public readonly string TABLE_NAME = "LICENSE";
		public readonly string PLURAL_TABLE_NAME = "LICENSES";
	
		// Table Fields
		public readonly string FIELD_LICENSEID = "LICENSEID";
		public readonly string FIELD_LICENSEMODULEID = "MODULEID";
		public readonly string FIELD_LICENSEPRODUCTACTIVATIONKEY = "PRODUCTACTIVATIONKEY";
		public readonly string FIELD_LICENSEPRODUCTACTIVATIONDATE = "PRODUCTACTIVATIONDATE";
		public readonly string FIELD_LICENSEPRODUCTCONFIRMATIONCODE = "PRODUCTCONFIRMATIONCODE";
		public readonly string FIELD_LICENSEEDITIONPACKAGE = "EDITIONPACKAGE";
		public readonly string FIELD_LICENSEEDITIONACTIVATIONKEY = "EDITIONACTIVATIONKEY";
		public readonly string FIELD_LICENSEEDITIONACTIVATIONDATE = "EDITIONACTIVATIONDATE";
		public readonly string FIELD_LICENSEEDITIONCONFIRMATIONCODE = "EDITIONCONFIRMATIONCODE";
		public readonly string FIELD_LICENSEEDITIONUPGRADEPACKAGE = "EDITIONUPGRADEPACKAGE";
		public readonly string FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY = "EDITIONUPGRADEACTIVATIONKEY";
		public readonly string FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE = "EDITIONUPGRADEACTIVATIONDATE";
		public readonly string FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE = "EDITIONUPGRADECONFIRMATIONCODE";
		public readonly string FIELD_LICENSESERVICEAGREEMENTPACKAGE = "SERVICEAGREEMENTPACKAGE";
		public readonly string FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY = "SERVICEAGREEMENTACTIVATIONKEY";
		public readonly string FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE = "SERVICEAGREEMENTACTIVATIONDATE";
		public readonly string FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE = "SERVICEAGREEMENTCONFIRMATIONCODE";
		public readonly string FIELD_LICENSESPECIALEDITIONNAME = "SPECIALEDITIONNAME";
		public readonly string FIELD_LICENSESPECIALEDITIONIDLIST = "SPECIALEDITIONIDLIST";

		public readonly string FIELD_LICENSEISDELETED = "LICENSEISDELETED";

		/// <summary>
		/// Stored procedure names passed to the update handler: SP_SELECT_ALL takes no parameters,
		/// SP_SELECT takes the license ID parameter and SP_SELECT_BYMODULE takes the module ID
		/// parameter.
		/// </summary>
		public readonly string SP_SELECT = "LICENSE_SELECT";
		public readonly string SP_SELECT_ALL = "LICENSE_SELECT_ALL";
		public readonly string SP_SELECT_BYMODULE = "LICENSE_SELECT_BYMODULE";

        // Table Fields' indexes
		public readonly int LICENSEID_INDEX = 0;
		/// <summary>
		/// Of these indexes only LICENSEID_INDEX is read in this class, as slot 0 of the
		/// one-element parameter arrays built in Load(int) and LoadByModule.
		/// </summary>
		public readonly int LICENSEMODULEID_INDEX = 1;
		public readonly int LICENSEPRODUCTACTIVATIONKEY_INDEX = 2;
		public readonly int LICENSEPRODUCTACTIVATIONDATE_INDEX = 3;
		public readonly int LICENSEPRODUCTCONFIRMATIONCODE_INDEX = 4;
		public readonly int LICENSEEDITIONPACKAGE_INDEX = 5;
		public readonly int LICENSEEDITIONACTIVATIONKEY_INDEX = 6;
		public readonly int LICENSEEDITIONACTIVATIONDATE_INDEX = 7;
		public readonly int LICENSEEDITIONCONFIRMATIONCODE_INDEX = 8;
		public readonly int LICENSEEDITIONUPGRADEPACKAGE_INDEX = 9;
		public readonly int LICENSEEDITIONUPGRADEACTIVATIONKEY_INDEX = 10;
		public readonly int LICENSEEDITIONUPGRADEACTIVATIONDATE_INDEX = 11;
		public readonly int LICENSEEDITIONUPGRADECONFIRMATIONCODE_INDEX = 12;
		public readonly int LICENSESERVICEAGREEMENTPACKAGE_INDEX = 13;
		public readonly int LICENSESERVICEAGREEMENTACTIVATIONKEY_INDEX = 14;
		public readonly int LICENSESERVICEAGREEMENTACTIVATIONDATE_INDEX = 15;
		public readonly int LICENSESERVICEAGREEMENTCONFIRMATIONCODE_INDEX = 16;
		public readonly int LICENSESPECIALEDITIONNAME_INDEX = 17;
		public readonly int LICENSESPECIALEDITIONIDLIST_INDEX = 18;


		public readonly int LICENSEISDELETED_INDEX = 19;

        // Parameter Names
		public readonly string LICENSEID_PARAMETERNAME = "@LicenseID";
		public readonly string LICENSEMODULEID_PARAMETERNAME = "@LicenseModuleID";
		public readonly string LICENSEPRODUCTACTIVATIONKEY_PARAMETERNAME = "@LicenseProductActivationKey";
		public readonly string LICENSEPRODUCTACTIVATIONDATE_PARAMETERNAME = "@LicenseProductActivationDate";
		public readonly string LICENSEPRODUCTCONFIRMATIONCODE_PARAMETERNAME = "@LicenseProductConfirmationCode";
		public readonly string LICENSEEDITIONPACKAGE_PARAMETERNAME = "@LicenseEditionPackage";
		public readonly string LICENSEEDITIONACTIVATIONKEY_PARAMETERNAME = "@LicenseEditionActivationKey";
		public readonly string LICENSEEDITIONACTIVATIONDATE_PARAMETERNAME = "@LicenseEditionActivationDate";
		public readonly string LICENSEEDITIONCONFIRMATIONCODE_PARAMETERNAME = "@LicenseEditionConfirmationCode";
		public readonly string LICENSEEDITIONUPGRADEPACKAGE_PARAMETERNAME = "@LicenseEditionUpgradePackage";
		public readonly string LICENSEEDITIONUPGRADEACTIVATIONKEY_PARAMETERNAME = "@LicenseEditionUpgradeActivationKey";
		public readonly string LICENSEEDITIONUPGRADEACTIVATIONDATE_PARAMETERNAME = "@LicenseEditionUpgradeActivationDate";
		public readonly string LICENSEEDITIONUPGRADECONFIRMATIONCODE_PARAMETERNAME = "@LicenseEditionUpgradeConfirmationCode";
		public readonly string LICENSESERVICEAGREEMENTPACKAGE_PARAMETERNAME = "@LicenseServiceAgreementPackage";
		public readonly string LICENSESERVICEAGREEMENTACTIVATIONKEY_PARAMETERNAME = "@LicenseServiceAgreementActivationKey";
		public readonly string LICENSESERVICEAGREEMENTACTIVATIONDATE_PARAMETERNAME = "@LicenseServiceAgreementActivationDate";
		public readonly string LICENSESERVICEAGREEMENTCONFIRMATIONCODE_PARAMETERNAME = "@LicenseServiceAgreementConfirmationCode";
		public readonly string LICENSESPECIALEDITIONNAME_PARAMETERNAME = "@LicenseSpecialEditionName";
		public readonly string LICENSESPECIALEDITIONIDLIST_PARAMETERNAME = "@LicenseSpecialEditionIDList";

		public readonly string LICENSEISDELETED_PARAMETERNAME = "@LicenseIsDeleted";


        /// <summary>
        /// Sentinel passed to getDataTable by the parameterless Load to mean every LICENSE element
        /// is taken, with no module filter.
        /// </summary>
        private int unspecificID = 999999999;
		/// <summary>
		/// Zero means GetNextID has not yet computed a value; any other value is returned as is by
		/// later calls.
		/// </summary>
		private int nextID = 0;

		/// <summary>
		/// Working table shared by Add, Change, Find, FindByModule, GetNextID and Save; the
		/// overloads that take a DataTable replace it before working.
		/// </summary>
		public System.Data.DataTable currentDataTable = null;

		public Config_System config_System = null;
		/// <summary>
		/// Cached user table; getUserName loads it through Users.Load only while it is null, so
		/// passing it to the constructor avoids that load.
		/// </summary>
		public System.Data.DataTable usersDataTable;

		public NewLicenses()
		{
		}

		/// <summary>
		/// Supplying the configuration here keeps GetFilePath and GetDefaultKeyName from creating
		/// and loading their own Config_System.
		/// </summary>
		public NewLicenses(Config_System config_system)
		{
			this.config_System = config_system;
		}

		/// <summary>
		/// Supplying both the configuration and the users table avoids both lazy loads done later
		/// by GetDefaultKeyName and getUserName.
		/// </summary>
		public NewLicenses(Config_System config_system, System.Data.DataTable usersdatatable)
		{
			this.config_System = config_system;
			usersDataTable = usersdatatable;
		}

		/// <summary>
		/// Loads every license: the stored procedure supplies the table, then every LICENSE element
		/// from the decrypted registry value is appended, and the result becomes currentDataTable.
		/// </summary>
		public System.Data.DataTable Load()
		{
			easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();
            
			// The key chain runs in three steps: config file name to encrypted key name, a second
			// pass through GetKeyName, then registry read and decrypt; an empty key name or
			// registry value gives an empty XML string and no added rows.
			string defaultKeyName = GetDefaultKeyName();
			string keyName = GetKeyName(defaultKeyName);
			string keyValue = GetKeyValue(keyName);

			// Called with a null parameter array because the select-all procedure takes no
			// parameters.
			System.Data.DataTable dataTable = updateDAO_Handler.GetSystemDataTable(SP_SELECT_ALL, null, this.TABLE_NAME);

			if (dataTable != null)
			{
				dataTable.TableName = this.TABLE_NAME;
			}

			// Passing unspecificID makes getDataTable add a row for every LICENSE element,
			// regardless of module.
			dataTable = getDataTable(dataTable, keyValue, unspecificID);
			if (dataTable != null)
			{
				this.currentDataTable = dataTable;
				// AcceptChanges marks the rows just added from XML as Unchanged, so RowState only
				// reflects edits made after loading.
				this.currentDataTable.AcceptChanges();
			}

			updateDAO_Handler = null;
            return dataTable;
		}

		/// <summary>
		/// Selects through SP_SELECT with the given ID, but the XML rows added afterwards are those
		/// whose MODULEID attribute equals that same value, since getDataTable compares its id
		/// argument with MODULEID.
		/// </summary>
		public System.Data.DataTable Load(int id)
		{
			easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();
			
			string defaultKeyName = GetDefaultKeyName();
			string keyName = GetKeyName(defaultKeyName);
			string keyValue = GetKeyValue(keyName);

			// Set Parameters
			OleDbParameter[] updateDbParameterArray = new OleDbParameter[1];  // Contains a set of updateDbParameter
			OleDbParameter updateDbParameter = new OleDbParameter(LICENSEID_PARAMETERNAME, id);
			updateDbParameterArray[LICENSEID_INDEX] = updateDbParameter;
			
			System.Data.DataTable dataTable = updateDAO_Handler.GetSystemDataTable(SP_SELECT, updateDbParameterArray, this.TABLE_NAME);
			
			if (dataTable != null)
			{
				dataTable.TableName = this.TABLE_NAME;
			}

			// The id is used here as a module filter; for example id 3 keeps only LICENSE elements
			// with MODULEID="3", renumbered from 1.
			dataTable = getDataTable(dataTable, keyValue, id);
			if (dataTable != null)
			{
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
			}

			updateDAO_Handler = null;
			return dataTable;
		}

		/// <summary>
		/// Loads the licenses of one module: the stored procedure gets the module ID parameter and
		/// only XML elements with a matching MODULEID attribute are appended.
		/// </summary>
		public System.Data.DataTable LoadByModule(int moduleid)
		{
			easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();

			string defaultKeyName = GetDefaultKeyName();
			string keyName = GetKeyName(defaultKeyName);
			string keyValue = GetKeyValue(keyName);

			//  Set up parameters
			OleDbParameter[] updateDbParameterArray = new OleDbParameter[1]; // Contains a set of updateDbParameter
			OleDbParameter updateDbParameter = new OleDbParameter(LICENSEMODULEID_PARAMETERNAME, moduleid);
			// LICENSEID_INDEX is 0, so this simply fills the only slot of the one-element array.
			updateDbParameterArray[LICENSEID_INDEX] = updateDbParameter;
			
			System.Data.DataTable dataTable = updateDAO_Handler.GetSystemDataTable(SP_SELECT_BYMODULE, updateDbParameterArray, this.TABLE_NAME);
			
			if (dataTable != null)
			{
				dataTable.TableName = this.TABLE_NAME;
			}

			dataTable = getDataTable(dataTable, keyValue, moduleid);
			if (dataTable != null)
			{
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
			}

			updateDAO_Handler = null;
			return dataTable;
		}
	
		/// <summary>
		/// Appends rows parsed from the decrypted XML to dataTable and returns the same table; with
		/// an empty XML string it returns the table untouched, which may be null.
		/// </summary>
		private System.Data.DataTable getDataTable(System.Data.DataTable dataTable, string fileXML, int id)
		{
			// Only the empty string is skipped here; decrypt returns an empty string when the
			// registry value is missing or empty.
			if (fileXML != "")
			{
				easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();
				XmlDocument xmlDoc = new System.Xml.XmlDocument();
				xmlDoc.LoadXml(fileXML);
				// The "//" prefix selects LICENSE elements at any depth in the document, not only
				// children of the root.
				XmlNodeList nodeList = xmlDoc.SelectNodes("//" + this.TABLE_NAME); 
				// Counts only the elements actually added, so the generated IDs run 1, 2, 3
				// without gaps even when elements are filtered out.
				int licenseCounter = 1;

				bool allRow = false;
				for (int i = 0; i < nodeList.Count; i++)
				{
					XmlNode xmlNode = nodeList[i];

					// With the sentinel every element is taken; otherwise the element's MODULEID
					// attribute is compared with id.
					if (id == unspecificID)
					{
						allRow = true;
					}
					else
					{
						// Elements whose MODULEID is not an integer are skipped instead of
						// stopping the loop with a conversion error.
						if (isNumber(xmlNode.Attributes[FIELD_LICENSEMODULEID].Value)) 
						{
							if (Convert.ToInt32(xmlNode.Attributes[FIELD_LICENSEMODULEID].Value) == id)
							{
								allRow = true;
							}
						}
					}
			
					if (allRow)
					{
						dataTable = addRow(dataTable, xmlNode, licenseCounter);
						licenseCounter += 1;
					}	
					// Reset for the next element, because allRow is declared outside the loop.
					allRow = false;
				}
						
				xmlDoc = null;
				nodeList = null;
				updateDAO_Handler = null;
			}
			return dataTable;
		}

		/// <summary>
		/// Turns one LICENSE element into a new row and appends it; the node's attributes are read
		/// by the FIELD_ names, so each expected attribute must be present.
		/// </summary>
		private System.Data.DataTable addRow(System.Data.DataTable dataTable, XmlNode node, int licenseCounter)
		{
			easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();

			// Add a new row
			System.Data.DataRow newRow = dataTable.NewRow();
			
			// The row's LICENSEID comes from the running counter, not from the XML, so IDs depend
			// on the order and filtering of elements in each load.
			newRow[this.FIELD_LICENSEID] = licenseCounter;
			// Package and module attributes go through the handler's integer conversion and date
			// attributes through its date conversion; keys and confirmation codes are copied as
			// text.
			newRow[this.FIELD_LICENSEMODULEID] = updateDAO_Handler.ConvertStringToInt(node.Attributes[FIELD_LICENSEMODULEID].Value);
			newRow[this.FIELD_LICENSEPRODUCTACTIVATIONKEY] = node.Attributes[this.FIELD_LICENSEPRODUCTACTIVATIONKEY].Value;
			newRow[this.FIELD_LICENSEPRODUCTACTIVATIONDATE] = updateDAO_Handler.ConvertStringToDateTime(node.Attributes[this.FIELD_LICENSEPRODUCTACTIVATIONDATE].Value);
			newRow[this.FIELD_LICENSEPRODUCTCONFIRMATIONCODE] = node.Attributes[this.FIELD_LICENSEPRODUCTCONFIRMATIONCODE].Value;
			newRow[this.FIELD_LICENSEEDITIONPACKAGE] = updateDAO_Handler.ConvertStringToInt(node.Attributes[this.FIELD_LICENSEEDITIONPACKAGE].Value);
			newRow[this.FIELD_LICENSEEDITIONACTIVATIONKEY] = node.Attributes[this.FIELD_LICENSEEDITIONACTIVATIONKEY].Value;
			newRow[this.FIELD_LICENSEEDITIONACTIVATIONDATE] = updateDAO_Handler.ConvertStringToDateTime(node.Attributes[this.FIELD_LICENSEEDITIONACTIVATIONDATE].Value);
			newRow[this.FIELD_LICENSEEDITIONCONFIRMATIONCODE] = node.Attributes[this.FIELD_LICENSEEDITIONCONFIRMATIONCODE].Value;
			newRow[this.FIELD_LICENSEEDITIONUPGRADEPACKAGE] = updateDAO_Handler.ConvertStringToInt(node.Attributes[this.FIELD_LICENSEEDITIONUPGRADEPACKAGE].Value);
			newRow[this.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY] = node.Attributes[this.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].Value;
			newRow[this.FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE] = updateDAO_Handler.ConvertStringToDateTime(node.Attributes[this.FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE].Value);
			newRow[this.FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE] = node.Attributes[this.FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE].Value;
			newRow[this.FIELD_LICENSESERVICEAGREEMENTPACKAGE] = updateDAO_Handler.ConvertStringToInt(node.Attributes[this.FIELD_LICENSESERVICEAGREEMENTPACKAGE].Value);
			newRow[this.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY] = node.Attributes[this.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].Value;
			newRow[this.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE] = updateDAO_Handler.ConvertStringToDateTime(node.Attributes[this.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].Value);
			newRow[this.FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE] = node.Attributes[this.FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE].Value;

			// The special edition columns are filled only when the name attribute exists; in that
			// case the ID list attribute is read as well.
			if (node.Attributes[this.FIELD_LICENSESPECIALEDITIONNAME] != null)
			{
				newRow[this.FIELD_LICENSESPECIALEDITIONNAME] = node.Attributes[this.FIELD_LICENSESPECIALEDITIONNAME].Value;
				newRow[this.FIELD_LICENSESPECIALEDITIONIDLIST] = node.Attributes[this.FIELD_LICENSESPECIALEDITIONIDLIST].Value;
			}
			// Rows built from XML are all marked as not deleted.
			newRow[this.FIELD_LICENSEISDELETED] = false;
			
			dataTable.Rows.Add(newRow);
			updateDAO_Handler = null;
			
			return dataTable;
		}

		/// <summary>
		/// Passes currentDataTable to UserLicenses.Save and returns its result; nothing in this
		/// class writes the table itself.
		/// </summary>
		public bool Save()
		{
			bool ok = false;

			UserLicenses userlicenses = new UserLicenses();
			ok = userlicenses.Save(this.currentDataTable);
			userlicenses = null;

			return ok;
		}

		/// <summary>
		/// Replaces currentDataTable with the given table before saving it, so later Find and
		/// Change calls work on that table too.
		/// </summary>
		public bool Save(System.Data.DataTable dataTable)
		{
			bool ok = false;

			this.currentDataTable = dataTable;
			ok = Save();

			return ok;
		}

		/// <summary>
		/// Same as the full Add, with empty special edition name and ID list.
		/// </summary>
		public bool Add(int licensemoduleid,
			string licenseproductactivationkey,
			System.DateTime licenseproductactivationdate,
			string licenseproductconfirmationcode,
			int licenseeditionpackageid,
			string licenseeditionactivationkey,
			System.DateTime licenseeditionactivationdate,
			string licenseeditionconfirmationcode,
			int licenseserviceagreementpackageid,
			string licenseserviceagreementactivationkey,
			System.DateTime licenseserviceagreementactivationdate,
			string licenseserviceagreementconfirmationcode,
			int licenseeditionupgradepackageid,
			string licenseeditionupgradeactivationkey,
			System.DateTime licenseeditionupgradeactivationdate,
			string licenseeditionupgradeconfirmationcode)
		{
			bool ok = false;
			string specialeditionname = "";
			string specialeditionidlist = "";
            
			ok = Add(licensemoduleid,
				licenseproductactivationkey,
				licenseproductactivationdate,
				licenseproductconfirmationcode,
				licenseeditionpackageid,
				licenseeditionactivationkey,
				licenseeditionactivationdate,
				licenseeditionconfirmationcode,
				licenseserviceagreementpackageid,
				licenseserviceagreementactivationkey,
				licenseserviceagreementactivationdate,
				licenseserviceagreementconfirmationcode,
				licenseeditionupgradepackageid,
				licenseeditionupgradeactivationkey,
				licenseeditionupgradeactivationdate,
				licenseeditionupgradeconfirmationcode,
				specialeditionname,
				specialeditionidlist
				);

			return ok;
		}

		/// <summary>
		/// Makes the given table current, then adds a row with empty special edition values.
		/// </summary>
		public bool Add(System.Data.DataTable dataTable, int licensemoduleid,
			string licenseproductactivationkey,
			System.DateTime licenseproductactivationdate,
			string licenseproductconfirmationcode,
			int licenseeditionpackageid,
			string licenseeditionactivationkey,
			System.DateTime licenseeditionactivationdate,
			string licenseeditionconfirmationcode,
			int licenseserviceagreementpackageid,
			string licenseserviceagreementactivationkey,
			System.DateTime licenseserviceagreementactivationdate,
			string licenseserviceagreementconfirmationcode,
			int licenseeditionupgradepackageid,
			string licenseeditionupgradeactivationkey,
			System.DateTime licenseeditionupgradeactivationdate,
			string licenseeditionupgradeconfirmationcode)
		{
			bool ok = false;
			string specialeditionname = "";
			string specialeditionidlist = "";
			
			this.currentDataTable = dataTable;
			ok = Add(licensemoduleid,
				licenseproductactivationkey,
				licenseproductactivationdate,
				licenseproductconfirmationcode,
				licenseeditionpackageid,
				licenseeditionactivationkey,
				licenseeditionactivationdate,
				licenseeditionconfirmationcode,
				licenseserviceagreementpackageid,
				licenseserviceagreementactivationkey,
				licenseserviceagreementactivationdate,
				licenseserviceagreementconfirmationcode,
				licenseeditionupgradepackageid,
				licenseeditionupgradeactivationkey,
				licenseeditionupgradeactivationdate,
				licenseeditionupgradeconfirmationcode,
				specialeditionname,
				specialeditionidlist
				);

			return ok;
		}

		/// <summary>
		/// Makes the given table current, then adds the row through the full Add.
		/// </summary>
		public bool Add(System.Data.DataTable dataTable, int licensemoduleid,
			string licenseproductactivationkey,
			System.DateTime licenseproductactivationdate,
			string licenseproductconfirmationcode,
			int licenseeditionpackageid,
			string licenseeditionactivationkey,
			System.DateTime licenseeditionactivationdate,
			string licenseeditionconfirmationcode,
			int licenseserviceagreementpackageid,
			string licenseserviceagreementactivationkey,
			System.DateTime licenseserviceagreementactivationdate,
			string licenseserviceagreementconfirmationcode,
			int licenseeditionupgradepackageid,
			string licenseeditionupgradeactivationkey,
			System.DateTime licenseeditionupgradeactivationdate,
			string licenseeditionupgradeconfirmationcode,
			string specialeditionname,
			string specialeditionidlist)
		{
			bool ok = false;
			
			this.currentDataTable = dataTable;
			ok = Add(licensemoduleid,
				licenseproductactivationkey,
				licenseproductactivationdate,
				licenseproductconfirmationcode,
				licenseeditionpackageid,
				licenseeditionactivationkey,
				licenseeditionactivationdate,
				licenseeditionconfirmationcode,
				licenseserviceagreementpackageid,
				licenseserviceagreementactivationkey,
				licenseserviceagreementactivationdate,
				licenseserviceagreementconfirmationcode,
				licenseeditionupgradepackageid,
				licenseeditionupgradeactivationkey,
				licenseeditionupgradeactivationdate,
				licenseeditionupgradeconfirmationcode,
				specialeditionname,
				specialeditionidlist
				);

			return ok;
		}

		/// <summary>
		/// Creates a new row in currentDataTable from the arguments; returns true when Rows.Add
		/// succeeds and false when it throws.
		/// </summary>
		public bool Add(int licensemoduleid,
			string licenseproductactivationkey,
			System.DateTime licenseproductactivationdate,
			string licenseproductconfirmationcode,
			int licenseeditionpackageid,
			string licenseeditionactivationkey,
			System.DateTime licenseeditionactivationdate,
			string licenseeditionconfirmationcode,
			int licenseserviceagreementpackageid,
			string licenseserviceagreementactivationkey,
			System.DateTime licenseserviceagreementactivationdate,
			string licenseserviceagreementconfirmationcode,
			int licenseeditionupgradepackageid,
			string licenseeditionupgradeactivationkey,
			System.DateTime licenseeditionupgradeactivationdate,
			string licenseeditionupgradeconfirmationcode,
			string specialeditionname,
			string specialeditionidlist)
		{
			bool ok = false;

			// A table counts as empty only when it has no columns and no rows; in that case the
			// full license list is loaded first.
			if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				this.currentDataTable = this.Load();
			}
            
			System.Data.DataRow newRow = this.currentDataTable.NewRow();

			// The ID comes from GetNextID, which keeps returning its cached value once it is
			// non-zero.
			newRow[this.FIELD_LICENSEID] = GetNextID();
			newRow[this.FIELD_LICENSEMODULEID] = licensemoduleid;
			newRow[this.FIELD_LICENSEPRODUCTACTIVATIONKEY] = licenseproductactivationkey;
			newRow[this.FIELD_LICENSEPRODUCTACTIVATIONDATE] = licenseproductactivationdate;
			newRow[this.FIELD_LICENSEPRODUCTCONFIRMATIONCODE] = licenseproductconfirmationcode;
			newRow[this.FIELD_LICENSEEDITIONPACKAGE] = licenseeditionpackageid;
			newRow[this.FIELD_LICENSEEDITIONACTIVATIONKEY] = licenseeditionactivationkey;
			newRow[this.FIELD_LICENSEEDITIONACTIVATIONDATE] = licenseeditionactivationdate;
			newRow[this.FIELD_LICENSEEDITIONCONFIRMATIONCODE] = licenseeditionconfirmationcode;
			newRow[this.FIELD_LICENSESERVICEAGREEMENTPACKAGE] = licenseserviceagreementpackageid;
			newRow[this.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY] = licenseserviceagreementactivationkey;
			newRow[this.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE] = licenseserviceagreementactivationdate;
			newRow[this.FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE] = licenseserviceagreementconfirmationcode;
			newRow[this.FIELD_LICENSEEDITIONUPGRADEPACKAGE] = licenseeditionupgradepackageid;
			newRow[this.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY] = licenseeditionupgradeactivationkey;
			newRow[this.FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE] = licenseeditionupgradeactivationdate;
			newRow[this.FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE] = licenseeditionupgradeconfirmationcode;
            newRow[this.FIELD_LICENSESPECIALEDITIONNAME] = specialeditionname;
			newRow[this.FIELD_LICENSESPECIALEDITIONIDLIST] = specialeditionidlist;

			// Rows.Add can throw, for example on a constraint of the table; the exception is
			// turned into a false result.
			try
			{
				this.currentDataTable.Rows.Add(newRow);
				ok = true;
			}
			catch (Exception e)
			{
				string message = e.Message;
				string stackTrace = e.StackTrace;
				ok = false;
			}

			return ok;
		}

		/// <summary>
		/// The groups of arguments come in the order product, edition, service agreement, edition
		/// upgrade here, but the inner Change takes edition upgrade before service agreement; the
		/// call below matches them by name, so reordering either list needs care.
		/// </summary>
		public bool Change(System.Data.DataTable dataTable, int licenseid, int licensemoduleid, string licenseproductactivationkey, System.DateTime licenseproductactivationdate, string licenseproductconfirmationcode, int licenseeditionpackageid, string licenseeditionactivationkey, System.DateTime licenseeditionactivationdate, string licenseeditionconfirmationcode, int licenseserviceagreementpackageid, string licenseserviceagreementactivationkey, System.DateTime licenseserviceagreementactivationdate, string licenseserviceagreementconfirmationcode, int licenseeditionupgradepackageid, string licenseeditionupgradeactivationkey, System.DateTime licenseeditionupgradeactivationdate, string licenseeditionupgradeconfirmationcode, string specialeditionname, string specialeditionidlist)
		{
			bool ok = false;

			this.currentDataTable = dataTable;
			ok = Change(licenseid, licensemoduleid, licenseproductactivationkey, licenseproductactivationdate, licenseproductconfirmationcode, licenseeditionpackageid, licenseeditionactivationkey, licenseeditionactivationdate, licenseeditionconfirmationcode, licenseeditionupgradepackageid, licenseeditionupgradeactivationkey, licenseeditionupgradeactivationdate, licenseeditionupgradeconfirmationcode, licenseserviceagreementpackageid, licenseserviceagreementactivationkey, licenseserviceagreementactivationdate, licenseserviceagreementconfirmationcode, specialeditionname, specialeditionidlist);

			return ok;
		}

		/// <summary>
		/// Writes each field of the row with the given license ID through the handler's SetField;
		/// returns false when no row is found or when any SetField fails.
		/// </summary>
		public bool Change(int licenseid, int licensemoduleid, string licenseproductactivationkey, System.DateTime licenseproductactivationdate, string licenseproductconfirmationcode, int licenseeditionpackageid, string licenseeditionactivationkey, System.DateTime licenseeditionactivationdate, string licenseeditionconfirmationcode, int licenseeditionupgradepackageid, string licenseeditionupgradeactivationkey, System.DateTime licenseeditionupgradeactivationdate, string licenseeditionupgradeconfirmationcode, int licenseserviceagreementpackageid, string licenseserviceagreementactivationkey, System.DateTime licenseserviceagreementactivationdate, string licenseserviceagreementconfirmationcode,
			string specialeditionname, string specialeditionidlist)
		{
			bool ok = false;
			System.Data.DataRow foundRow = this.Find(licenseid);
			if (foundRow != null)
			{
				easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();

				// Each SetField runs only while every earlier one succeeded; after the first
				// failure the rest are skipped, and fields already written stay changed.
				ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEMODULEID, licensemoduleid);
				if (ok)
				{
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEPRODUCTACTIVATIONKEY, licenseproductactivationkey);
				}
				if (ok)
				{
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEPRODUCTACTIVATIONDATE, licenseproductactivationdate);
				}
				if (ok)
				{
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEPRODUCTCONFIRMATIONCODE, licenseproductconfirmationcode);
				}
				if (ok)
				{
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEEDITIONPACKAGE, licenseeditionpackageid);
				}
				if (ok)
				{
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEEDITIONACTIVATIONKEY, licenseeditionactivationkey);
				}
				if (ok)
				{
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEEDITIONACTIVATIONDATE, licenseeditionactivationdate);
				}
				if (ok)
				{					
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEEDITIONCONFIRMATIONCODE, licenseeditionconfirmationcode);
				}
				if (ok)
				{
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEEDITIONUPGRADEPACKAGE, licenseeditionupgradepackageid);
				}
				if (ok)
				{					
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY, licenseeditionupgradeactivationkey);
				}
				if (ok)
				{
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEEDITIONUPGRADEACTIVATIONDATE, licenseeditionupgradeactivationdate);
				}
				if (ok)
				{					
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSEEDITIONUPGRADECONFIRMATIONCODE, licenseeditionupgradeconfirmationcode);
				}
				if (ok)
				{
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSESERVICEAGREEMENTPACKAGE, licenseserviceagreementpackageid);
				}
				if (ok)
				{
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY, licenseserviceagreementactivationkey);
				}
				if (ok)
				{
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE, licenseserviceagreementactivationdate);
				}
				if (ok)
				{					
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSESERVICEAGREEMENTCONFIRMATIONCODE, licenseserviceagreementconfirmationcode);
				}
				if (ok)
				{					
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSESPECIALEDITIONNAME, specialeditionname);
				}
				if (ok)
				{					
					ok = updateDAO_Handler.SetField(this.currentDataTable, foundRow, this.FIELD_LICENSESPECIALEDITIONIDLIST, specialeditionidlist);
				}
				updateDAO_Handler = null;
			}
			return ok;
		}
	
		/// <summary>
		/// Makes the given table current, then searches it by license ID.
		/// </summary>
		public System.Data.DataRow Find(System.Data.DataTable dataTable, int id)
		{
			this.currentDataTable = dataTable;
			System.Data.DataRow foundRow = Find(id);
			
			return foundRow;
		}

		/// <summary>
		/// Returns the first row whose LICENSEID equals id, or null when there is none.
		/// </summary>
		public System.Data.DataRow Find(int id)
		{
			System.Data.DataRow foundRow = null;
                  
			// An empty or missing table triggers a full Load, which replaces currentDataTable.
			if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{             
				this.currentDataTable = this.Load();
			}
			
			// The filter is built as text, for example "LICENSEID = 2", and evaluated by
			// DataTable.Select.
			System.Data.DataRow[] updateDataRows = this.currentDataTable.Select(this.FIELD_LICENSEID + " = " + id);
			if (updateDataRows.Length > 0)
			{
				foundRow = updateDataRows[0];
			}

			return foundRow;
		}

		/// <summary>
		/// Makes the given table current, then searches it by module ID.
		/// </summary>
		public System.Data.DataRow FindByModule(System.Data.DataTable dataTable, int moduleid)
		{
			this.currentDataTable = dataTable;
			System.Data.DataRow foundRow = FindByModule(moduleid);
			
			return foundRow;
		}
		/// <summary>
		/// Returns the first row whose MODULEID equals moduleid, or null when there is none.
		/// </summary>
		public System.Data.DataRow FindByModule(int moduleid)
		{
			System.Data.DataRow foundRow = null;
			
			if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				// Unlike Find, an empty table is filled with only this module's licenses, so
				// currentDataTable then holds that subset.
				this.currentDataTable = this.LoadByModule(moduleid);
			}

			System.Data.DataRow[] updateDataRows = this.currentDataTable.Select(this.FIELD_LICENSEMODULEID + " = " + moduleid);
			if (updateDataRows.Length > 0)
			{
				foundRow = updateDataRows[0];
			}

			return foundRow;
		}

		/// <summary>
		/// True when Find locates a row with this license ID; this may load the table as a side
		/// effect.
		/// </summary>
		public bool Exists(int id)
		{
			bool found = false;
			System.Data.DataRow foundRow = Find(id);
			if (foundRow != null)
			{
				found = true;
			}
			return found;
		}

		/// <summary>
		/// Returns false when the license is not found or its service agreement package is 1; for
		/// other packages it compares whole days since the service agreement activation date with a
		/// limit.
		/// </summary>
		public bool IsExpired(int id)
		{
			bool expired = false;
			System.Data.DataRow foundRow = Find(id);
			if (foundRow != null)
			{
				easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();

				// The stored value is converted through its text form, so it must hold an integer.
				int licenseServiceAgreementPackageID = Convert.ToInt32(foundRow[FIELD_LICENSESERVICEAGREEMENTPACKAGE].ToString());
				if (licenseServiceAgreementPackageID == 1 /* Life Time */)
				{
					expired = false;
				}
				else
				{
					System.DateTime licenseServiceAgreementActivationDate = Convert.ToDateTime(foundRow[FIELD_LICENSESERVICEAGREEMENTACTIVATIONDATE].ToString());
					// Days counts whole elapsed days; 400 days and 20 hours gives 400.
					int serviceduration = DateTime.Now.Subtract(licenseServiceAgreementActivationDate).Days;

					int video_SERVICEAGREEMENT_PACKAGE_ONEYEAR_DURATION = 365; // 1 Year
					if (licenseServiceAgreementPackageID == 2) // First 2 Years
					{
						// For example, activated 400 days ago: package 2 allows 720, so 400 <= 720
						// and not expired; package 3 keeps the limit of 365, so expired.
						video_SERVICEAGREEMENT_PACKAGE_ONEYEAR_DURATION = 720;
					}
					if (serviceduration <= video_SERVICEAGREEMENT_PACKAGE_ONEYEAR_DURATION)
					{
						expired = false;
					}
					else
					{
						expired = true;
					}

				}
			}
			return expired;
		}
	
		/// <summary>
		/// Computes the ID once, through the handler's GetCurrentHighestID on the LICENSEID column,
		/// and caches it in nextID.
		/// </summary>
		public int GetNextID()
		{
			// Zero means not computed; a result of zero from the handler is computed again on the
			// next call.
			if (this.nextID == 0)
			{
				easySuiteUpdateDAO_Handler updateDAO_Handler = new easySuiteUpdateDAO_Handler();
                
				if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
				{             
					this.currentDataTable = this.Load();
				}

				this.nextID = updateDAO_Handler.GetCurrentHighestID(this.currentDataTable, this.FIELD_LICENSEID);
				updateDAO_Handler = null;
			}
			return this.nextID;
        }
        

		/// <summary>
		/// Builds the license file path: the encrypted file name in the user's Personal folder when
		/// that file exists, otherwise the configured user data directory with the configured file
		/// name.
		/// </summary>
		public string GetFilePath()
		{
			string filePath = "";
			string fileName = "";
			
			if (config_System == null)
			{
				config_System = new Config_System();
				config_System.Load();
			}
			
			if (config_System != null)
			{
				// The Personal folder path gets a trailing backslash here, while
				// Directory_UserData is joined to the file name as configured.
				filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" ;
				fileName = GetFileName(config_System.File_UserLicense);

				// Falls back to the plain configured name, not the encrypted one, when the
				// encrypted file is missing from the Personal folder.
				if (!fileExists(filePath + fileName))
				{
					filePath = config_System.Directory_UserData;
					fileName = config_System.File_UserLicense;
				}

			}
			
			return filePath + fileName;
		}

		/// <summary>
		/// Returns an empty string for null or empty input; otherwise the name needs a dot, because
		/// it is split at the first one.
		/// </summary>
		public string GetFileName(string defaultFileName)
		{
			string fileName = "";
			string fileExt = "";
			string userName = "";
			
			if (defaultFileName != null)
			{
				if (defaultFileName != "")
				{
					// For "lic.dat" the extension is ".dat" and the base is "lic"; the result is
					// encrypt("lic_" + user name) + ".dat".
					fileExt = defaultFileName.Substring(defaultFileName.IndexOf("."));
					fileName = defaultFileName.Substring(0, defaultFileName.IndexOf("."));
					userName = getUserName();
					fileName = encrypt(fileName + "_" + userName) + fileExt;
					// Slashes in the encrypted text are replaced by words so the result can be
					// used as a single file name.
					fileName = fileName.Replace("/", "fslash");
					fileName = fileName.Replace("\\", "bslash");
				}
			}
			return fileName;
		}

		/// <summary>
		/// Returns the user name of the first row of the users table, or an empty string when the
		/// table is null or has no rows.
		/// </summary>
		private string getUserName()
		{
			string theUserName = "";
			Users users;
            
			if (this.usersDataTable == null)
			{
				users = new Users();
				usersDataTable = users.Load();
				users = null;
			}

			if (this.usersDataTable != null)
			{
				users = new Users();
                if (this.usersDataTable.Rows.Count > 0)
				{
                    // Only the first user is used, so the key and file names depend on the row
                    // order of the users table.
                    theUserName = this.usersDataTable.Rows[0][users.FIELD_USERNAME].ToString();
				}

				users = null;
			}
            
			return theUserName;
		}
		
		/// <summary>
		/// Wraps FileFunctions.IsExistingFile for the given full path.
		/// </summary>
		private bool fileExists(string filePath)
		{
			bool found = false;
			FileFunctions fileFunctions = new FileFunctions();
			found = fileFunctions.IsExistingFile(filePath);
			fileFunctions = null;
			return found;
		}

		/// <summary>
		/// Sets the "Text" entry of a SecureFileText and returns its string form as the encoded
		/// text; decrypt reverses this.
		/// </summary>
		private string encrypt(string strText)
		{
			SecureFileText secureFileText = new SecureFileText();
			secureFileText["Text"] = strText;
			string encodedText = secureFileText.ToString();
			secureFileText = null;

			return encodedText;
		}

		/// <summary>
		/// Loads the configuration when none was supplied, then turns its File_UserLicense into a
		/// key name through GetKeyName.
		/// </summary>
		public string GetDefaultKeyName()
		{
			string defaultKeyName = "";
			if (config_System == null)
			{
				config_System = new Config_System();
				config_System.Load();
			}
			
			if (config_System != null)
			{
				defaultKeyName = GetKeyName(config_System.File_UserLicense);
			}
			
			return defaultKeyName;
		}
		
		/// <summary>
		/// Returns the input unchanged when it is null or empty or has no dot after its first
		/// character; otherwise returns the encrypted base name plus "_" plus user name, with no
		/// extension.
		/// </summary>
		public string GetKeyName(string defaultKeyName)
		{
			string keyName = defaultKeyName;
			
			if (!string.IsNullOrEmpty(defaultKeyName))
			{
				string fileName = defaultKeyName;
				int dotPos = defaultKeyName.IndexOf(".");
				// A dot at position 0, as in ".dat", leaves the name unchanged; "lic.dat" becomes
				// encrypt("lic_" + user name) with slashes replaced.
				if (dotPos > 0)
				{
					fileName = defaultKeyName.Substring(0, dotPos);
				
					string UserName = getUserName();
					keyName = encrypt(fileName + "_" + UserName);
					keyName = keyName.Replace("/", "fslash");
					keyName = keyName.Replace("\\", "bslash");
				}
			}

			return keyName;
		}

		/// <summary>
		/// Reads the registry value stored under keyName and decrypts it; an empty key name gives
		/// an empty string without touching the registry.
		/// </summary>
		public string GetKeyValue(string keyName)
		{
			string keyValue = "";
			
			if (!string.IsNullOrEmpty(keyName))
			{
				RegistryManager manager = new RegistryManager();
				string keyData = manager.GetRegistryKeyValue(keyName);
				keyValue = decrypt(keyData);
				manager = null;
			}
			
			return keyValue;
		}

		/// <summary>
		/// Reports whether Convert.ToInt32 accepts the text; a format or overflow exception gives
		/// false, and a null string converts to 0 and gives true.
		/// </summary>
		public bool isNumber(string strNumber)
		{
			try
			{
				int number = System.Convert.ToInt32(strNumber);
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Rebuilds a SecureFileText from the encoded text and reads back its "Text" entry; null or
		/// empty input gives an empty string.
		/// </summary>
		private string decrypt(string encodedText)
		{
			string decodedText = "";
			if (!string.IsNullOrEmpty(encodedText))
			{
				SecureFileText secureFileText = new SecureFileText(encodedText);
				decodedText = secureFileText["Text"];
				secureFileText = null;
			}
			return decodedText;
		}
	}	
}
