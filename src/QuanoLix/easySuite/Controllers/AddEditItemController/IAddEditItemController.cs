using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.LinkView;

using DesignCharts = QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts;
using Designs = QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs;
using Projects = QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.Projects;
using Fabrics = QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics;
using QuiltPatterns = QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.QuiltPatterns;
using Websites = QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites;
using SewingPatterns = QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO.SewingPatterns;

namespace QuanoLix.easySuite.Controllers.AddEditItemController
{
    /// <summary>
    /// Base controller of the suite's add/edit item dialogs (the Add Link dialog): it lists the
    /// modules, loads the items of one module (the child module) into a combo box, a checked list
    /// or a tree, and looks items up by name and id for the dialog's picture. The items of the
    /// module last set by SetData are held in currentDataTable, with the names of its id, name,
    /// deleted-flag and image columns.
    /// </summary>
    public class IAddEditItemController
    {

        #region Constants / Enumerations

        private const string MODULENAME = "IAddEditItemController.cs";

        #endregion

        #region Public Variables

        public Form mdiParent;
        public easyModule currentModule;

        public int currentParentModuleID = 0;
        public int currentParentModuleItemID = 0;
        public DataTable moduleItemAssociationsDataTable;

        /// <summary>
        /// The items of currentChildModuleID, as SetData loaded them. The dialog clears it, with
        /// isDataSet, when another module is picked, so the next SetData loads again.
        /// </summary>
        public DataTable currentDataTable;
        public bool isDataSet = false;
        public int currentChildModuleID = 0;

        public string idFieldName = "";
        public string nameFieldName = "";
        public string isDeletedFieldName = "";
        public string imageFileNameFieldName = "";
        public string embeddedImageFieldName = "";

        /// <summary>
        /// Table names the dialog's tree nodes are told apart by: a node's Tag is a row of one of
        /// these tables. moduleItem_TableName is the table of the items SetData loaded.
        /// </summary>
        public string categoryItem_TableName = "CATEGORYITEM";
        public string moduleItem_TableName = "";

        public string programDirectory = "";

        public ComboBox firstComboBox;
        public bool setFocus = false;

        public ErrorLogger errorLogger = new ErrorLogger();
        public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

        #endregion

        #region Constructors

        public IAddEditItemController()
        {
        }

        public IAddEditItemController(Form mdiparent)
        {
            mdiParent = mdiparent;
        }

        #endregion

        #region Data

