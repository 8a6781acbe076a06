/*
 * Builds filter-expression strings in the DataTable.Select syntax (Convert(column, 'System.Int32')
 * = value) for thread matching: a color range from one or more RGB swatch entries, plus brand,
 * color family, variegated, deleted, percentage, favorite and inventory restrictions. Each getter
 * rebuilds its string from the current IDs and from option values, which are read by key from an
 * option table that is loaded on first use and then cached. Several getters return an empty string
 * when their restriction does not apply. ColorFilter first parses Swatch into the red, green and
 * blue arrays, then widens each channel's min/max by a tolerance derived from the matching
 * percentage. Brand terms are collected with a trailing " or " each, kept free of duplicates by
 * substring search, optionally limited to licensed brand IDs, then trimmed and parenthesized.
 */
using System;
using System.Data;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MatchController
{
	#region Documentation
	//*****************************************************************
	//
	//    Class: FilterManager
	//
	//    Description: 
	//      This program is used by the easyThreads Symphony and 
	//      VBCR Matching code to convert the RGB value of the 
	//      search color into match ranges
	//
	//*****************************************************************
	#endregion

	public class FilterManager
	{

		#region "Private Properties"

		private const string MODULENAME = "MatchManager.cs";


		private ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Cached option table, loaded on the first getConvertOptionSelectionsValue call and reused
		/// by every later lookup, so setting it to null forces a reload.
		/// </summary>
		public DataTable convertOptionSelectionsDataTable; 
		/// <summary>
		/// Comma separator, built in the constructor; it splits one swatch entry into channels and
		/// the chart ID lists into IDs.
		/// </summary>
		private char[] delimiter;
		/// <summary>
		/// Slash separator, built in the constructor; it splits Swatch into separate colors.
		/// </summary>
		private char[] swatchDelimiter; 
		private string delimStr = ",";
		private string swatchDelimStr = "/";

		/// <summary>
		/// Cached brand table, loaded once by getBrandIDFilter or isBrandIncluded and shared by
		/// both.
		/// </summary>
		public DataTable brandsDataTable;

		/// <summary>
		/// One slot per swatch color, filled by setRGBValues; a channel that is absent or
		/// non-numeric stays 0.
		/// </summary>
		public int[] red;
		public int[] green;
		public int[] blue;

		private string swatch = "";

		/// <summary>
		/// A nonzero brandID overrides the configured brand, type, weight and spool options in
		/// BrandFilter.
		/// </summary>
		private int brandID = 0;
		private int colorFamilyID = 0;
		/// <summary>
		/// threadID drives three filters: ThreadFilter selects it, OriginalThreadFilter excludes
		/// it, and PercentageMatchFilter applies only while it is nonzero.
		/// </summary>
		private int threadID = 0;
		private int favoriteThreadID = 0;
		private int inventoryThreadID = 0;

		

		/// <summary>
		/// Lower bound that PercentageMatchFilter compares against the stored percentage column.
		/// </summary>
		private decimal percentageMatch = 0;
		
		/// <summary>
		/// Each getter below rebuilds its backing field, so a value stored through a setter does
		/// not survive the next read, except where ColorFamilyFilter leaves its field untouched.
		/// </summary>
		private string colorFilter = "";
		private string originalThreadFilter = "";
		private string threadFilter = "";
		private string brandFilter = "";
		/// <summary>
		/// Unlike the other filter fields this one has no initializer, so it is null until
		/// ColorFamilyFilter assigns it.
		/// </summary>
		private string colorFamilyFilter;
		private string includeVariegatedFilter = "";
		private string isDeletedFilter = "";
		private string percentageMatchFilter = "";

		private string inventoryFilter = "";
		private string inventoryChartFilter = "";
		private string inventoryThreadFilter = "";

		private string favoriteChartFilter = "";
		private string favoriteThreadFilter = "";

		/// <summary>
		/// Every term joiner, and the duplicate checks in getBrandIDFilter and limitBrandFilter,
		/// search for these exact strings, so the surrounding spaces matter.
		/// </summary>
		public string filterDelimiter_And = " and ";
		public string filterDelimiter_Or = " or ";

		/// <summary>
		/// Compared in BrandFilter with the customized-brands mode of
		/// MatchManager_EasyThreads_Symphony.
		/// </summary>
		public int currentModeNumber = 0;
		/// <summary>
		/// Selects the license row whose ID list limits brands in that mode.
		/// </summary>
		public int currentModuleID = 0;

		#endregion


		#region "Public properties"

		/// <summary>
		/// A new Swatch takes effect on the next ColorFilter read, which reparses it.
		/// </summary>
		public string Swatch 
		{
			get{ return swatch; }
			set{ swatch = value; }
		}

		public int BrandID 
		{
			get{ return brandID; }
			set{ brandID = value; }
		}

		public int ColorFamilyID 
		{
			get{ return colorFamilyID; }
			set{ colorFamilyID = value; }
		}

		public int FavoriteThreadID 
		{
			get{ return favoriteThreadID; }
			set{ favoriteThreadID = value; }
		}

		public int InventoryThreadID 
		{
			get{ return inventoryThreadID; }
			set{ inventoryThreadID = value; }
		}

		public int ThreadID 
		{
			get{ return threadID; }
			set{ threadID = value; }
		}

		public decimal PercentageMatch 
		{
			get{ return percentageMatch; }
			set{ percentageMatch = value; }
		}

		public string ColorFilter 
		{
			get
			{ 
				SystemUserDAO.Threads threads = new SystemUserDAO.Threads();
				// Every read reparses Swatch and recomputes all six bounds. Neither result is
				// checked; with a null Swatch, the arrays from the previous parse, or null, feed
				// the range calculation.
				bool isRGBValuesSet = setRGBValues();
				isRGBValuesSet = setRGBRangeValues();

				colorFilter = "(";

				// The channel ranges are joined with " and ", so a thread passes only when red,
				// green and blue all fall inside their ranges.
				colorFilter = colorFilter 
					+ "((Convert(" + threads.FIELD_RED + ", 'System.Int32') >= " + redMinValue + ")"
					+ filterDelimiter_And + "(Convert(" + threads.FIELD_RED + ", 'System.Int32') <= " + redMaxValue + "))" 
					+ filterDelimiter_And;

				colorFilter = colorFilter 
					+ "((Convert(" + threads.FIELD_GREEN + ", 'System.Int32') >= " + greenMinValue + ")"
					+ filterDelimiter_And + "(Convert(" + threads.FIELD_GREEN + ", 'System.Int32') <= " + greenMaxValue + "))" 
					+ filterDelimiter_And;

				colorFilter = colorFilter 
					+ "((Convert(" + threads.FIELD_BLUE + ", 'System.Int32') >= " + blueMinValue + ")"
					+ filterDelimiter_And + "(Convert(" + threads.FIELD_BLUE + ", 'System.Int32') <= " + blueMaxValue + "))";

				colorFilter = colorFilter + ")";

				threads = null;				
		
				return colorFilter; 
			}
			set{ colorFilter = value; }
		}

		public string OriginalThreadFilter 
		{
			get
			{ 
				SystemUserDAO.Threads threads = new SystemUserDAO.Threads();

				originalThreadFilter = "";
				// Zero means no thread is set and yields an empty string.
				if (threadID != 0)
				{
					// The <> comparison leaves the thread with this ID out of the results.
					originalThreadFilter = originalThreadFilter + "(Convert(" + threads.FIELD_THREADID + ", 'System.Int32') <> " + threadID + ")";
				}

				threads = null;				
	
				return originalThreadFilter; 
			}
			set{ originalThreadFilter = value; }
		}

		public string ThreadFilter 
		{
			get
			{ 
				SystemUserDAO.Threads threads = new SystemUserDAO.Threads();

				threadFilter = "";
				// Same test as OriginalThreadFilter but with =, so only that one thread passes.
				if (threadID != 0)
				{
					threadFilter = threadFilter + "(Convert(" + threads.FIELD_THREADID + ", 'System.Int32') = " + threadID + ")";
				}

				threads = null;				
	
				return threadFilter; 
			}
			set{ threadFilter = value; }
		}

		public string ColorFamilyFilter 
		{
			get
			{ 
				SystemUserDAO.Threads threads = new SystemUserDAO.Threads();
				ConfigDAO.ConvertOptionSelection convertOptionSelection = new ConfigDAO.ConvertOptionSelection();
 
				// When this option is on, the filter follows ColorFamilyID; otherwise the
				// configured family applies.
				bool matchByColorFamily = convertStringToBoolean(getConvertOptionSelectionsValue(convertOptionSelection.FIELD_MATCHEACHTHREADCOLORFAMILY));

				if (matchByColorFamily == true)
				{
					colorFamilyFilter = "(Convert(" + threads.FIELD_THREADCOLORFAMILYID + ", 'System.Int32') = " + colorFamilyID + ")";
				}
				else
				{
					// Expects the option to hold an integer. A zero leaves colorFamilyFilter as it
					// was, so the getter returns the previous expression, or null before any
					// assignment.
					int selectedColorFamilyID = Convert.ToInt32(getConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADCOLORFAMILYID));

					if (selectedColorFamilyID != 0)
					{
						colorFamilyFilter = "(Convert(" + threads.FIELD_THREADCOLORFAMILYID + ", 'System.Int32') = " + selectedColorFamilyID + ")";
					}
				}

				threads = null;				
				convertOptionSelection = null;				
	
				return colorFamilyFilter; 
			}
			set{ colorFamilyFilter = value; }
		}

		public string IncludeVariegatedFilter 
		{
			get
			{ 
				SystemUserDAO.Threads threads = new SystemUserDAO.Threads();
				ConfigDAO.ConvertOptionSelection convertOptionSelection = new ConfigDAO.ConvertOptionSelection();
 
				bool includeVariegatedThreads = convertStringToBoolean(getConvertOptionSelectionsValue(convertOptionSelection.FIELD_INCLUDEVARIEGATEDTHREAD));

				// When variegated threads are allowed no restriction is added; otherwise only rows
				// whose variegated flag converts to false pass.
				if (includeVariegatedThreads == true)
				{
					includeVariegatedFilter = "";
				}
				else
				{
					includeVariegatedFilter = "(Convert(" + threads.FIELD_THREADISVARIEGATED + ", 'System.Boolean') = false)"; 
				}
				
				threads = null;				
				convertOptionSelection = null;				
	
				return includeVariegatedFilter; 
			}
			set{ includeVariegatedFilter = value; }
		}

		public string IsDeletedFilter 
		{
			get
			{ 
				SystemUserDAO.Threads threads = new SystemUserDAO.Threads();
 	
				// Always returns a non-empty term that keeps only rows not flagged as deleted.
				isDeletedFilter = "(Convert(" + threads.FIELD_THREADISDELETED + ", 'System.Boolean') = false)"; 
				
				threads = null;				
	
				return isDeletedFilter; 
			}
			set{ isDeletedFilter = value; }
		}

		public string BrandFilter 
		{
			get
			{ 
				SystemUserDAO.Brands brands = new SystemUserDAO.Brands();
				SystemUserDAO.Threads threads = new SystemUserDAO.Threads();
                ConfigDAO.ConvertOptionSelection convertOptionSelection = new ConfigDAO.ConvertOptionSelection();
 
				brandFilter = "";

				// An explicit BrandID wins and skips every configured option below.
				if (brandID != 0)
				{
					brandFilter = brandFilter + "Convert(" + threads.FIELD_THREADBRANDID + ", 'System.Int32') = " + brandID + filterDelimiter_Or;
				}
				else
				{
					// The configured brand, type, weight and spool options are joined with " or ",
					// so a thread matching any one of them passes; zero means not set.
					int selectedBrandID = Convert.ToInt32(getConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDID));
					
					if (selectedBrandID != 0)
					{
						brandFilter = brandFilter + "Convert(" + threads.FIELD_THREADBRANDID + ", 'System.Int32') = " + selectedBrandID + filterDelimiter_Or;
					}

					int selectedType = Convert.ToInt32(getConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDTYPEID));
					
					if (selectedType != 0)
					{
						// getBrandIDFilter receives the terms gathered so far and returns only new
						// ones, so a brand matching both the configured ID and the type is listed
						// once.
						brandFilter = brandFilter + getBrandIDFilter(brandFilter, brands.FIELD_BRANDTYPEID, selectedType);
					}
					
					int selectedWeight = Convert.ToInt32(getConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDWEIGHTID));
										
					if (selectedWeight != 0)
					{
						brandFilter = brandFilter + getBrandIDFilter(brandFilter, brands.FIELD_BRANDWEIGHTID, selectedWeight);
					}

					int selectedSpool = Convert.ToInt32(getConvertOptionSelectionsValue(convertOptionSelection.FIELD_THREADBRANDSPOOLID));
		
					if (selectedSpool != 0)
					{
						brandFilter = brandFilter + getBrandIDFilter(brandFilter, brands.FIELD_BRANDSPOOLID, selectedSpool);
					}
				}

				// In customized-brands mode the terms are reduced to licensed brand IDs; if
				// nothing was gathered, all licensed brands marked as included are used instead.
				if (currentModeNumber == (int)easyThreads.Controllers.MatchController.MatchManager_EasyThreads_Symphony.currentModeTypes.enumViewCustomizedBrands)
				{
					brandFilter = limitBrandFilter(brandFilter);
				}	

				if (brandFilter != "")
				{
					// Every term was appended with a trailing " or ", so for example "A or B or "
					// becomes "(A or B)".
					brandFilter = "(" + RemoveLastDelimiter(brandFilter, filterDelimiter_Or) + ")";
				}
								
				brands = null;				
				threads = null;				
				convertOptionSelection = null;				
	
				return brandFilter; 
			}
			set{ brandFilter = value; }
		}

		public string PercentageMatchFilter 
		{
			get
			{ 
				SystemUserDAO.Threads threads = new SystemUserDAO.Threads();

				percentageMatchFilter = "";
				// The percentage term applies only when a source thread is set.
				if (threadID != 0)
				{
					percentageMatchFilter = percentageMatchFilter + "(Convert(" + threads.FIELD_THREADPERCENTAGEMATCH + ", 'System.Decimal') >= " + percentageMatch + ")";
				}

				threads = null;				
	
				return percentageMatchFilter; 
			}
			set{ percentageMatchFilter = value; }
		}

		/// <summary>
		/// Builds each candidate term from a template whose x;x placeholder is replaced with a
		/// licensed ID. The trailing " or " is kept so the result can be trimmed like any other
		/// brand list.
		/// </summary>
		private string limitBrandFilter(string brandFilter)
		{
			string filter = "";
			SystemUserDAO.Threads threads = new SystemUserDAO.Threads();
			string[] validBrandIDs = getValidBrandIDs();

			string filterExpression = "Convert(" + threads.FIELD_THREADBRANDID + ", 'System.Int32') = x;x" + filterDelimiter_Or;

			if (brandFilter == "")
			{
				foreach(string id in validBrandIDs) 
				{
					string newFilterExpression = filterExpression.Replace("x;x", id);

                    // With no prior terms, a licensed ID counts only if its brand row exists and
                    // is flagged as included.
                    bool isBrandIncluded = this.isBrandIncluded(Convert.ToInt32(id));
                    if (isBrandIncluded)
                    {
                        filter += newFilterExpression;
                    }
				}
			}
			else
			{
				foreach(string id in validBrandIDs) 
				{
					string newFilterExpression = filterExpression.Replace("x;x", id);

					// The search includes the full Convert prefix and the trailing delimiter, so
					// ID 3 does not match a term for 13. Terms come out in license-list order, and
					// brands not in the license list are dropped.
					if (brandFilter.IndexOf(newFilterExpression) != -1)
					{
						filter += newFilterExpression;
					}
				}
			}
			threads = null;				

			return filter;
		}

		/// <summary>
		/// Splits the ID list from the first license row for currentModuleID. It expects at least
		/// one row and returns null when Load returns no table. Entries are kept verbatim, so a
		/// space after a comma stays part of the ID.
		/// </summary>
		private string[] getValidBrandIDs()
		{
			string[] returnValue = null;
			QuanoLix.easySuite.UpdateDAO.Licenses licenses = new QuanoLix.easySuite.UpdateDAO.Licenses();
			DataTable dt = licenses.Load(currentModuleID);

			string delim = ",";
			char[] delimiter = delim.ToCharArray();
			if (dt != null)
			{
				returnValue = dt.Rows[0][licenses.FIELD_LICENSESPECIALEDITIONIDLIST].ToString().Split(delimiter);
			}

			licenses = null;
			dt = null;

			return returnValue;
		}

		public string FavoriteThreadFilter 
		{
			get
			{ 
				SystemUserDAO.FavoriteThreads favoriteThreads = new SystemUserDAO.FavoriteThreads();
 
				favoriteThreadFilter = "";

				// Zero yields an empty string.
				if (favoriteThreadID != 0)
				{
					favoriteThreadFilter = favoriteThreadFilter + "(Convert(" + favoriteThreads.FIELD_FAVORITETHREADTHREADID + ", 'System.Int32') = " + favoriteThreadID + ")";
				}

				favoriteThreads = null;				
	
				return favoriteThreadFilter; 
			}
			set{ favoriteThreadFilter = value; }
		}

		public string FavoriteChartFilter 
		{
			get
			{ 
				SystemUserDAO.FavoriteThreads favoriteThreads = new SystemUserDAO.FavoriteThreads();
				ConfigDAO.ConvertOptionSelection convertOptionSelection = new ConfigDAO.ConvertOptionSelection();
 
				// When this option is off, no chart restriction applies and the filter is empty.
				bool showOnlyMyFavorites = convertStringToBoolean(getConvertOptionSelectionsValue(convertOptionSelection.FIELD_USEMYFAVORITESFIRST));

				if (showOnlyMyFavorites == true)
				{
					favoriteChartFilter = "";

					// Chart ids are split on "," and empty entries, such as those from a trailing
					// comma, are skipped. The remaining terms are joined with " or ".
					string chartIDs = getConvertOptionSelectionsValue(convertOptionSelection.FIELD_FAVORITECHARTIDS);
					string[] t = chartIDs.Split(delimiter);
					if (t.Length == 0)
					{
						favoriteChartFilter = "";
					}
					else
					{	
						for (int i=0;i<t.Length;i++)
						{
							if (t[i] != "")
							{
								favoriteChartFilter = favoriteChartFilter + "Convert(" + favoriteThreads.FIELD_FAVORITETHREADFAVORITEID + ", 'System.Int32') = " + t[i] + filterDelimiter_Or;
							}
						}
					}

					if (favoriteChartFilter != "")
					{
						// This removes the trailing " or " left by the loop. The wrapping
						// parentheses are added only when at least one id was present.
						favoriteChartFilter = "(" + CleanUpFilterExpression(favoriteChartFilter) + ")";
					}
				}
				else
				{
					favoriteChartFilter = "";
				}
				
				favoriteThreads = null;				
				convertOptionSelection = null;				
	
				return favoriteChartFilter; 
			}
			set{ favoriteChartFilter = value; }
		}



		public string InventoryFilter 
		{
			get
			{ 
				ConvertOptionSelection convertOptionSelection = new ConvertOptionSelection();
				inventoryFilter = "";

				// Uses the same option as InventoryChartFilter, so both restrictions turn on
				// together.
				bool showOnlyInventory = convertStringToBoolean(getConvertOptionSelectionsValue(convertOptionSelection.FIELD_SHOWONLYINVENTORY));

				if (showOnlyInventory == true)
				{
					// IsInInventory is a literal rather than a DAO field constant, so the table
					// being filtered must have a column with exactly that name.
					inventoryFilter = "(Convert(IsInInventory, 'System.Boolean') = true)"; 
				}

				convertOptionSelection = null;				
	
				return inventoryFilter; 
			}
			set{ inventoryFilter = value; }
		}

		public string InventoryThreadFilter 
		{
			get
			{ 
				SystemUserDAO.InventoryThreads inventoryThreads = new SystemUserDAO.InventoryThreads();
 
				inventoryThreadFilter = "";

				if (inventoryThreadID != 0)
				{
					inventoryThreadFilter = inventoryThreadFilter + "(Convert(" + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + ", 'System.Int32') = " + inventoryThreadID + ")";
				}

				inventoryThreads = null;				
	
				return inventoryThreadFilter; 
			}
			set{ inventoryThreadFilter = value; }
		}

		public string InventoryChartFilter 
		{
			get
			{ 
				SystemUserDAO.InventoryThreads inventoryThreads = new SystemUserDAO.InventoryThreads();
				ConfigDAO.ConvertOptionSelection convertOptionSelection = new ConfigDAO.ConvertOptionSelection();
 
				bool showOnlyInventory = convertStringToBoolean(getConvertOptionSelectionsValue(convertOptionSelection.FIELD_SHOWONLYINVENTORY));

				if (showOnlyInventory == true)
				{
					inventoryChartFilter = "";

					// Same split-and-join as FavoriteChartFilter: for example "4,9," gives
					// "(Convert(col, 'System.Int32') = 4 or Convert(col, 'System.Int32') = 9)".
					string chartIDs = getConvertOptionSelectionsValue(convertOptionSelection.FIELD_INVENTORYCHARTIDS);
					string[] t = chartIDs.Split(delimiter);
					if (t.Length == 0)
					{
						inventoryChartFilter = "";
					}
					else
					{	
						for (int i=0;i<t.Length;i++)
						{
							if (t[i] != "")
							{
								inventoryChartFilter = inventoryChartFilter + "Convert(" + inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID + ", 'System.Int32') = " + t[i] + filterDelimiter_Or;
							}
						}
					}

					if (inventoryChartFilter != "")
					{
						inventoryChartFilter = "(" + CleanUpFilterExpression(inventoryChartFilter) + ")";
					}
				}
				else
				{
					inventoryChartFilter = "";
				}
				
				inventoryThreads = null;				
				convertOptionSelection = null;				
	
				return inventoryChartFilter; 
			}
			set{ inventoryChartFilter = value; }
		}

		#endregion


		/// <summary>
		/// Builds the separator arrays that setRGBValues and the chart filters split on, so they
		/// exist before any of those runs.
		/// </summary>
		public FilterManager(string swatch) 
		{
			this.swatch = swatch;
			delimiter = delimStr.ToCharArray();
			swatchDelimiter = swatchDelimStr.ToCharArray();
		}

		/// <summary>
		/// Parses Swatch as slash-separated colors of comma-separated channels: "10,20,30/40,50,60"
		/// gives red {10,40}, green {20,50}, blue {30,60}. The arrays are reallocated on each call,
		/// sized to the number of colors; values after the third are ignored. Returns false and
		/// changes nothing when Swatch is null.
		/// </summary>
		public bool setRGBValues()
		{
			bool returnValue = false;
			if (swatch != null)
			{
				string[] rgbValues = swatch.Split(swatchDelimiter);

				red = new int[rgbValues.Length];
				green = new int[rgbValues.Length];
				blue = new int[rgbValues.Length];

				for (int i = 0; i < rgbValues.Length; i++ )
				{
					string[] values = rgbValues[i].Split(delimiter);

					if (values.Length > 0) 
					{
						if (isNumber(values[0]))
						{
							// Decimal text is accepted, and Convert.ToInt32 rounds halves to even,
							// so "12.5" becomes 12 and "13.5" becomes 14.
							red[i] = Convert.ToInt32(Convert.ToDecimal(values[0]));
						}
					}
					if (values.Length > 1) 
					{
						if (isNumber(values[1]))
						{
							green[i] = Convert.ToInt32(Convert.ToDecimal(values[1]));
						}
					}
					if (values.Length > 2) 
					{
						if (isNumber(values[2]))
						{
							blue[i] = Convert.ToInt32(Convert.ToDecimal(values[2]));
						}
					}
				}
				returnValue = true;
			}
			return returnValue;
		}	

		/// <summary>
		/// Reduces each channel array to a min/max pair, then widens it by getRange and clamps it
		/// to 0..255. With red {40,60} and a matching percentage of 80: min 40, max 60, tolerance
		/// 51, giving bounds 0 (40-51 clamped) and 111.
		/// </summary>
		public bool setRGBRangeValues()
		{
			bool returnValue = false;
			redMinValue = 0;
			redMaxValue = 0;
			greenMinValue = 0;
			greenMaxValue = 0;
			blueMinValue = 0;
			blueMaxValue = 0;
			if (red != null)
			{
				for (int i = 0; i < red.Length; i++ )
				{
					// The first color seeds the minimum, since the starting 0 would otherwise win
					// every Math.Min comparison.
					if (redMinValue == 0)
					{
						redMinValue = red[i];
					}
					else
					{
						redMinValue = Math.Min(redMinValue, red[i]);
					}

					if (redMaxValue == 255)
					{
						redMaxValue = red[i];
					}
					else
					{
						redMaxValue = Math.Max(redMaxValue, red[i]);
					}
				}
			}
			// Widening happens after the loop, so the tolerance is applied once to the spread of
			// all colors, not to each color separately.
			redMinValue = setMinValue(redMinValue);
			redMaxValue = setMaxValue(redMaxValue);



			if (green != null)
			{
				for (int i = 0; i < green.Length; i++ )
				{
					if (greenMinValue == 0)
					{
						greenMinValue = green[i];
					}
					else
					{
						greenMinValue = Math.Min(greenMinValue, green[i]);
					}

					if (greenMaxValue == 255)
					{
						greenMaxValue = green[i];
					}
					else
					{
						greenMaxValue = Math.Max(greenMaxValue, green[i]);
					}
				}
			}
			greenMinValue = setMinValue(greenMinValue);
			greenMaxValue = setMaxValue(greenMaxValue);



			if (blue != null)
			{
				for (int i = 0; i < blue.Length; i++ )
				{
					if (blueMinValue == 0)
					{
						blueMinValue = blue[i];
					}
					else
					{
						blueMinValue = Math.Min(blueMinValue, blue[i]);
					}

					if (blueMaxValue == 255)
					{
						blueMaxValue = blue[i];
					}
					else
					{
						blueMaxValue = Math.Max(blueMaxValue, blue[i]);
					}
				}
			}
			blueMinValue = setMinValue(blueMinValue);
			blueMaxValue = setMaxValue(blueMaxValue);

			returnValue = true;
			
			return returnValue;
		}	

		/// <summary>
		/// Bounds written by setRGBRangeValues and read by ColorFilter; they are reset to 0 at the
		/// start of each calculation.
		/// </summary>
		private int redMinValue = 0;
		private int redMaxValue = 0;
		private int greenMinValue = 0;
		private int greenMaxValue = 0;
		private int blueMinValue = 0;
		private int blueMaxValue = 0;

		/// <summary>
		/// Turns the matching-percentage option into a per-channel tolerance. Values above 1 are
		/// read as percentages, so 80 and 0.8 both give (1-0.8)*255 = 51, and 100 gives 0.
		/// Math.Round on a decimal rounds halves to even, so 90 gives 25.5, which becomes 26. The
		/// option must hold a number, because Convert.ToDecimal rejects empty text.
		/// </summary>
		private int getRange()
		{
			ConvertOptionSelection convertOptionSelection = new ConvertOptionSelection();
 
			decimal range = Convert.ToDecimal(getConvertOptionSelectionsValue(convertOptionSelection.FIELD_MATCHINGPERCENTAGE));
			if (range > 1)
			{
				range = range/100;
			}

			int r = Convert.ToInt32(Math.Round(((1 - range)*255), 0));

			return r;
		}
		
		/// <summary>
		/// Subtracts the tolerance and clamps at 0; getRange is read again on every call, from the
		/// cached option table.
		/// </summary>
		private int setMinValue(int minValue)
		{
			int v = minValue;
			int r = getRange();
			if (v - r > 0)
			{
				v = v - r;
			}
			else
			{
				v = 0;
			}
			return v;
		} 
		/// <summary>
		/// Adds the tolerance and clamps at 255, so for example 240 + 51 becomes 255.
		/// </summary>
		private int setMaxValue(int maxValue)
		{
			int v = maxValue;
			int r = getRange();
			if (v + r < 255)
			{
				v = v + r;
			}
			else
			{
				v = 255;
			}
			return v;
		} 

		/// <summary>
		/// Returns " or "-terminated thread-brand terms for every brand whose column equals id,
		/// such as all brands of one weight. The local copy of currentFilter grows as terms are
		/// added, so duplicates among these rows are also dropped; only the new terms are returned,
		/// and the caller appends them.
		/// </summary>
		private string getBrandIDFilter(string currentFilter, string columnName, int id)
		{
			string filter = "";

			SystemUserDAO.Brands brands = new SystemUserDAO.Brands();
			SystemUserDAO.Threads threads = new SystemUserDAO.Threads();

			if (brandsDataTable == null)
			{
				brandsDataTable = brands.Load();
			}

			DataRow[] tRows = brandsDataTable.Select("Convert(" + columnName + ", 'System.Int32') = " + id);
			
			if (tRows.Length > 0)
			{
				foreach(DataRow row in tRows)
				{
					string f = "Convert(" + threads.FIELD_THREADBRANDID + ", 'System.Int32') = " + row[brands.FIELD_BRANDID].ToString();

					if (currentFilter.IndexOf(f + filterDelimiter_Or) == -1)
					{
						currentFilter = currentFilter + f + filterDelimiter_Or;
						filter = filter + f + filterDelimiter_Or;
					}
				}
			}

			brands = null;
			threads = null;

			return filter;
		}
		
		/// <summary>
		/// Unknown brand IDs count as not included; the flag text must parse with
		/// Convert.ToBoolean.
		/// </summary>
		private bool isBrandIncluded(int brandID)
		{
			bool returnValue = false;
			SystemUserDAO.Brands brands = new SystemUserDAO.Brands();

			if (brandsDataTable == null)
			{
				brandsDataTable = brands.Load();
			}

			DataRow tRow = brands.Find(brandsDataTable, brandID);
			
			if (tRow != null)
			{
				returnValue = Convert.ToBoolean(tRow[brands.FIELD_BRANDISINCLUDED].ToString());

			}

			brands = null;

			return returnValue;
		}

		/// <summary>
		/// Strips one leading copy, and only when the text is strictly longer than the delimiter,
		/// so text equal to the delimiter comes back unchanged.
		/// </summary>
		public string RemoveFirstDelimiter(string text, string delimiter)
		{
			if (text != String.Empty)
			{
				if (delimiter.Length < text.Length)
				{
					if (text.Substring(0, delimiter.Length) == delimiter)
					{
						text = text.Substring(delimiter.Length);
					}
				}
			}
			return text;
		}
		
		/// <summary>
		/// Works like RemoveFirstDelimiter but at the end of the text, with the same length rule.
		/// </summary>
		public string RemoveLastDelimiter(string text, string delimiter)
		{
			if (text != String.Empty)
			{
				if (delimiter.Length < text.Length)
				{
					if (text.Substring(text.Length-delimiter.Length, delimiter.Length) == delimiter)
					{
						text = text.Substring(0, text.Length - delimiter.Length);
					}
				}
			}
			return text;
		}

		public string CleanUpFilterExpression(string filterExpression)
		{
			string cleanExpression = filterExpression;
			//remove consecutive delimiters
			cleanExpression = cleanExpression.Replace(filterDelimiter_Or + filterDelimiter_Or, filterDelimiter_Or);
			// Replace does not rescan its own output, so one pass turns four joined " or " into
			// two and the second pass turns them into one; a run of five still leaves two.
			cleanExpression = cleanExpression.Replace(filterDelimiter_Or + filterDelimiter_Or, filterDelimiter_Or);
			cleanExpression = cleanExpression.Replace(filterDelimiter_And + filterDelimiter_And, filterDelimiter_And);
			cleanExpression = cleanExpression.Replace(filterDelimiter_And + filterDelimiter_And, filterDelimiter_And);
			//remove beginning and ending delimiters
			cleanExpression = RemoveFirstDelimiter(cleanExpression, filterDelimiter_Or);
			// Leading and trailing delimiters are trimmed once each, " or " before " and ".
			cleanExpression = RemoveFirstDelimiter(cleanExpression, filterDelimiter_And);
			cleanExpression = RemoveLastDelimiter(cleanExpression, filterDelimiter_Or);
			cleanExpression = RemoveLastDelimiter(cleanExpression, filterDelimiter_And);

			return cleanExpression;
		}

		/// <summary>
		/// Loads the option table on the first call, then returns the key's value as text, or an
		/// empty string when the key is absent.
		/// </summary>
		private string getConvertOptionSelectionsValue(string keyName)
		{
			string returnValue = "";
			ConfigDAO.ConvertOptionSelections convertOptionSelections = new ConfigDAO.ConvertOptionSelections();

			if (convertOptionSelectionsDataTable == null)
			{
				convertOptionSelectionsDataTable = convertOptionSelections.Load();
			}

			DataRow convertOptionSelectionsDataRow = convertOptionSelections.Find(convertOptionSelectionsDataTable, keyName);
			
			if (convertOptionSelectionsDataRow != null)
			{
				returnValue = convertOptionSelectionsDataRow[convertOptionSelections.FIELD_KEYVALUE].ToString(); 

			}

			convertOptionSelections = null;

			return returnValue;
		}

		private bool convertStringToBoolean(string booleanText)
		{
			// Delegates to the handler's ConvertStringToBoolean; a new handler is created on every
			// call.
			SystemUserDAO.easyThreadsSystemUserDAO_Handler commonFunction = new SystemUserDAO.easyThreadsSystemUserDAO_Handler();
			bool returnValue = commonFunction.ConvertStringToBoolean(booleanText);

			commonFunction = null;

			return returnValue;
		}
			
		/// <summary>
		/// Tries an integer parse first, then a decimal one, so "12.5" counts as a number while
		/// empty or alphabetic text does not.
		/// </summary>
		private bool isNumber(string strNumber)
		{
			try
			{
				int i = Convert.ToInt32(strNumber);
				return true;
			}
			catch
			{
				try
				{
					decimal d = Convert.ToDecimal(strNumber);
					return true;
				}
				catch
				{
					return false;
				}
			}
		}
	}
}
