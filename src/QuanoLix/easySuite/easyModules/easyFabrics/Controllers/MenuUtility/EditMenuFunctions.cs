/*
 * Carries out the Edit menu's Cut, Copy and Paste against whatever the open chart offers: a
 * focused TextBox on the chart form, the edit box of the grid's current column, or the grid's
 * selected rows. Each action first checks that its menu item exists, is enabled and visible, then
 * calls SetCurrentControl to fill the currentControl_ fields, and ends with clearCurrentControls,
 * so those fields hold a target only during one action. Copying rows stores them as delimited
 * strings in copyRowDetailArray, which Paste turns back into new grid rows through AddRow. The
 * set...Enabled methods send every Edit item's current state back so only one flag changes.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.TreeViewController;
namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MenuUtility {
	public class EditMenuFunctions{
		private const string MODULENAME="EditMenuFunctions.cs";
		public OpenChartsController.OpenChartsManager openChartsManager;
		public EditMenu editMenu;
		public ToolsMenu toolsMenu;

		/// <summary>
		/// Resolved in the constructor and compared by exact type in getCurrentTextBox and
		/// getTextBox; if resolution failed the value is null and no control ever matches.
		/// </summary>
		private Type typeTextBox=null;
		private Type typeLabel=null;
		
		/// <summary>
		/// SetCurrentControl sets either the DataRow or one of the two text boxes, and
		/// clearCurrentControls empties all four after each action.
		/// </summary>
		public DataGridTextBox currentControl_DataGridTextBox=null;
		public DataRow currentControl_DataRow=null;
		public TextBox currentControl_TextBox;
		public Control currentControl_Unknown=null;

		/// <summary>
		/// Rows captured by the last row Copy, each with its first delimited field removed; Paste
		/// consumes the array and sets it back to null.
		/// </summary>
		private string[] copyRowDetailArray;
		/// <summary>
		/// Cell position saved by SetControl just before it moves the current cell.
		/// </summary>
		private int previousRowNumber=0;
		private int previousColumnNumber=0;

		/// <summary>
		/// Appended to each copied row; charDelimiter is built from it only in the constructors, so
		/// changing this field later does not change how Paste splits.
		/// </summary>
		public string delimiter=";";

		/// <summary>
		/// Cell position that resetCurrentControl moves the grid back to.
		/// </summary>
		private int m_intPreviousRowNumber=0;
		private int m_intPreviousColumnNumber=0;

		public char[] charDelimiter;

		/// <summary>
		/// Both constructors resolve the TextBox and Label types through getType, which shows a
		/// message box instead of throwing when a name cannot be resolved.
		/// </summary>
		public EditMenuFunctions(){
			if (typeTextBox==null){
				typeTextBox=this.getType("System.Windows.Forms.TextBox");
				typeLabel=this.getType("System.Windows.Forms.Label");
			}
			this.charDelimiter=delimiter.ToCharArray();
		}
		/// <summary>
		/// Any argument may be null: the Edit actions return at once while editMenu is null, and
		/// grid work is skipped while openChartsManager or its current chart is null.
		/// </summary>
		public EditMenuFunctions(EditMenu editmenu, ToolsMenu toolsmenu, OpenChartsController.OpenChartsManager openchartsmanager){
			if (typeTextBox==null){
				typeTextBox=this.getType("System.Windows.Forms.TextBox");
				typeLabel=this.getType("System.Windows.Forms.Label");
			}
			this.charDelimiter=delimiter.ToCharArray();
			this.editMenu=editmenu;
			this.toolsMenu=toolsmenu;
			this.openChartsManager=openchartsmanager;
		}
		/// <summary>
		/// A form TextBox is cut only when it has selected text, while the grid's edit box is cut
		/// without that check; when grid rows are selected neither text target is set, so nothing
		/// is cut.
		/// </summary>
		public void Cut(System.Object sender, EventArgs e){
			if (this.editMenu!=null){
				if (this.editMenu.menuItemEditCut!=null){
					// A call while the item is disabled or hidden does nothing at all, not even
					// the clearing of the current-control fields.
					if ((this.editMenu.menuItemEditCut.Enabled) && (this.editMenu.menuItemEditCut.Visible)){
						this.SetCurrentControl();
						if (currentControl_TextBox!=null){
							if (currentControl_TextBox.SelectedText!=""){
								currentControl_TextBox.Cut();
								this.setPasteEnabled(true);
							}
						} else if(currentControl_DataGridTextBox!=null){
							currentControl_DataGridTextBox.Cut();
							this.setPasteEnabled(true);
						}
						this.clearCurrentControls();

					}
				}
			}
		}
		public void Copy(System.Object sender, EventArgs e){
			if (this.editMenu!=null){
				if (this.editMenu.menuItemEditCopy!=null){
					if ((this.editMenu.menuItemEditCopy.Enabled) && (this.editMenu.menuItemEditCopy.Visible)){
						this.SetCurrentControl();
						// Row copying only fills copyRowDetailArray; it neither writes to the
						// Clipboard nor enables Paste.
						if(currentControl_DataRow!=null){
							if (this.openChartsManager!=null){
								if (this.openChartsManager.currentChart!=null){
									if (this.openChartsManager.currentChart.currentGrid!=null){
										
										// The array is sized from getNumberOfSelectedRows but
										// filled by position in currentSelectedRowIndexes, so the
										// two must agree in count; slots whose row could not be
										// read stay null and Paste skips them.
										int intNumberOfSelectedRows=this.openChartsManager.currentChart.currentGrid.getNumberOfSelectedRows();
										this.copyRowDetailArray=new String[intNumberOfSelectedRows];
										this.openChartsManager.currentChart.currentGrid.setCurrentSelectedRows();
										for(int k=0; k<this.openChartsManager.currentChart.currentGrid.currentSelectedRowIndexes.Length;k++){
											if (this.openChartsManager.currentChart.currentGrid.CurrentDataView!=null){
												// Selected indexes are positions in CurrentDataView,
												// so rows are taken in the view's current sort and
												// filter order, not the DataTable's.
												DataRow dr=this.openChartsManager.currentChart.currentGrid.CurrentDataView[this.openChartsManager.currentChart.currentGrid.currentSelectedRowIndexes[k]].Row;
												string s=this.openChartsManager.currentChart.currentGrid.getDataFromRow(dr)+this.delimiter;
												if (s!=""){
													// If getDataFromRow returns "12;4;Red", s is
													// "12;4;Red;", the first ';' is at 2, the start
													// becomes 3 and "4;Red;" is stored: the first field
													// is dropped and the trailing delimiter kept.
													int intSemiColon=s.IndexOf(";")+1;
													if (intSemiColon!=-1){
														this.copyRowDetailArray[k]=s.Substring(intSemiColon);
													}
												}
											}											
										}
									}
								}
							}
						} else{
							if (currentControl_TextBox!=null){
								if (currentControl_TextBox.SelectionLength>0){
									currentControl_TextBox.Copy();
									this.setPasteEnabled(true);
								}
							} else if(currentControl_DataGridTextBox!=null){
								if (currentControl_DataGridTextBox.SelectionLength>0){
									currentControl_DataGridTextBox.Copy();
									this.setPasteEnabled(true);
								}
							}
						}
						this.clearCurrentControls();
					}
				}
			}
		}
		public void Paste(System.Object sender, EventArgs e){
			if (this.editMenu!=null){
				if (this.editMenu.menuItemEditPaste!=null){
					if ((this.editMenu.menuItemEditPaste.Enabled) && (this.editMenu.menuItemEditPaste.Visible)){
						this.SetCurrentControl();
						// Nothing is pasted unless the Clipboard holds text, even for rows, whose
						// data come from copyRowDetailArray rather than the Clipboard.
						if (Clipboard.GetDataObject()!=null && Clipboard.GetDataObject().GetDataPresent(DataFormats.Text)){
							if(currentControl_DataRow!=null){
								if(copyRowDetailArray!=null){
									if (this.openChartsManager!=null){
										if (this.openChartsManager.currentChart!=null){
											if (this.openChartsManager.currentChart.currentGrid!=null){
												IDatagridView currentGridInterface=this.openChartsManager.currentChart.currentGrid;
												string[] selectedRows=new String[copyRowDetailArray.Length];
												for(int k=0; k<this.copyRowDetailArray.Length;k++){
													if (this.copyRowDetailArray[k]!=null){
														// Each entry ends with the delimiter, so Split
														// yields an empty last element; "4;Red;9;" gives
														// "4", "Red", "9" and "", so Length-2 picks "9" and
														// result is 9.
														string[] strSplitArray=this.copyRowDetailArray[k].Split(charDelimiter);
														// The value passed first to AddRow is read from the
														// last delimited field of the copied entry, before
														// its trailing delimiter.
														int result=Convert.ToInt32(strSplitArray[strSplitArray.Length-2]);
														// Chart types other than these three add no row.
														// Each case builds a DAO object only to read its
														// FIELD_ names, maps each name to a grid column
														// index and uses that index directly into the split
														// fields; a non-numeric value in an integer field
														// makes Convert.ToInt32 throw.
														switch(this.openChartsManager.currentChart.CurrentChartType){
															case IChartView.ChartTypes.CategoryItems:
																QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems objCategories=new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();
																int intCategory=Convert.ToInt32(strSplitArray[currentGridInterface.getColumnIndexByName(objCategories.FIELD_CATEGORYITEMCATEGORYID)]);
																string strCategoryItem=strSplitArray[currentGridInterface.getColumnIndexByName(objCategories.FIELD_CATEGORYITEMNAME)];
																string strCategoryItemDescription=strSplitArray[currentGridInterface.getColumnIndexByName(objCategories.FIELD_CATEGORYITEMDESCRIPTION)];
																int intCategoryItemParentID=Convert.ToInt32(strSplitArray[currentGridInterface.getColumnIndexByName(objCategories.FIELD_CATEGORYITEMPARENTID)]);
																string strCategoryItemImageFileName=strSplitArray[currentGridInterface.getColumnIndexByName(objCategories.FIELD_CATEGORYITEMIMAGEFILENAME)];
																string strCategoryItemEmbeddedImage=strSplitArray[currentGridInterface.getColumnIndexByName(objCategories.FIELD_CATEGORYITEMEMBEDDEDIMAGE)];
																objCategories=null;
																currentGridInterface.AddRow(result, intCategory, strCategoryItem, strCategoryItemDescription, intCategoryItemParentID, strCategoryItemImageFileName, strCategoryItemEmbeddedImage);
																break;
															case IChartView.ChartTypes.Keywords:
																QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Keywords objKeywords=new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Keywords();
																int intModuleID=Convert.ToInt32(strSplitArray[currentGridInterface.getColumnIndexByName(objKeywords.FIELD_KEYWORDMODULEID)]);
																// strCategoryItem, and intModuleID in the next case,
																// are reused from earlier cases, which C# allows
																// because all switch sections share one scope; here
																// strCategoryItem holds the keyword name.
																strCategoryItem=strSplitArray[currentGridInterface.getColumnIndexByName(objKeywords.FIELD_KEYWORDNAME)];
																currentGridInterface.AddRow(result, intModuleID, strCategoryItem);
																objKeywords=null;
																break;
															case IChartView.ChartTypes.Ratings:
																QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Ratings objRatings=new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Ratings();
																intModuleID=Convert.ToInt32(strSplitArray[currentGridInterface.getColumnIndexByName(objRatings.FIELD_MODULERATINGMODULEID)]);
																string strRatingName=strSplitArray[currentGridInterface.getColumnIndexByName(objRatings.FIELD_RATINGNAME)];
																string strRatingValue=strSplitArray[currentGridInterface.getColumnIndexByName(objRatings.FIELD_RATINGVALUE)];
																string strRatingImageFileName=strSplitArray[currentGridInterface.getColumnIndexByName(objRatings.FIELD_RATINGIMAGEFILENAME)];
																string strRatingEmbeddedImage=strSplitArray[currentGridInterface.getColumnIndexByName(objRatings.FIELD_RATINGEMBEDDEDIMAGE)];
																currentGridInterface.AddRow(result, intModuleID, strRatingName, strRatingValue, strRatingImageFileName, strRatingEmbeddedImage);
																objRatings=null;
																break;
														}
														
													}
												}
												currentGridInterface.unselectAllRows();
												for(int k=0; k<selectedRows.Length;k++){
													
													((DataGrid)currentGridInterface).Select(Convert.ToInt32(selectedRows[k]));
												}

DataGridCell cell = ((DataGrid)currentGridInterface).CurrentCell;
cell.RowNumber = Convert.ToInt32(selectedRows[0]);
((DataGrid)currentGridInterface).CurrentCell = cell;
												// Clearing the array makes each row Copy good for
												// one Paste; a second Paste with rows selected then
												// adds nothing.
												this.copyRowDetailArray=null;
											}
										}
										
									}
								}
							} else{
								// Text pastes go to the target found by SetCurrentControl; when
								// neither text box was found nothing happens.
								if (currentControl_TextBox!=null){
									currentControl_TextBox.Paste();
								} else if(currentControl_DataGridTextBox!=null){
									currentControl_DataGridTextBox.Paste();
								}
							}
						}
						
						this.clearCurrentControls();
					}
				}
			}
		}
		/// <summary>
		/// Resolves a type by name; on failure it shows the exception message through
		/// CommonFormFunctions and returns null instead of throwing.
		/// </summary>
		private Type getType(string strTypeName){
			Type t=null;
			AppDomain domain=AppDomain.CurrentDomain;
			// The handler is removed and added again on every call, so one stays; it answers
			// any unresolved type with the Windows Forms assembly, where TextBox and Label live.
			domain.TypeResolve-=new ResolveEventHandler(MyResolver);
			domain.TypeResolve+=new ResolveEventHandler(MyResolver);              
			try{
				// An unqualified name is searched only in the calling assembly and the core
				// library, so Windows Forms types reach the TypeResolve handler.
				t=System.Type.GetType(strTypeName,true);
			}catch(Exception ex){
				t=null;
				CommonFormFunctions objCF=new CommonFormFunctions();
				DialogResult result=objCF.MsgBox(null, "ERROR: "+ex.Message, "", MessageBoxButtons.OK);
				objCF=null;
			}
			return t;
		}
		/// <summary>
		/// Because the method is static, delegates built from it compare equal, which lets the
		/// removal in getType find the handler added by an earlier call.
		/// </summary>
		private static Assembly MyResolver(object sender, ResolveEventArgs args){
			return typeof(TextBox).Assembly;
		}
		/// <summary>
		/// EnableMenuItems takes the state of all fourteen Edit items in this fixed order, so each
		/// current Enabled value is passed back unchanged and only Paste takes the new value; every
		/// item field must be non-null.
		/// </summary>
		private void setPasteEnabled(bool blnPasteEnabled){
			if (this.editMenu!=null){
				this.editMenu.EnableMenuItems(this.editMenu.menuItemEditUndo.Enabled, 
					this.editMenu.menuItemEditRedo.Enabled, 
					this.editMenu.menuItemEditSeparator1.Enabled, 
					this.editMenu.menuItemEditCut.Enabled, 
					this.editMenu.menuItemEditCopy.Enabled, 
					blnPasteEnabled, 
					this.editMenu.menuItemEditPasteSpecial.Enabled, 
					this.editMenu.menuItemEditSeparator2.Enabled, 
					this.editMenu.menuItemEditClear.Enabled, 
					this.editMenu.menuItemEditSelectAll.Enabled, 
					this.editMenu.menuItemEditSeparator3.Enabled, 
					this.editMenu.menuItemEditFind.Enabled, 
					this.editMenu.menuItemEditReplace.Enabled, 
					this.editMenu.menuItemEditGoTo.Enabled);
			}
		}
		/// <summary>
		/// Same fabric as setPasteEnabled; only Undo changes.
		/// </summary>
		public void setUndoEnabled(bool blnUndoEnabled){
			if (this.editMenu!=null){
				this.editMenu.EnableMenuItems(blnUndoEnabled, 
					this.editMenu.menuItemEditRedo.Enabled, 
					this.editMenu.menuItemEditSeparator1.Enabled, 
					this.editMenu.menuItemEditCut.Enabled, 
					this.editMenu.menuItemEditCopy.Enabled, 
					this.editMenu.menuItemEditPaste.Enabled, 
					this.editMenu.menuItemEditPasteSpecial.Enabled, 
					this.editMenu.menuItemEditSeparator2.Enabled, 
					this.editMenu.menuItemEditClear.Enabled, 
					this.editMenu.menuItemEditSelectAll.Enabled, 
					this.editMenu.menuItemEditSeparator3.Enabled, 
					this.editMenu.menuItemEditFind.Enabled, 
					this.editMenu.menuItemEditReplace.Enabled, 
					this.editMenu.menuItemEditGoTo.Enabled);
			}
		}
		/// <summary>
		/// Same fabric as setPasteEnabled; only Redo changes.
		/// </summary>
		public void setRedoEnabled(bool blnRedoEnabled){
			if (this.editMenu!=null){
				this.editMenu.EnableMenuItems(this.editMenu.menuItemEditUndo.Enabled, 
					blnRedoEnabled, 
					this.editMenu.menuItemEditSeparator1.Enabled, 
					this.editMenu.menuItemEditCut.Enabled, 
					this.editMenu.menuItemEditCopy.Enabled, 
					this.editMenu.menuItemEditPaste.Enabled, 
					this.editMenu.menuItemEditPasteSpecial.Enabled, 
					this.editMenu.menuItemEditSeparator2.Enabled, 
					this.editMenu.menuItemEditClear.Enabled, 
					this.editMenu.menuItemEditSelectAll.Enabled, 
					this.editMenu.menuItemEditSeparator3.Enabled, 
					this.editMenu.menuItemEditFind.Enabled, 
					this.editMenu.menuItemEditReplace.Enabled, 
					this.editMenu.menuItemEditGoTo.Enabled);
			}
		}
		/// <summary>
		/// Does nothing unless a chart with a grid is open.
		/// </summary>
		public void unselectAllRows(){
			if (this.openChartsManager!=null){
				if (this.openChartsManager.currentChart!=null){
					if (this.openChartsManager.currentChart.currentGrid!=null){
						this.openChartsManager.currentChart.currentGrid.unselectAllRows();
					}
				}
			}
		}
		/// <summary>
		/// Selected grid rows take precedence: the current row becomes the DataRow target and no
		/// text box is looked up. Otherwise a focused plain TextBox on the chart form is preferred
		/// over the grid's column edit box. Fields are not reset first, so this relies on
		/// clearCurrentControls having run after the previous action.
		/// </summary>
		public void SetCurrentControl(){
			int intNumberOfSelectedRows=0;
			DataRow drSetCurrentControl;
			if (this.openChartsManager!=null){
				if (this.openChartsManager.currentChart!=null){
					if(this.openChartsManager.currentChart.currentGrid!=null){
						intNumberOfSelectedRows=this.openChartsManager.currentChart.currentGrid.getNumberOfSelectedRows();
					} else if(this.openChartsManager.currentChart.currentForm!=null){
						intNumberOfSelectedRows=0;
					}
					if (intNumberOfSelectedRows>0){
						if (this.openChartsManager.currentChart.currentGrid!=null){
							if (this.openChartsManager.currentChart.currentGrid.dataTable!=null){
								// The row is taken from the DataTable at the grid's
								// CurrentRowIndex, so it is the row under the current cell, which
								// need not be one of the selected rows; with no DataTable no
								// target is set at all.
								drSetCurrentControl=this.openChartsManager.currentChart.currentGrid.dataTable.Rows[((DataGrid)this.openChartsManager.currentChart.currentGrid).CurrentRowIndex];
								this.currentControl_DataRow=drSetCurrentControl;
							}
						}
					} else{
						this.currentControl_TextBox=this.getCurrentTextBox(this.openChartsManager.currentChart);
						if (this.currentControl_TextBox==null){
							this.currentControl_DataGridTextBox=this.getCurrentDataGridTextBox(this.openChartsManager.currentChart);
						}
					}
				}
			}
		}
        /// <summary>
        /// Moves the grid's current cell to the given row and column after remembering the old
        /// position, then takes the edit box of the new column as the DataGridTextBox target.
        /// </summary>
        public void SetControl(int rowNumber, int columnNumber){
			if (this.openChartsManager!=null){
				if (this.openChartsManager.currentChart!=null){
					if (this.openChartsManager.currentChart.currentGrid!=null){
						IDatagridView currentGridInterface=this.openChartsManager.currentChart.currentGrid;
						// DataGridCell is a struct, so this is a copy; it is edited and assigned
						// back to CurrentCell, since changing the copy alone would not move the
						// grid.
						DataGridCell cell = ((DataGrid)currentGridInterface).CurrentCell;
						this.previousRowNumber=((DataGrid)currentGridInterface).CurrentCell.RowNumber;
						this.previousColumnNumber=((DataGrid)currentGridInterface).CurrentCell.ColumnNumber;
						cell.RowNumber =  rowNumber;
						cell.ColumnNumber = columnNumber;
						((DataGrid)currentGridInterface).CurrentCell = cell;
						this.currentControl_DataGridTextBox=getCurrentDataGridTextBox(this.openChartsManager.currentChart);
					}
				}
			}
		}
		public void clearCurrentControls(){
			currentControl_TextBox=null;
			currentControl_DataGridTextBox=null;
			currentControl_DataRow=null;
			currentControl_Unknown=null;
		}
		/// <summary>
		/// Returns the edit TextBox of the column style under the grid's current cell, using only
		/// the first table style. A missing or empty DataTable, or a column whose style type equals
		/// DataGridComboBoxColumn, gives null; every other style is cast to DataGridTextBoxColumn,
		/// so the grid is expected to hold only these two kinds.
		/// </summary>
		private DataGridTextBox getCurrentDataGridTextBox(IChartView currentFormChart){
			DataGridTextBox t=null;
			if (currentFormChart!=null){
				if (currentFormChart.currentGrid!=null){
					if (currentFormChart.currentGrid.dataTable!=null){
						if(currentFormChart.currentGrid.dataTable.Rows.Count>0){
							if ((((DataGrid)currentFormChart.currentGrid).TableStyles!=null)){
								if ((((DataGrid)currentFormChart.currentGrid).TableStyles[0].GridColumnStyles!=null)){
									if (this.openChartsManager!=null){
										if (this.openChartsManager.currentChart.currentGrid!=null){
											if (this.openChartsManager.currentChart.currentGrid!=null){
												// The column number comes from openChartsManager's
												// current grid while the styles come from the
												// parameter; both callers here pass that same chart.
												if (((DataGrid)currentFormChart.currentGrid).TableStyles[0]
													.GridColumnStyles[((DataGrid)openChartsManager.currentChart.currentGrid).CurrentCell.ColumnNumber].GetType()
													==Type.GetType("QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridView.DataGridComboBoxColumn")){}
												else{
												DataGridTextBoxColumn dgTextBoxColumn=((DataGridTextBoxColumn)((DataGrid)currentFormChart.currentGrid).TableStyles[0]
													.GridColumnStyles[((DataGrid)openChartsManager.currentChart.currentGrid).CurrentCell.ColumnNumber]);
												t=(DataGridTextBox)dgTextBoxColumn.TextBox;
												}
											}
										}
									}
								}
								
							}
							
						}
					}
				}
			}
			return t;
		}
		/// <summary>
		/// Kept in currentControl_Unknown until the next clearCurrentControls.
		/// </summary>
		public void setExplicitCurrentControl(Control objControl){
			this.currentControl_Unknown=objControl;
		}
		/// <summary>
		/// Moves the current cell to the position in m_intPreviousRowNumber and
		/// m_intPreviousColumnNumber, using the same copy-and-assign of the DataGridCell struct as
		/// SetControl.
		/// </summary>
		private void resetCurrentControl(){
			if (this.openChartsManager!=null){
				if (this.openChartsManager.currentChart!=null){
					if (this.openChartsManager.currentChart.currentGrid!=null){
						DataGridCell cell = ((DataGrid)this.openChartsManager.currentChart.currentGrid).CurrentCell;
						cell.RowNumber = this.m_intPreviousRowNumber;
						cell.ColumnNumber = this.m_intPreviousColumnNumber;
						((DataGrid)this.openChartsManager.currentChart.currentGrid).CurrentCell = cell;
					}
				}

			}
		}
		/// <summary>
		/// Depth-first search of the form's controls for a focused control whose type is exactly
		/// TextBox; subclasses such as DataGridTextBox do not match, which is why grid edit boxes
		/// are looked up separately. Returns null when none has focus, and also leaves the result
		/// in currentControl_TextBox.
		/// </summary>
		public TextBox getCurrentTextBox(System.Windows.Forms.Form objCurrentForm){
			currentControl_TextBox=null;
			if (objCurrentForm!=null){
				for(int k=0;k<objCurrentForm.Controls.Count;k++){
					if (objCurrentForm.Controls[k].GetType()==this.typeTextBox){
						this.currentControl_TextBox=(TextBox)objCurrentForm.Controls[k];
						if (this.currentControl_TextBox.Focused){
							break;
						} else{
							this.currentControl_TextBox=null;
						}
					} else{
						this.currentControl_TextBox=null;
						// Containers are searched through getTextBox, and the first focused match
						// ends the whole search.
						if (objCurrentForm.Controls[k].Controls.Count>0){
							this.currentControl_TextBox=getTextBox(objCurrentForm.Controls[k]);
							if (this.currentControl_TextBox!=null){
								break;
							}
						}
					}
				}
			}
			return this.currentControl_TextBox;
		}
		/// <summary>
		/// Same search over a grid's child controls, but using is, so any DataGridTextBox subclass
		/// matches as well.
		/// </summary>
		public DataGridTextBox getCurrentTextBox_DataGrid(DataGrid objCurrentGrid){
			currentControl_DataGridTextBox=null;
			if (objCurrentGrid!=null){
				for(int k=0;k<objCurrentGrid.Controls.Count;k++){
					if (objCurrentGrid.Controls[k] is DataGridTextBox){
						this.currentControl_DataGridTextBox=(DataGridTextBox)objCurrentGrid.Controls[k];
						if (this.currentControl_DataGridTextBox.Focused){
							break;
						} else{
							this.currentControl_DataGridTextBox=null;
						}
					} else{
						this.currentControl_DataGridTextBox=null;
						if (objCurrentGrid.Controls[k].Controls.Count>0){
							this.currentControl_DataGridTextBox=getTextBox_DataGrid(objCurrentGrid.Controls[k]);
							if (this.currentControl_DataGridTextBox!=null){
								break;
							}
						}
					}
				}
			}
			return this.currentControl_DataGridTextBox;
		}
		/// <summary>
		/// Recursive step: each call starts by nulling the shared field, and the value returned by
		/// an inner call is assigned back, so the field ends up holding this call's result.
		/// </summary>
		private TextBox getTextBox(Control objControl){
			currentControl_TextBox=null;
			if (objControl!=null){
				for(int k=0;k<objControl.Controls.Count;k++){
					if (objControl.Controls[k].GetType()==this.typeTextBox){
						this.currentControl_TextBox=(TextBox)objControl.Controls[k];
						if (this.currentControl_TextBox.Focused){
							break;
						} else{
							this.currentControl_TextBox=null;
						}
					} else{
						if (objControl.Controls[k].Controls.Count>0){
							this.currentControl_TextBox=getTextBox(objControl.Controls[k]);
							if (this.currentControl_TextBox!=null){
								break;
							}
						}
					}
				}
			}
			return this.currentControl_TextBox;
		}
		/// <summary>
		/// Recursive step for getCurrentTextBox_DataGrid, with the same shared-field handling as
		/// getTextBox.
		/// </summary>
		private DataGridTextBox getTextBox_DataGrid(Control objControl){
			currentControl_DataGridTextBox=null;
			if (objControl!=null){
				for(int k=0;k<objControl.Controls.Count;k++){
					if (objControl.Controls[k] is DataGridTextBox){
						this.currentControl_DataGridTextBox=(DataGridTextBox)objControl.Controls[k];
						if (this.currentControl_DataGridTextBox.Focused){
							break;
						} else{
							this.currentControl_DataGridTextBox=null;
						}
					} else{
						if (objControl.Controls[k].Controls.Count>0){
							this.currentControl_DataGridTextBox=getTextBox_DataGrid(objControl.Controls[k]);
							if (this.currentControl_DataGridTextBox!=null){
								break;
							}
						}
					}
				}
			}
			return this.currentControl_DataGridTextBox;
		}
	}
}