        /// <summary>
        /// Loads the items of the given module into currentDataTable and sets the column names
        /// the lookups use. The table is kept while the same module is asked for again; an id no
        /// module has gives an empty table.
        /// </summary>
        public virtual bool SetData(int moduleID)
        {
            bool isSet = false;

            if (isDataSet && currentDataTable != null && currentChildModuleID == moduleID)
            {
                return true;
            }

            DataTable dataTable = null;
            idFieldName = "";
            nameFieldName = "";
            isDeletedFieldName = "";
            imageFileNameFieldName = "";
            embeddedImageFieldName = "";

            try
            {
                switch (moduleID)
                {
                    case (int)Constants.Module.DESIGNCHART:
                        DesignCharts designCharts = new DesignCharts();
                        dataTable = designCharts.LoadAll();
                        idFieldName = designCharts.FIELD_DESIGNCHARTID;
                        nameFieldName = designCharts.FIELD_DESIGNCHARTNAME;
                        isDeletedFieldName = designCharts.FIELD_DESIGNCHARTISDELETED;
                        imageFileNameFieldName = designCharts.FIELD_DESIGNCHARTIMAGEFILENAME;
                        embeddedImageFieldName = designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE;
                        break;
                    case (int)Constants.Module.EMBROIDERYFILE:
                        Designs designs = new Designs();
                        dataTable = designs.Load();
                        idFieldName = designs.FIELD_DESIGNID;
                        nameFieldName = designs.FIELD_DESIGNNAME;
                        isDeletedFieldName = designs.FIELD_DESIGNISDELETED;
                        embeddedImageFieldName = designs.FIELD_DESIGNEMBEDDEDIMAGE;
                        break;
                    case (int)Constants.Module.PROJECTS:
                        Projects projects = new Projects();
                        dataTable = projects.Load();
                        idFieldName = projects.FIELD_PROJECTID;
                        nameFieldName = projects.FIELD_PROJECTNAME;
                        isDeletedFieldName = projects.FIELD_PROJECTISDELETED;
                        imageFileNameFieldName = projects.FIELD_PROJECTIMAGEFILENAME;
                        embeddedImageFieldName = projects.FIELD_PROJECTEMBEDDEDIMAGE;
                        break;
                    case (int)Constants.Module.FABRICS:
                        Fabrics fabrics = new Fabrics();
                        dataTable = fabrics.Load();
                        idFieldName = fabrics.FIELD_FABRICID;
                        nameFieldName = fabrics.FIELD_FABRICNAME;
                        isDeletedFieldName = fabrics.FIELD_FABRICISDELETED;
                        imageFileNameFieldName = fabrics.FIELD_FABRICIMAGEFILENAME;
                        embeddedImageFieldName = fabrics.FIELD_FABRICEMBEDDEDIMAGE;
                        break;
                    case (int)Constants.Module.QUILTPATTERNS:
                        QuiltPatterns quiltPatterns = new QuiltPatterns();
                        dataTable = quiltPatterns.Load();
                        idFieldName = quiltPatterns.FIELD_QUILTPATTERNID;
                        nameFieldName = quiltPatterns.FIELD_QUILTPATTERNNAME;
                        isDeletedFieldName = quiltPatterns.FIELD_QUILTPATTERNISDELETED;
                        imageFileNameFieldName = quiltPatterns.FIELD_QUILTPATTERNIMAGEFILENAME;
                        embeddedImageFieldName = quiltPatterns.FIELD_QUILTPATTERNEMBEDDEDIMAGE;
                        break;
                    case (int)Constants.Module.WEBSITES:
                        Websites websites = new Websites();
                        dataTable = websites.Load();
                        idFieldName = websites.FIELD_WEBSITEID;
                        nameFieldName = websites.FIELD_WEBSITENAME;
                        isDeletedFieldName = websites.FIELD_WEBSITEISDELETED;
                        imageFileNameFieldName = websites.FIELD_WEBSITEIMAGEFILENAME;
                        embeddedImageFieldName = websites.FIELD_WEBSITEEMBEDDEDIMAGE;
                        break;
                    case (int)Constants.Module.SEWINGPATTERNS:
                        SewingPatterns sewingPatterns = new SewingPatterns();
                        dataTable = sewingPatterns.Load();
                        idFieldName = sewingPatterns.FIELD_SEWINGPATTERNID;
                        nameFieldName = sewingPatterns.FIELD_SEWINGPATTERNNAME;
                        isDeletedFieldName = sewingPatterns.FIELD_SEWINGPATTERNISDELETED;
                        imageFileNameFieldName = sewingPatterns.FIELD_MODULEITEMIMAGEIMAGEFILENAME;
                        embeddedImageFieldName = sewingPatterns.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE;
                        break;
                }
                isSet = (dataTable != null);
            }
            catch (Exception exception)
            {
                errorLogger.LogError(MODULENAME, "SetData(int moduleID)", exception.Message, exception.StackTrace, exception);
            }

            if (dataTable == null)
            {
                dataTable = new DataTable();
            }

            currentDataTable = dataTable;
            currentChildModuleID = moduleID;
            moduleItem_TableName = currentDataTable.TableName;
            programDirectory = GetProgramDirectory();
            isDataSet = true;

            return isSet;
        }

        /// <summary>
        /// The row of the given item in the given module, or null.
        /// </summary>
        public DataRow FindModuleItem(int moduleID, int moduleItemID)
        {
            DataRow result = null;

            SetData(moduleID);
            if (currentDataTable != null && currentDataTable.Columns.Contains(idFieldName))
            {
                DataRow[] dataRows = currentDataTable.Select("Convert(" + idFieldName + ", 'System.Int32') = " + moduleItemID);
                if (dataRows.Length > 0)
                {
                    result = dataRows[0];
                }
            }

            return result;
        }

        #endregion

        #region Combo Box / Checked List Box

        public virtual void ClearComboBox(ComboBox comboBox)
        {
            if (comboBox != null)
            {
                comboBox.Items.Clear();
            }
        }

        public virtual void ClearCheckedListBox(CheckedListBox checkedListBox)
        {
            if (checkedListBox != null)
            {
                checkedListBox.Items.Clear();
            }
        }

        /// <summary>
        /// Lists the items of the module; the base lists them all, the derived controllers
        /// filter and sort them.
        /// </summary>
        public virtual void LoadComboBox(ComboBox comboBox, int moduleID)
        {
            ClearComboBox(comboBox);
            if (moduleID != 0)
            {
                SetData(moduleID);
                LoadComboBox(comboBox, currentDataTable, "", "", nameFieldName);
            }
        }

