/*
 * Keeps a caller's favourites DataTable in step with the stored FAVORITE records through a handler
 * object that runs named stored procedures. Load fills the caller's table from the store, either
 * whole or filtered by ID or by name. The full Save walks the changed rows, and SaveData sends
 * each one to Create, Update or Delete according to its RowState. Those three call one another
 * after checking Exists, which queries the store for each row, so an Added row whose ID is already
 * stored becomes an update and a Modified row whose record is gone becomes an insert. A failed
 * stored procedure, or a failed removal of a favourite's threads, sets the shared saveFailed flag,
 * which the full Save resets first and reads after each row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	/// <summary>
	/// Each instance carries saveFailed and nextID between calls and keeps no handler object; every
	/// database step creates its own easyThreadsSystemUserDAO_Handler.
	/// </summary>
	public class UserFavorites
	{
		public DataTable        currentDataTable;
		
		/// <summary>
		/// Table name handed to GetUserDataTable with every select.
		/// </summary>
		public readonly string  TABLE_NAME                              = "FAVORITE";
		public readonly string  PLURAL_TABLE_NAME                       = "FAVORITES";
		public readonly string  FIELD_FAVORITEID                        = "FAVORITEID";
		public readonly string  FIELD_FAVORITENAME                      = "FAVORITENAME";
		public readonly string  FIELD_FAVORITEIMAGEFILENAME             = "FAVORITEIMAGEFILENAME";
		public readonly string  FIELD_FAVORITEEMBEDDEDIMAGE             = "FAVORITEEMBEDDEDIMAGE";
		public readonly string  FIELD_FAVORITELASTUPDATED               = "FAVORITELASTUPDATED";
		public readonly string  FIELD_FAVORITENOTES                     = "FAVORITENOTES";
		public readonly string  FIELD_FAVORITESORT                      = "FAVORITESORT";
		public readonly string  FIELD_FAVORITEISDELETED                 = "FAVORITEISDELETED";
		/// <summary>
		/// Stored procedure names run through the handler. SP_SELECT and SP_SELECT_BYNAME take one
		/// filter parameter, SP_SELECT_ALL takes none, SP_SELECT_MAXID goes to GetNextID, and
		/// insert, update and delete take the arrays built below.
		/// </summary>
		public readonly string  SP_SELECT                               = "FAVORITE_SELECT";
		public readonly string  SP_SELECT_ALL                           = "FAVORITE_SELECT_ALL";
		public readonly string  SP_SELECT_BYNAME                        = "FAVORITE_SELECT_BYNAME";
		public readonly string  SP_SELECT_MAXID                         = "FAVORITE_SELECT_MAXID";
		public readonly string  SP_INSERT                               = "FAVORITE_INSERT";
		public readonly string  SP_UPDATE                               = "FAVORITE_UPDATE";
		public readonly string  SP_DELETE                               = "FAVORITE_DELETE";
		/// <summary>
		/// Slots of each field in the eight-slot insert array built by Create. The one-parameter
		/// selects and the delete use slot 0, and Update reuses these constants with each value
		/// placed one slot earlier.
		/// </summary>
		public readonly int     FAVORITEID_INDEX                        = 0;
		public readonly int     FAVORITENAME_INDEX                      = 1;
		public readonly int     FAVORITEIMAGEFILENAME_INDEX             = 2;
		public readonly int     FAVORITEEMBEDDEDIMAGE_INDEX             = 3;
		public readonly int     FAVORITELASTUPDATED_INDEX               = 4;
		public readonly int     FAVORITENOTES_INDEX                     = 5;
		public readonly int     FAVORITESORT_INDEX                      = 6;
		public readonly int     FAVORITEISDELETED_INDEX                 = 7;
		/// <summary>
		/// OleDb passes parameters to a procedure by position, so the order of each array matters
		/// more than these names.
		/// </summary>
		public readonly string  FAVORITEID_PARAMETERNAME                = "@FavoriteID";
		public readonly string  FAVORITENAME_PARAMETERNAME              = "@FavoriteName";
		public readonly string  FAVORITEIMAGEFILENAME_PARAMETERNAME     = "@FavoriteImageFileName";
		public readonly string  FAVORITEEMBEDDEDIMAGE_PARAMETERNAME     = "@FavoriteEmbeddedImage";
		public readonly string  FAVORITELASTUPDATED_PARAMETERNAME       = "@FavoriteLastUpdated";
		public readonly string  FAVORITENOTES_PARAMETERNAME             = "@FavoriteNotes";
		public readonly string  FAVORITESORT_PARAMETERNAME              = "@FavoriteSort";
		public readonly string  FAVORITEISDELETED_PARAMETERNAME         = "@FavoriteIsDeleted";
		/// <summary>
		/// Last ID produced by GetNextID, handed back to the handler on the next call;
		/// GetNextID(int) overwrites it first.
		/// </summary>
		private int             nextID                                  = 0;
		/// <summary>
		/// Set when a stored procedure or thread removal reports failure during a save.
		/// </summary>
		private bool            saveFailed                              = false;
		public UserFavorites()
		{

		}

		//	Load DataTable
		public DataTable Load( DataTable systemDataTable )
		{
		        //	Get the UserDataTable
			easyThreadsSystemUserDAO_Handler	dataAccessObject		= new easyThreadsSystemUserDAO_Handler();
		        // A null parameter array with SP_SELECT_ALL reads every stored favourite into a
		        // table named TABLE_NAME.
		        DataTable                           userDataTable                           = dataAccessObject.GetUserDataTable( SP_SELECT_ALL, null, TABLE_NAME );

		        //	Load the data
		        systemDataTable                 = dataAccessObject.LoadUserData( systemDataTable, userDataTable, FIELD_FAVORITEID, "" );

		        //	Clean up
		        dataAccessObject                = null;
		        userDataTable                   = null;

		        //	Return DataTable for Save
			return systemDataTable;
		}

		//	Load DataTable given filter id
		public DataTable Load( DataTable systemDataTable, int id )
		{
		        //	Get the UserDataTable
		        easyThreadsSystemUserDAO_Handler        dataAccessObject                = new easyThreadsSystemUserDAO_Handler();
		        OleDbParameter [        ]               parameters                      = new OleDbParameter[ 1 ];
		        // The ID index constant is 0, so this fills the only slot of the array.
		        OleDbParameter                          parameter                       = new OleDbParameter( FAVORITEID_PARAMETERNAME,  id );		
		
		        parameters[ FAVORITEID_INDEX ]          = parameter;

		        // SP_SELECT returns only the record for this ID, and the same id is also passed to
		        // LoadUserData below.
		        DataTable                               userDataTable                   = dataAccessObject.GetUserDataTable( SP_SELECT, parameters, TABLE_NAME );

		        //	Load the data
		        systemDataTable                 = dataAccessObject.LoadUserData( systemDataTable, userDataTable, FIELD_FAVORITEID, "", id );

		        //	Clean up
		        dataAccessObject                = null;
		        userDataTable                   = null;

		        //	Return DataTable for Save
		        return systemDataTable;
		}

		//	Load DataTable given filter value
		public DataTable Load( DataTable systemDataTable, string name )
		{
		        //	Get the UserDataTable
		        easyThreadsSystemUserDAO_Handler        dataAccessObject                = new easyThreadsSystemUserDAO_Handler();
                        CommonFormatFunctions                   converter                       = new CommonFormatFunctions();
		        OleDbParameter [        ]               parameters                      = new OleDbParameter[ 1 ];
		        // The name sent to the procedure goes through FormatStringForSave, but
		        // LoadUserData below receives the name as given.
		        OleDbParameter                          parameter                       = new OleDbParameter( FAVORITENAME_PARAMETERNAME,  converter.FormatStringForSave( name ) );		

		        // FAVORITEID_INDEX is 0 and serves here as the only slot, which holds the name
		        // parameter.
		        parameters[ FAVORITEID_INDEX ]          = parameter;

		        DataTable                               userDataTable                   = dataAccessObject.GetUserDataTable( SP_SELECT_BYNAME, parameters, TABLE_NAME );

		        //	Load the data
		        systemDataTable                 = dataAccessObject.LoadUserData( systemDataTable, userDataTable, FIELD_FAVORITEID, FIELD_FAVORITENAME, "", name );

		        //	Clean up
		        dataAccessObject                = null;
		        userDataTable                   = null;
                converter                       = null;

		        //	Return DataTable for Save
		        return systemDataTable;
		}

		//	Save all of the Rows in the DataTable
		public bool Save( DataTable systemDataTable )
		{
		        // A null table counts as a successful save of nothing; otherwise the result is
		        // read from saveFailed after the loop.
		        bool                                    saveSuccess = false;
		        //	Get the UserDataTable
		        easyThreadsSystemUserDAO_Handler        dataAccessObject                = new easyThreadsSystemUserDAO_Handler();
		        // Read once, this snapshot of the stored records is what Update compares each row
		        // against. Rows written during this save are not added to it.
		        DataTable                               userDataTable                   = dataAccessObject.GetUserDataTable( SP_SELECT_ALL, null, TABLE_NAME );

                        //	Save each row from the SystemDataTable
                        if ( systemDataTable != null )
                        {
		                // Reset on every call, because Create, Update and Delete only ever set the
		                // flag to true.
		                saveFailed      = false;

		                // Only rows that are added, modified or deleted reach SaveData. The rows are
		                // read into an array first, as accepting a Deleted row removes it from the
		                // table.
		                foreach ( DataRow systemDataRow in systemDataTable.Select( "", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted ) )
		                {
		                        // CurrentRows also returns Unchanged rows, and they are skipped
		                        // here. Added, Modified and Deleted rows go on.
		                        if ( systemDataRow.RowState != DataRowState.Unchanged )
		                        {
		                                if ( systemDataRow.RowState != DataRowState.Unchanged )
		                                {
		                                        // The table SaveData returns is dropped, so every
		                                        // row is compared with the same snapshot read above.
		                                        SaveData( userDataTable, systemDataRow );
		                                        // A failed row and the rows after it keep their changes
		                                        // for a later Save. The row is accepted after SaveData,
		                                        // which chooses Create, Update or Delete from its state.
		                                        if ( saveFailed )
		                                        {
		                                                break;
		                                        }
		                                        // Accepting a Deleted row removes it from the table,
		                                        // and an Added or Modified row becomes Unchanged, so
		                                        // a repeat Save does not send it again.
		                                        systemDataRow.AcceptChanges();
		                                }
		                        }
		                }

		                // Example: three changed rows where the second row's insert fails. The
		                // first row is accepted, the loop stops at the second, the second and
		                // third keep their states, and false is returned.
		                saveSuccess     = ( saveFailed == false );
		        }
		        else
		        {
		                saveSuccess     = true;
		        }
		        
		        //	Clean up
		        dataAccessObject                = null;
		
		        //	Return status of Save
		        return  saveSuccess;
        }
		
       	//	Save DataTable for given id
		public DataTable Save( DataTable    systemDataTable, int    id )
		{
                        // A null table is returned as it is, with nothing saved.
                        if ( systemDataTable!= null )
                        {
		                // Without the ID column the filter below cannot be built, so nothing is
		                // saved.
		                if ( systemDataTable.Columns.Contains( FIELD_FAVORITEID ) )
		                {
		                        // Select without a state argument searches current rows only, so a
		                        // row already deleted from the table is not found here and its
		                        // removal is not sent to the store.
		                        DataRow[        ] systemDataRows = systemDataTable.Select( FIELD_FAVORITEID + " = " + id );

		                        // Only the first match is saved, and it is not accepted, so it
		                        // keeps its RowState and a later full Save sends it again. This
		                        // overload returns the table instead of a status, and saveFailed
		                        // keeps whatever this call set until the next full Save resets it.
		                        if( systemDataRows.Length > 0 )
		                        {
		                                // A fresh snapshot is read for this one row. An Unchanged
		                                // row matches no case in SaveData, so no stored procedure
		                                // runs.
		                                SaveData( new easyThreadsSystemUserDAO_Handler().GetUserDataTable( SP_SELECT_ALL, null, TABLE_NAME ), systemDataRows[ 0 ] );
		                        }
		                }
		        }

		        //	Return DataTable for Save
		        return systemDataTable;
		}

		//	Save DataTable for given name
		public DataTable Save( DataTable systemDataTable, string name )
		{
                        // FormatStringForSave turns the name into the value placed between single
                        // quotes in the Select filter below.
                        CommonFormatFunctions   converter       = new CommonFormatFunctions();

                        if ( systemDataTable != null )
                        {
		                if ( systemDataTable.Columns.Contains( FIELD_FAVORITENAME ) )
		                {
		                        // As in the ID overload, only current rows are searched, and the
		                        // filter compares FAVORITENAME with the formatted name in quotes.
		                        DataRow []        systemDataRows= systemDataTable.Select( FIELD_FAVORITENAME + " = '" + converter.FormatStringForSave(name) + "'");
		
		                        if( systemDataRows.Length > 0 )
		                        {
			                        // Saved the same way as in the ID overload: a fresh snapshot,
			                        // and the row is not accepted afterwards.
			                        SaveData( new easyThreadsSystemUserDAO_Handler().GetUserDataTable( SP_SELECT_ALL, null, TABLE_NAME ), systemDataRows[ 0 ] );
		                        }
		                }
		        }

		        //	Clean up
                        converter               = null;

		        //	Return DataTable for Save
		        return systemDataTable;
		}

		//	Save selected DataRow
		private DataTable SaveData( DataTable userDataTable, DataRow systemDataRow )
		{
		        // Unchanged and Detached rows match no case, and the snapshot comes back
		        // untouched.
		        switch ( systemDataRow.RowState )
		        {
		                case DataRowState.Added    :    userDataTable = Create( userDataTable, systemDataRow );    break;
		                case DataRowState.Modified :    userDataTable = Update( userDataTable, systemDataRow );    break;
		                case DataRowState.Deleted  :    userDataTable = Delete( userDataTable, systemDataRow );    break;
		        }
		        
		        //	Return UserDataTable
		        return userDataTable;
		}

		//	Create the UserDataRow indicated by systemDataRow
		private DataTable Create( DataTable userDataTable, DataRow systemDataRow )
		{
		        // Enum.GetName gives the member name of ChangeCode.ADD in upper case, and that
		        // text is carried into the three-argument overload.
		        string                                  currentChangeCodeText       = Enum.GetName( typeof( easyThreadsSystemUserDAO_Handler.ChangeCode ), easyThreadsSystemUserDAO_Handler.ChangeCode.ADD ).ToString().ToUpper();

		        userDataTable                   = Create( userDataTable, systemDataRow, currentChangeCodeText );

		        return userDataTable;
		}

		//	Create the UserDataRow indicated by systemDataRow
		private DataTable Create(   DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText )
		{
		        // The ID is read as text and then converted, so a DBNull ID becomes an empty
		        // string and Convert.ToInt32 throws FormatException. Deleted rows never reach this
		        // line, because SaveData sends them to Delete and Delete skips Create for them.
		        int                                     currentID                   = Convert.ToInt32( systemDataRow[ FIELD_FAVORITEID ].ToString() );

		        //	Get the UserDataTable
		        easyThreadsSystemUserDAO_Handler        dataAccessObject        = new easyThreadsSystemUserDAO_Handler();
		        CommonFormatFunctions                   formatter               = new CommonFormatFunctions();
		
		        // Exists asks the store, not the snapshot, so a record written after the snapshot
		        // was read is still seen.
		        bool                                    isExists        = Exists( currentID );
		
		        // An Added row whose ID is already stored becomes an update. Update only calls
		        // back into Create when Exists is false, so the two do not call each other in a
		        // loop while the store is unchanged.
		        if ( isExists == true )
		        {
		                //	If found, to Update
		                userDataTable         = Update( userDataTable, systemDataRow, currentChangeCodeText );
		        }
		        else
		        {
		                // The handler converts the flag from its text form. A row that is flagged
		                // deleted and missing from the store is neither inserted nor counted as a
		                // failure.
		                bool                            isDeleted       = dataAccessObject.ConvertStringToBoolean( systemDataRow[ FIELD_FAVORITEISDELETED ].ToString() );
		
		                if ( isDeleted == true )
		                {
		                        //	If IsDeleted is true, Do Nothing
		                }
		                else
		                {
		                        //	If not found, to Insert
                                        OleDbParameter[         ] parameters            = new OleDbParameter[8];
		                        OleDbParameter                  parameter;
		
		                        // ID and IsDeleted are sent as raw column values; the other six
		                        // fields are turned into strings and passed through
		                        // FormatStringForSave.
		                        parameter                       = new OleDbParameter( FAVORITEID_PARAMETERNAME,             systemDataRow[ FIELD_FAVORITEID ] );
		                        parameters[ FAVORITEID_INDEX ]  = parameter;
	
		                        parameter                       = new OleDbParameter( FAVORITENAME_PARAMETERNAME,           (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITENAME ].ToString() ) );
		                        parameters[ FAVORITENAME_INDEX ]= parameter;
		
		                        parameter                       = new OleDbParameter( FAVORITEIMAGEFILENAME_PARAMETERNAME,  (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITEIMAGEFILENAME ].ToString() ) );
		                        parameters[ FAVORITEIMAGEFILENAME_INDEX ]       = parameter;
		
		                        parameter                       = new OleDbParameter( FAVORITEEMBEDDEDIMAGE_PARAMETERNAME,  (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITEEMBEDDEDIMAGE ].ToString() ) );
		                        parameters[ FAVORITEEMBEDDEDIMAGE_INDEX ]       = parameter;
		
		                        parameter                       = new OleDbParameter( FAVORITELASTUPDATED_PARAMETERNAME,    (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITELASTUPDATED ].ToString() ) );
		                        parameters[ FAVORITELASTUPDATED_INDEX ]         = parameter;
		
		                        parameter                       = new OleDbParameter( FAVORITENOTES_PARAMETERNAME,          (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITENOTES ].ToString() ) );
		                        parameters[ FAVORITENOTES_INDEX ]       = parameter;
		
		                        parameter                       = new OleDbParameter( FAVORITESORT_PARAMETERNAME,            (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITESORT ].ToString() ) );
		                        parameters[ FAVORITESORT_INDEX ]        = parameter;
		
		                        // IsDeleted is sent as the raw column value; this branch only runs
		                        // when that flag converted to false.
		                        parameter                       = new OleDbParameter( FAVORITEISDELETED_PARAMETERNAME,      systemDataRow[ FIELD_FAVORITEISDELETED ] );
		                        parameters[ FAVORITEISDELETED_INDEX ]   = parameter;
		
		                        // The insert runs on the handler's user connection string. A false
		                        // result only sets saveFailed, and the method still returns the
		                        // snapshot normally.
		                        bool                            success                 = dataAccessObject.ExecuteSproc( SP_INSERT, parameters, dataAccessObject.UserConnectionString );

		                        if ( success == false )
		                        {
		                                saveFailed      = true;
		                        }
		                }
		        }
		        
		        //	Clean up
		        dataAccessObject        = null;
		        formatter               = null;

		        //	Return UserDataTable
		        return userDataTable;
		}

		//	Update the UserDataRow indicated by systemDataRow
		private DataTable Update( DataTable userDataTable, DataRow systemDataRow )
		{
		        // Same change-code pattern as Create, here with ChangeCode.CHANGE.
		        string                                  currentChangeCodeText       = Enum.GetName( typeof( easyThreadsSystemUserDAO_Handler.ChangeCode ), easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE ).ToString().ToUpper();

		        userDataTable           = Update( userDataTable, systemDataRow, currentChangeCodeText );
		        
		        return userDataTable;
		}
		
		//	Update the UserDataRow indicated by systemDataRow
		private DataTable Update(   DataTable userDataTable, DataRow systemDataRow, string    currentChangeCodeText )
		{
		        // The Current version of the ID is read. Modified rows come here from SaveData,
		        // and Added rows come through Create when their record already exists.
		        int                                     currentID               = Convert.ToInt32( systemDataRow[ FIELD_FAVORITEID ].ToString() );

		        //	Get the UserDataTable
		        easyThreadsSystemUserDAO_Handler        dataAccessObject        = new easyThreadsSystemUserDAO_Handler();
                        CommonFormatFunctions                   formatter               = new CommonFormatFunctions();

		        // Both checks run before branching: the store lookup decides between insert and
		        // update, and the IsDeleted flag decides whether the update becomes a delete.
		        bool                                    isExists                = Exists( currentID );
		        bool                                    isDeleted               = dataAccessObject.ConvertStringToBoolean( systemDataRow[ FIELD_FAVORITEISDELETED ].ToString() );

		        // Record missing: a live row is inserted through Create, a row flagged deleted is
		        // dropped with no store call, and in both cases the method returns early.
		        if( isExists == false )
		        {
		                //	If not found and not deleted, to Create
		                if ( isDeleted == false ) 
		                {
		                        userDataTable   = Create( userDataTable, systemDataRow, currentChangeCodeText );
		                }

		                return userDataTable;
		        }
		        else
		        {
		                // Record present and flagged deleted: the update becomes a delete, which
		                // also removes the favourite's threads.
		                if ( isDeleted == true )
		                {
		                        //  If IsDeleted is true, to Delete
		                        userDataTable   = Delete( userDataTable, systemDataRow );

		                        return userDataTable;
		                }
		                else
                        {
        		                // The row is compared against the caller's snapshot, not the
        		                // store. A record that Exists found but that is absent from the
        		                // snapshot counts as changed, because IsChanged returns false when
        		                // either row is null.
        		                DataRow                 userDataRow             = Find( userDataTable, currentID );
        		                bool                    isChanged               = false;

                                        if ( userDataRow != null )
                                        {
                	                        isChanged       = IsChanged( userDataRow, systemDataRow );
                                        }
                                        else
                                        {
		                                isChanged       = true;
		                        }

		                        // When no compared field differs, SP_UPDATE is not called even
		                        // though the row is Modified, and the full Save then accepts the
		                        // row.
		                        if( isChanged == true )
		                        {
        		                        //	If found and is not to be deleted, IsChanged, to Update
        		                        OleDbParameter[         ] parameters    = new OleDbParameter[7];
        		                        // Each value goes one slot before its own index constant,
        		                        // and the ID goes to slot 6, so the array reads name,
        		                        // image file name, embedded image, last updated, notes,
        		                        // sort, then ID. IsDeleted is not sent.
        		                        OleDbParameter          parameter;
        		
        		                        parameter       = new OleDbParameter( FAVORITEID_PARAMETERNAME,             systemDataRow[ FIELD_FAVORITEID ] );
        		                        parameters[ FAVORITESORT_INDEX ]        = parameter;
        		
        		                        parameter       = new OleDbParameter( FAVORITENAME_PARAMETERNAME,           (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITENAME ].ToString() ) );
        		                        parameters[ FAVORITEID_INDEX ]  = parameter;
        		
        		                        parameter       = new OleDbParameter( FAVORITEIMAGEFILENAME_PARAMETERNAME,  (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITEIMAGEFILENAME ].ToString() ) );
        		                        parameters[ FAVORITENAME_INDEX ]        = parameter;
        		
        		                        parameter       = new OleDbParameter( FAVORITEEMBEDDEDIMAGE_PARAMETERNAME,  (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITEEMBEDDEDIMAGE ].ToString() ) );
        		                        parameters[ FAVORITEIMAGEFILENAME_INDEX ]       = parameter;
        		
        		                        parameter       = new OleDbParameter( FAVORITELASTUPDATED_PARAMETERNAME,    (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITELASTUPDATED ].ToString() ) );
        		                        parameters[ FAVORITEEMBEDDEDIMAGE_INDEX ]       = parameter;
        		
        		                        parameter       = new OleDbParameter( FAVORITENOTES_PARAMETERNAME,          (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITENOTES ].ToString() ) );
        		                        parameters[ FAVORITELASTUPDATED_INDEX ]         = parameter;
        		
        		                        parameter       = new OleDbParameter( FAVORITESORT_PARAMETERNAME,           (object)formatter.FormatStringForSave( systemDataRow[ FIELD_FAVORITESORT ].ToString() ) );
        		                        parameters[ FAVORITENOTES_INDEX ]       = parameter;

        		                        // The update runs on the user connection, and a failure
        		                        // only sets saveFailed.
        		                        bool            success                 = dataAccessObject.ExecuteSproc( SP_UPDATE, parameters, dataAccessObject.UserConnectionString );

        		                        if ( success == false )
        		                        {
        		                                saveFailed      = true;
        		                        }
		                        }
                        }
		        }
		        
		        //	Clean up
		        dataAccessObject                = null;
		        formatter                       = null;

		        //	Return UserDataTable
		        return userDataTable;
		}
		
		//	Delete the UserDataRow indicated by systemDataRow
		private DataTable Delete( DataTable userDataTable, DataRow systemDataRow )
		{
		        easyThreadsSystemUserDAO_Handler        dataAccessObject                = new easyThreadsSystemUserDAO_Handler();
		        // This change-code text is passed to Create when the record is missing from the
		        // store.
		        string                                  currentChangeCodeText           = Enum.GetName( typeof(easyThreadsSystemUserDAO_Handler.ChangeCode ), easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE ).ToString().ToUpper();

		        // A row in the Deleted state has no Current version and reading one throws, so its
		        // ID comes from the Original version. A live row flagged for deletion through
		        // Update uses Current.
		        DataRowVersion                          idVersion                       = ( systemDataRow.RowState == DataRowState.Deleted ) ? DataRowVersion.Original : DataRowVersion.Current;
		        int                                     currentID                       = Convert.ToInt32( systemDataRow[ FIELD_FAVORITEID, idVersion ].ToString() );
		        // A row still present in its table is flagged deleted before Exists runs. If the
		        // record is missing, the Create call below sees this flag and inserts nothing, so a
		        // deleted favourite is never re-created. A row removed from its table skips Create.
		        if ( systemDataRow.RowState != DataRowState.Deleted )
		        {
		                // The write lands on the caller's own row, so the flag stays set in the
		                // caller's table after the save.
		                systemDataRow[ FIELD_FAVORITEISDELETED ]= true;
		        }
		        
		        bool                                    isExists                        = Exists( currentID );

		        if ( isExists == false && systemDataRow.RowState != DataRowState.Deleted )
		        {
		                //	If not found, to Create
		                userDataTable                   = Create( userDataTable, systemDataRow, currentChangeCodeText );
		        }
		        
		        // Threads are removed first, whether or not the record exists. If that fails,
		        // SP_DELETE is not run and the save is marked failed, so the favourite stays
		        // stored for a later attempt.
		        bool                                    successThreads                  = deleteFavoriteThreads( currentID );

		        if ( successThreads == true )
		        {
		                OleDbParameter[ ]                       parameters              = new OleDbParameter[1];
		                OleDbParameter                          parameter;
		                // currentID was read from the matching row version, so this also works for
		                // rows already removed from the table.
		                parameter                               = new OleDbParameter( FAVORITEID_PARAMETERNAME, currentID );
		                parameters[ FAVORITEID_INDEX ]          = parameter;

		                // Example: deleting ID 7, the threads are removed but SP_DELETE fails.
		                // saveFailed is set, the full Save stops, and the row stays Deleted in the
		                // caller's table.
		                bool                                    success                 = dataAccessObject.ExecuteSproc( SP_DELETE, parameters, dataAccessObject.UserConnectionString );

		                if ( success == false )
		                {
		                        saveFailed      = true;
		                }
                }
                else
                {
                        saveFailed      = true;
                }
		
		        //	Clean up
		        dataAccessObject                = null;

		        //	Return UserDataTable
		        return userDataTable;
		}

                /// <summary>
                /// A new UserFavoriteThreads removes the threads of this favourite, and its result
                /// decides whether Delete goes on to SP_DELETE.
                /// </summary>
                private bool deleteFavoriteThreads( int favoriteid )
                {
                        UserFavoriteThreads     favoriteThreads         = new UserFavoriteThreads();
                        bool                    successThreads          = favoriteThreads.DeleteByFavorite( favoriteid );
                        favoriteThreads                                 = null;

                        return successThreads;
                }
		
		//	Data Handling methods
		//	Find the data row
		public DataRow[] Find( int id )
		{
                        // Each call is one store query through SP_SELECT, and Exists makes one for
                        // every row saved. The array is empty when no record matches.
                        easyThreadsSystemUserDAO_Handler        dataAccessObject                = new easyThreadsSystemUserDAO_Handler();
                        OleDbParameter[]                        parameters                      = new OleDbParameter[1];
                        OleDbParameter                          parameter                       = new OleDbParameter( FAVORITEID_PARAMETERNAME,  id );		

                        parameters[ FAVORITEID_INDEX ]          = parameter;
                        DataTable                               userDataTable                   = dataAccessObject.GetUserDataTable( SP_SELECT, parameters, TABLE_NAME );
                        // The returned rows are filtered again on the ID column, so rows the
                        // procedure returns for other IDs are dropped.
                        DataRow []				userDataRows		= userDataTable.Select( FIELD_FAVORITEID + " = " + id );

                        //	Clean up
                        dataAccessObject                                = null;
                        userDataTable                                   = null;

                        //	Return matching DataRow
			return userDataRows;
		}

                //	Data Handling methods
		//	Find the data row
		public DataRow Find( DataTable userDataTable, int id )
		{
		        DataRow				foundDataRow		= null;
                        // Searches a table already in memory, such as the snapshot, with no
                        // database call. Only the first match is used, and null means none was
                        // found.
                        DataRow []                      foundDataRows           = userDataTable.Select( FIELD_FAVORITEID + " = " + id );
if ( foundDataRows!= null )
{
                        if ( foundDataRows.Length > 0 )
                        {
		                foundDataRow = foundDataRows[ 0 ];
                        }
}

                        //	Return matching DataRow
			return foundDataRow;
		}

		//	Determine whether or not the UserDataRow Exists
		public bool Exists( int id )
		{
		        // True when Find(id) returns at least one row, so each call costs one store query.
		        bool isExists = false;
		        DataRow[] foundRows = Find( id );
		
		        if ( foundRows.Length > 0 )
		        {
		                isExists = true;
		        }

		        return isExists;
		}

                //	Determine whether or not the systemDataRow has changed from the userDataRow
		public bool IsChanged( DataRow userDataRow, DataRow systemDataRow )
		{
		        // Compares the text forms of seven fields; IsDeleted is not compared. A null row
		        // on either side gives false.
		        bool                                    isChanged               = false;

		        // Example: a stored sort of integer 3 and a row sort of string "3" both print as
		        // "3", so the two rows count as equal.
		        if ( userDataRow != null && systemDataRow != null )
		        {
		                //	Look for changes
		                if
		                (
	                                userDataRow[ FIELD_FAVORITEID ].ToString()              != systemDataRow[ FIELD_FAVORITEID ].ToString()                 ||
		                        userDataRow[ FIELD_FAVORITENAME ].ToString()            != systemDataRow[ FIELD_FAVORITENAME ].ToString()               ||
		                        userDataRow[ FIELD_FAVORITEIMAGEFILENAME ].ToString()   != systemDataRow[ FIELD_FAVORITEIMAGEFILENAME ].ToString()      ||
		                        userDataRow[ FIELD_FAVORITEEMBEDDEDIMAGE ].ToString()   != systemDataRow[ FIELD_FAVORITEEMBEDDEDIMAGE ].ToString()      ||
		                        userDataRow[ FIELD_FAVORITELASTUPDATED ].ToString()     != systemDataRow[ FIELD_FAVORITELASTUPDATED ].ToString()        ||
		                        userDataRow[ FIELD_FAVORITENOTES ].ToString()           != systemDataRow[ FIELD_FAVORITENOTES ].ToString()              ||
		                        userDataRow[ FIELD_FAVORITESORT ].ToString()            != systemDataRow[ FIELD_FAVORITESORT ].ToString()
		                )
		                {
		                        isChanged       = true;
		                }
		        }
                
		        return isChanged;
		}

                public int GetNextID()
                {
                        // The handler receives the last ID this instance produced, along with
                        // SP_SELECT_MAXID, the table name and the ID field. Its result becomes the
                        // new nextID, so a second call on the same instance starts from the first
                        // call's answer.
                        easyThreadsSystemUserDAO_Handler        dataAccessObject        = new easyThreadsSystemUserDAO_Handler();
                        nextID = dataAccessObject.GetNextID( nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_FAVORITEID );

                        dataAccessObject        = null;

		        return nextID;
                }

                public int GetNextID( int nextid )
                {
		        // Seeds nextID with the caller's value before the lookup, so the handler receives
		        // it as the previous ID.
		        nextID = nextid;
		        nextID = GetNextID();

		        return nextID;
                }
	}
}
