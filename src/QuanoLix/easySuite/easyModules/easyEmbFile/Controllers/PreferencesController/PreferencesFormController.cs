/*
 * Supports a module's preferences form by reading font, color and image-size settings from the
 * module's preference objects and saving them back. Values are turned into display text or drawing
 * types, and combo boxes are filled with modules and image sizes. The module passed to every
 * constructor is the shared state: its systemPreference holds the font settings, and its
 * modulePreference holds the link panel image size. When the module or a preference object is
 * null, methods fall back to defaults or empty strings instead of failing. Module lists and
 * lookups create a fresh Modules gateway on each call. SetColor produces the comma-separated text
 * that ConvertFontColor parses with the comma delimiter.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PreferencesController
{
    public class PreferencesFormController
    {
        public Form mdiParent;

        private const string MODULENAME = "PreferencesFormController.cs";

        public ErrorLogger errorLogger = new ErrorLogger();

        public easyModule currentModule;
        /// <summary>
        /// Stays at this value unless the four-argument constructor supplies another.
        /// </summary>
        public int currentModuleID = 7;

        public bool isCancelling = false;
        public bool success = false;

        public CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
        public CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

        private string delimiter = ",";
        private string semiColonDelimiter = ";";

        /// <summary>
        /// Every constructor builds this from the comma delimiter, because an instance field
        /// initializer cannot read another instance field. ConvertFontColor splits on it.
        /// </summary>
        private char[] charDelimiter;

        public bool applyChanges_IncludedBrands = false;
        public bool applyChanges_AvailableBrands = false;
        public bool applyChanges_Brands = false;
        public bool applyChanges_Fonts = false;
        public bool applyChanges_File = false;

        public string SelectedTabName = "";

        /// <summary>
        /// Always added as the first entry of the default module combo box, ahead of the module
        /// names.
        /// </summary>
        public string defaultModuleOptionNone = "-- None --";

        public PreferencesFormController(easyModule currentmodule)
        {
            charDelimiter = delimiter.ToCharArray();
            currentModule = currentmodule;
        }

        public PreferencesFormController(string selectedtabname, easyModule currentmodule)
        {
            charDelimiter = delimiter.ToCharArray();
            SelectedTabName = selectedtabname;
            currentModule = currentmodule;
        }

        public PreferencesFormController(string selectedtabname, Form mdiparent, easyModule currentmodule)
        {
            charDelimiter = delimiter.ToCharArray();
            SelectedTabName = selectedtabname;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }

        public PreferencesFormController(string selectedtabname, Form mdiparent, int currentmoduleid, easyModule currentmodule)
        {
            charDelimiter = delimiter.ToCharArray();
            SelectedTabName = selectedtabname;
            mdiParent = mdiparent;
            currentModuleID = currentmoduleid;
            currentModule = currentmodule;
        }

        /// <summary>
        /// Saves the system preference and then the module preference, skipping whichever is null.
        /// The returned flag comes from the last save attempted, so when both exist it reports the
        /// module preference's result. It returns false when neither object exists.
        /// </summary>
        public bool SavePreferences()
        {
            bool success = false;

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    success = SavePreferences(currentModule.systemPreference);
                }
            }

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    success = SavePreferences(currentModule.modulePreference);
                }
            }

            return success;
        }

        /// <summary>
        /// Two overloads exist because system and module preferences are distinct Preference types
        /// in different namespaces. The caller must pass a non-null object.
        /// </summary>
        public bool SavePreferences(QuanoLix.easySuite.ConfigDAO.Preference pref)
        {
            bool success = false;

            success = pref.Save();

            return success;
        }

        public bool SavePreferences(QuanoLix.easySuite.easyModules.ConfigDAO.Preference pref)
        {
            bool success = false;

            success = pref.Save();

            return success;
        }

        /// <summary>
        /// Appends items without clearing the box, so calling it twice duplicates the list. Module
        /// id 0 is skipped, as is any module whose active flag does not convert to true. A module
        /// id that is not numeric throws from Convert.ToInt32.
        /// </summary>
        public bool LoadComboBox_DefaultModule(ComboBox comboBox)
        {
            bool success = false;

            easyEmbFileConfigDAO_Handler handler = new easyEmbFileConfigDAO_Handler();
            Modules gateway = new Modules();
            DataTable table = gateway.Load(); 
                
            comboBox.Items.Add(defaultModuleOptionNone);

            foreach (DataRow drow in table.Rows)
            {
                if (Convert.ToInt32(drow[gateway.FIELD_MODULEID].ToString()) != 0)
                {
                    if (handler.ConvertStringToBoolean(drow[gateway.FIELD_MODULEISACTIVE].ToString()) == true)
                    {
                        if (commonFormatFunctions != null)
                        {
                            // Names are added in formatted display form, so the text shown can
                            // differ from the raw stored module name.
                            comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(drow[gateway.FIELD_MODULENAME].ToString()));
                        }
                    }
                }
            }

            // Leaving sorting off keeps the none option at the top and the modules in gateway
            // order.
            comboBox.Sorted = false;

            success = true;

            table = null;
            gateway = null;
            handler = null;

            return success;
        }

        /// <summary>
        /// Returns 0 when no module row matches, which is the same id the combo box excludes.
        /// </summary>
        public int GetModuleID(string moduleName)
        {
            int moduleID = 0;

            Modules gateway = new Modules();
            DataRow drow = gateway.Find(moduleName);

            if (drow != null)
            {
                moduleID = Convert.ToInt32(drow[gateway.FIELD_MODULEID].ToString());
            }

            drow = null;
            gateway = null;

            return moduleID;
        }

        /// <summary>
        /// Returns the raw stored name, not the formatted text shown in the combo box, or an empty
        /// string when the id is not found.
        /// </summary>
        public string GetModuleDisplayName(int moduleID)
        {
            string moduleName = "";

            Modules gateway = new Modules();
            DataRow drow = gateway.Find(moduleID);

            if (drow != null)
            {
                moduleName = drow[gateway.FIELD_MODULENAME].ToString();
            }

            drow = null;
            gateway = null;

            return moduleName;
        }

        /// <summary>
        /// Selects which of the three font groups in the system preference GetFontText reads.
        /// </summary>
        public enum FontType
        {
            Default,
            Editable,
            Uneditable
        }

        /// <summary>
        /// Returns an empty string when the module or its system preference is missing. Otherwise
        /// it passes the chosen group's name, size, style and strikeout and underline flags to the
        /// string overload.
        /// </summary>
        public string GetFontText(FontType fontType)
        {
            string fontInfo = "";

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    switch (fontType)
                    {
                        case FontType.Default:
                            fontInfo = GetFontText(currentModule.systemPreference.DefaultFontName, currentModule.systemPreference.DefaultFontSize.ToString(), currentModule.systemPreference.DefaultFontStyle, currentModule.systemPreference.DefaultFontStrikeout, currentModule.systemPreference.DefaultFontUnderline);
                            break;
                        case FontType.Editable:
                            fontInfo = GetFontText(currentModule.systemPreference.EditableFontName, currentModule.systemPreference.EditableFontSize.ToString(), currentModule.systemPreference.EditableFontStyle, currentModule.systemPreference.EditableFontStrikeout, currentModule.systemPreference.EditableFontUnderline);
                            break;
                        case FontType.Uneditable:
                            fontInfo = GetFontText(currentModule.systemPreference.UneditableFontName, currentModule.systemPreference.UneditableFontSize.ToString(), currentModule.systemPreference.UneditableFontStyle, currentModule.systemPreference.UneditableFontStrikeout, currentModule.systemPreference.UneditableFontUnderline);
                            break;
                    }
                }
            }

            return fontInfo;
        }

        /// <summary>
        /// Builds text such as "Arial 9;Bold;Underline" from name "Arial", size "9", style "Bold",
        /// no strikeout and underline on. A style of exactly "Regular" is left out, giving just
        /// "Arial 9" when no flags are set. The comparison is case-sensitive.
        /// </summary>
        public string GetFontText(string fontName, string fontSize, string fontStyle, bool fontStrikeout, bool fontUnderline)
        {
            string fontInfo = "";

            fontInfo = fontInfo + fontName + " " + fontSize;

            if (fontStyle != "Regular")
            {
                fontInfo = fontInfo + semiColonDelimiter + fontStyle;
            }

            if (fontStrikeout == true)
            {
                fontInfo = fontInfo + semiColonDelimiter + "Strikeout";
            }

            if (fontUnderline == true)
            {
                fontInfo = fontInfo + semiColonDelimiter + "Underline";
            }

            return fontInfo;
        }

        /// <summary>
        /// Strips Color.ToString text down to comma-separated numbers. Example: "[Color [A=255,
        /// R=192, G=192, B=255]]" loses "[Color ", then the brackets, then "R=", "G=" and "B=", and
        /// finally "A=255, ", leaving "192, 192, 255". A named color such as "Color [Red]" becomes
        /// "Red". The alpha part is removed only when it is exactly A=255.
        /// </summary>
        public string SetColor(string currentColor)
        {
            //[Color [A=255, R=192, G=192, B=255]]

            string color = currentColor;

            // This runs before the bare "Color " replacement so the bracketed form leaves no stray
            // bracket behind it.
            color = color.Replace("[Color ", "");
            color = color.Replace("Color ", "");
            color = color.Replace("[", "");
            color = color.Replace("]", "");
            color = color.Replace("R=", "");
            color = color.Replace("G=", "");
            color = color.Replace("B=", "");
            color = color.Replace("A=255, ", "");

            return color;
        }

        /// <summary>
        /// Falls back to 9 for an empty string or any text Convert.ToDecimal rejects; parsing
        /// follows the current culture. A null string passes the empty check, and Convert.ToDecimal
        /// returns 0 for it.
        /// </summary>
        public Decimal GetFontSize(string fontSize)
        {
            Decimal newFontSize = 9;
            
            try
            {
                if (fontSize != "")
                {
                    newFontSize = Convert.ToDecimal(fontSize);
                }
            }
            catch (Exception)
            {
                newFontSize = 9;
            }

            return newFontSize;
        }


        /// <summary>
        /// Matches only a single exact, case-sensitive FontStyle name, such as "Bold" or "Italic".
        /// Combined text like "Bold, Italic" or any other value gives Regular. The checks are
        /// independent, and at most one can match.
        /// </summary>
        public System.Drawing.FontStyle ConvertFontStyle(string fontStyle)
        {
            System.Drawing.FontStyle newFontStyle = System.Drawing.FontStyle.Regular;

            if (fontStyle == Convert.ToString(System.Drawing.FontStyle.Bold))
            {
                newFontStyle = System.Drawing.FontStyle.Bold;
            }
            if (fontStyle == Convert.ToString(System.Drawing.FontStyle.Italic))
            {
                newFontStyle = System.Drawing.FontStyle.Italic;
            }
            if (fontStyle == Convert.ToString(System.Drawing.FontStyle.Regular))
            {
                newFontStyle = System.Drawing.FontStyle.Regular;
            }
            if (fontStyle == Convert.ToString(System.Drawing.FontStyle.Strikeout))
            {
                newFontStyle = System.Drawing.FontStyle.Strikeout;
            }
            if (fontStyle == Convert.ToString(System.Drawing.FontStyle.Underline))
            {
                newFontStyle = System.Drawing.FontStyle.Underline;
            }

            return newFontStyle;
        }

        /// <summary>
        /// Three or more comma-separated parts are read as red, green and blue. For example, "192,
        /// 192, 255" splits into "192", " 192" and " 255"; Convert.ToInt32 accepts the leading
        /// spaces, giving FromArgb(192, 192, 255). Fewer parts are treated as a color name, as
        /// SetColor leaves for named colors. Non-numeric parts throw FormatException, and values
        /// outside 0 to 255 make FromArgb throw.
        /// </summary>
        public System.Drawing.Color ConvertFontColor(string fontColor)
        {
            System.Drawing.Color newFontColor = System.Drawing.Color.FromArgb(0, 0, 0);
            string[] fontColorArray;

            fontColorArray = fontColor.Split(charDelimiter);

            if (fontColorArray.Length > 2)
            {
                int redColor = Convert.ToInt32(fontColorArray[0]);
                int greenColor = Convert.ToInt32(fontColorArray[1]);
                int blueColor = Convert.ToInt32(fontColorArray[2]);

                newFontColor = System.Drawing.Color.FromArgb(redColor, greenColor, blueColor);
            }
            else
            {
                newFontColor = System.Drawing.Color.FromName(fontColor);
            }

            return newFontColor;
        }

        /// <summary>
        /// GetImageSizeType never returns None; that case falls to the 64 pixel default in
        /// GetImageSize.
        /// </summary>
        public enum ImageSizeType
        {
            None,
            XSmall,
            Small,
            Medium,
            Large,
            XLarge
        }

        /// <summary>
        /// The tree and link panel combo boxes get the same five labels.
        /// </summary>
        public bool LoadComboBox_TreeImageSizeType(ComboBox comboBox)
        {
            bool success = false;

            success = loadComboBox_ImageSizeType(comboBox);

            return success;
        }

        public bool LoadComboBox_LinkPanelImageSizeType(ComboBox comboBox)
        {
            bool success = false;

            success = loadComboBox_ImageSizeType(comboBox);

            return success;
        }

        /// <summary>
        /// Appends the labels in ascending size with sorting off so that order is kept.
        /// GetImageSizeType accepts these labels by removing hyphens and upper-casing, so "X-SMALL"
        /// matches "XSMALL".
        /// </summary>
        public bool loadComboBox_ImageSizeType(ComboBox comboBox)
        {
            bool success = false;

            comboBox.Items.Add("X-SMALL");
            comboBox.Items.Add("SMALL");
            comboBox.Items.Add("MEDIUM");
            comboBox.Items.Add("LARGE");
            comboBox.Items.Add("X-LARGE");

            comboBox.Sorted = false;

            success = true;

            return success;
        }

        /// <summary>
        /// Reads only the link panel setting. Null, empty or unrecognized text gives Medium.
        /// Matching ignores case and hyphens, so "x-Large" becomes "XLARGE" and maps to XLarge.
        /// </summary>
        public ImageSizeType GetImageSizeType()
        {
            ImageSizeType imageSizeType = ImageSizeType.Medium;
            string sizeType;

            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    sizeType = currentModule.modulePreference.LinkPanelImageSizeType;

                    if (!string.IsNullOrEmpty(sizeType))
                    {
                        switch (sizeType.Replace("-","").ToUpper())
                        {
                            case "XSMALL":
                                imageSizeType = ImageSizeType.XSmall;
                                break;
                            case "SMALL":
                                imageSizeType = ImageSizeType.Small;
                                break;
                            case "MEDIUM":
                                imageSizeType = ImageSizeType.Medium;
                                break;
                            case "LARGE":
                                imageSizeType = ImageSizeType.Large;
                                break;
                            case "XLARGE":
                                imageSizeType = ImageSizeType.XLarge;
                                break;
                            default:
                                imageSizeType = ImageSizeType.Medium;
                                break;
                        }
                    }
                }
            }

            return imageSizeType;
        }

        /// <summary>
        /// Maps the size type to a square in pixels: 32, 48, 64, 128 or 256. For example, a stored
        /// "X-LARGE" yields 256 by 256, and a missing setting yields the Medium size of 64 by 64.
        /// </summary>
        public System.Drawing.Size GetImageSize()
        {
            System.Drawing.Size imageSize = new System.Drawing.Size(0,0);

            switch (GetImageSizeType())
            {
                case ImageSizeType.XSmall:
                    imageSize = new System.Drawing.Size(32, 32);
                    break;
                case ImageSizeType.Small:
                    imageSize = new System.Drawing.Size(48, 48);
                    break;
                case ImageSizeType.Medium:
                    imageSize = new System.Drawing.Size(64, 64);
                    break;
                case ImageSizeType.Large:
                    imageSize = new System.Drawing.Size(128, 128);
                    break;
                case ImageSizeType.XLarge:
                    imageSize = new System.Drawing.Size(256, 256);
                    break;
                default:
                    imageSize = new System.Drawing.Size(64, 64);
                    break;
            }

            return imageSize;
        }

        /// <summary>
        /// Shows the message with no owner window, the title "Preferences" and only an OK button.
        /// </summary>
        public void DisplayMessage(string message)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            string title = "Preferences";
            commonFormFunctions.MsgBox(null, message, title, MessageBoxButtons.OK);

            commonFormFunctions = null;
        }

    }
}