        public virtual void LoadCheckedListBox(CheckedListBox checkedListBox, int moduleID)
        {
            ClearCheckedListBox(checkedListBox);
            if (moduleID != 0)
            {
                SetData(moduleID);
                LoadCheckedListBox(checkedListBox, currentDataTable, "", "", nameFieldName);
            }
        }

        /// <summary>
        /// Adds the names of the rows the filter keeps, in the sort's order, as they are shown.
        /// </summary>
        public void LoadComboBox(ComboBox comboBox, DataTable dataTable, string filter, string sort, string namefieldname)
        {
            if (comboBox != null && dataTable != null && dataTable.Columns.Contains(namefieldname))
            {
                DataView dataView = new DataView(dataTable, filter, sort, DataViewRowState.CurrentRows);
                for (int i = 0; i < dataView.Count; i++)
                {
                    comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[namefieldname].ToString()));
                }
                dataView = null;
            }
        }

        public void LoadCheckedListBox(CheckedListBox checkedListBox, DataTable dataTable, string filter, string sort, string namefieldname)
        {
            if (checkedListBox != null && dataTable != null && dataTable.Columns.Contains(namefieldname))
            {
                DataView dataView = new DataView(dataTable, filter, sort, DataViewRowState.CurrentRows);
                for (int i = 0; i < dataView.Count; i++)
                {
                    checkedListBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[namefieldname].ToString()));
                }
                dataView = null;
            }
        }

        /// <summary>
        /// Lists the suite's modules (those included in it, in their order) by name. The module
        /// combo box is the dialog's first field, so it is also the one SetFirstFocus selects.
        /// </summary>
        public virtual void LoadModuleComboBox(ComboBox comboBox)
        {
            firstComboBox = comboBox;
            ClearComboBox(comboBox);

            Modules modules = new Modules();
            DataTable modulesDataTable = modules.Load();
            if (modulesDataTable != null)
            {
                LoadComboBox(comboBox, modulesDataTable,
                    "Convert(" + modules.FIELD_MODULEISINCLUDED + ", 'System.Boolean') = true",
                    modules.FIELD_MODULESEQUENCE + " ASC", modules.FIELD_MODULENAME);
            }
            modules = null;
        }

        public virtual void SetFirstFocus()
        {
            if (!setFocus && firstComboBox != null)
            {
                firstComboBox.Select();
                setFocus = true;
            }
        }

        #endregion

        #region Tree View

        public virtual void ClearTreeView(TreeView treeView)
        {
            if (treeView != null)
            {
                treeView.Nodes.Clear();
            }
        }

        /// <summary>
        /// Lists the module's items that are not deleted, by name, one node each; a node's Tag is
        /// the item's row, so GetTableName and FindTreeNode can tell it by table and id.
        /// </summary>
        public virtual void LoadTreeView(TreeView treeView, int moduleID)
        {
            ClearTreeView(treeView);

            if (treeView != null && moduleID != 0)
            {
                SetData(moduleID);

                if (currentDataTable.Columns.Contains(nameFieldName))
                {
                    string filter = "";
                    if (currentDataTable.Columns.Contains(isDeletedFieldName))
                    {
                        filter = "Convert(" + isDeletedFieldName + ", 'System.Boolean') = false";
                    }

                    DataView dataView = new DataView(currentDataTable, filter, nameFieldName + " ASC", DataViewRowState.CurrentRows);
                    treeView.BeginUpdate();
                    for (int i = 0; i < dataView.Count; i++)
                    {
                        TreeNode treeNode = new TreeNode(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[nameFieldName].ToString()));
                        treeNode.Tag = dataView[i].Row;
                        treeView.Nodes.Add(treeNode);
                    }
                    treeView.EndUpdate();
                    dataView = null;
                }
            }
        }

        /// <summary>
        /// Searches the nodes and their children for the node of the given table and id.
        /// </summary>
        public TreeNode FindTreeNode(TreeNodeCollection nodes, string tableName, int id)
        {
            TreeNode resultTreeNode = null;

            if (nodes != null)
            {
                foreach (TreeNode treeNode in nodes)
                {
                    DataRow dataRow = treeNode.Tag as DataRow;
                    if (dataRow != null && dataRow.Table.TableName == tableName && dataRow.Table.Columns.Contains(idFieldName))
                    {
                        if (Convert.ToInt32(dataRow[idFieldName].ToString()) == id)
                        {
                            resultTreeNode = treeNode;
                            break;
                        }
                    }

                    resultTreeNode = FindTreeNode(treeNode.Nodes, tableName, id);
                    if (resultTreeNode != null)
                    {
                        break;
                    }
                }
            }

            return resultTreeNode;
        }

        public string GetTableName(TreeNode treeNode)
        {
            string tableName = "";

            if (treeNode != null)
            {
                DataRow dataRow = treeNode.Tag as DataRow;
                if (dataRow != null)
                {
                    tableName = dataRow.Table.TableName;
                }
            }

            return tableName;
        }

        #endregion

        #region IDs and Names

        /// <summary>
        /// The id of the module of this name, or 0.
        /// </summary>
        public int GetModuleID(string moduleName)
        {
            int moduleID = 0;

            Modules modules = new Modules();
            DataRow dataRow = modules.Find(moduleName);
            if (dataRow != null)
            {
                moduleID = Convert.ToInt32(dataRow[modules.FIELD_MODULEID].ToString());
            }
            modules = null;

            return moduleID;
        }

        /// <summary>
        /// The id of the module's item shown under this name (its first one not deleted), or 0.
        /// </summary>
        public int GetModuleItemID(int moduleID, string moduleItemName)
        {
            int moduleItemID = 0;

            SetData(moduleID);
            if (currentDataTable.Columns.Contains(idFieldName) && currentDataTable.Columns.Contains(nameFieldName))
            {
                foreach (DataRow dataRow in currentDataTable.Rows)
                {
                    if (dataRow.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    if (currentDataTable.Columns.Contains(isDeletedFieldName) && dataRow[isDeletedFieldName] != DBNull.Value
                        && Convert.ToBoolean(dataRow[isDeletedFieldName]))
                    {
                        continue;
                    }
                    if (commonFormatFunctions.FormatStringForDisplay(dataRow[nameFieldName].ToString()) == moduleItemName)
                    {
                        moduleItemID = Convert.ToInt32(dataRow[idFieldName].ToString());
                        break;
                    }
                }
            }

            return moduleItemID;
        }

        #endregion

        #region Images

        public string GetModuleItemImageFileName(int moduleID, int moduleItemID)
        {
            // The lookup sets the module's column names, so the field is named after it.
            DataRow dataRow = FindModuleItem(moduleID, moduleItemID);
            return GetField(dataRow, imageFileNameFieldName);
        }

        public string GetModuleItemEmbeddedImage(int moduleID, int moduleItemID)
        {
            DataRow dataRow = FindModuleItem(moduleID, moduleItemID);
            return GetField(dataRow, embeddedImageFieldName);
        }

        private string GetField(DataRow dataRow, string fieldName)
        {
            string value = "";

            if (dataRow != null && fieldName != "" && dataRow.Table.Columns.Contains(fieldName))
            {
                value = dataRow[fieldName].ToString();
            }

            return value;
        }

        public virtual Image GetDecodedImage(string embeddedImage)
        {
            Image image = null;

            if (!string.IsNullOrEmpty(embeddedImage))
            {
                CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
                image = commonFormFunctions.GetDecodedImage(embeddedImage);
                commonFormFunctions = null;
            }

            return image;
        }

        /// <summary>
        /// An image whose "file name" is not a path is held as encoded text: it is decoded.
        /// </summary>
        public virtual Image GetEncodedImage(string encodedImage)
        {
            return GetDecodedImage(encodedImage);
        }

        /// <summary>
        /// The embedded image comes first; else the file, where a name starting with "/" is in
        /// the program directory. A file that can't be read gives no image.
        /// </summary>
        public Image GetImage(string embeddedImage, string imageFileName)
        {
            Image image = null;

            if (!string.IsNullOrEmpty(embeddedImage))
            {
                image = GetDecodedImage(embeddedImage);
            }
            else if (!string.IsNullOrEmpty(imageFileName) && imageFileName.Trim() != "")
            {
                string filePath = "";
                if (imageFileName.StartsWith("/"))
                {
                    filePath = GetProgramDirectory();
                }
                try
                {
                    image = Image.FromFile(filePath + imageFileName);
                }
                catch (Exception exception)
                {
                    errorLogger.LogError(MODULENAME, "GetImage()", exception.Message, "IMAGE FILE PATH: " + filePath + imageFileName + Environment.NewLine + exception.StackTrace, exception);
                }
            }

            return image;
        }

        public string GetProgramDirectory()
        {
            string directory = "";

            if (currentModule != null && currentModule.systemConfig_System != null)
            {
                directory = currentModule.systemConfig_System.Directory_Program;
            }

            return directory;
        }

        #endregion

        #region Validation

        public virtual bool ValidateForm()
        {
            return true;
        }

        #endregion
    }
}
