/*
 * Turns settings text into WinForms and drawing values and back: booleans, month/day/year dates
 * with an optional time, Ctrl-letter menu shortcuts, horizontal alignment, font styles and font
 * colors. The only state is four delimiter strings and their char-array copies, which the
 * constructor builds so the date and color parsers can pass them to String.Split. Where a pair of
 * methods exists, the writing method produces the text its parsing counterpart reads back; for
 * example, ConvertBooleanToString gives "true" and ConvertStringToBoolean accepts it. Parsers fall
 * back to fixed values on unrecognised text, such as false, January 1 1970 for non-numeric date
 * parts, Shortcut.Alt0, Left or Regular.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Controllers.CommonFunctions
{
    /// <summary>
    /// Summary description for CommonConvertFunctions.
    /// </summary>
    public class CommonConvertFunctions
    {
        // ---------------------------------------------------------------------------
        #region "Constructor"
        public CommonConvertFunctions()
        {
            // Field initializers have already run, so the delimiter strings are set here;
            // String.Split takes char arrays, and ConvertStringToDateTime and ConvertFontColor
            // split on these copies rather than on the strings.
            charCommaDelimiter = commaDelimiter.ToCharArray();
            charDateDelimiter = dateDelimiter.ToCharArray();
            charDateTimeDelimiter = dateTimeDelimiter.ToCharArray();
            charTimeDelimiter = timeDelimiter.ToCharArray();
        }
        #endregion
        // ---------------------------------------------------------------------------
        #region "private variables"
        private string commaDelimiter = ",";
        private char[] charCommaDelimiter;

        /// <summary>
        /// Date text is month/day/year; the same string joins the parts in ConvertDateTimeToString,
        /// so both directions use one separator.
        /// </summary>
        private string dateDelimiter = "/";
        private char[] charDateDelimiter;

        /// <summary>
        /// Separates the date, time and AM/PM parts, so "3/14/2021 3:15 PM" splits into three
        /// pieces.
        /// </summary>
        private string dateTimeDelimiter = " ";
        private char[] charDateTimeDelimiter;

        /// <summary>
        /// Separates hour and minute; a seconds part after a second colon is never read.
        /// </summary>
        private string timeDelimiter = ":";
        private char[] charTimeDelimiter;
        #endregion
        // ---------------------------------------------------------------------------
        #region "class methods"
        // ---------------------------------------------------------------------------
        public string ConvertCRLFToNewLine(string text)
        {
            // Replace crlf's with the environment's new line
            string newText = text;
            // Matches only CRLF pairs, so a lone \r or \n is left as it is.
            string regexPattern = @"(\r\n)";
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(regexPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The match chain walks the original input, while the first Replace already swaps
            // every CRLF in newText, so the result equals a single Replace of every pair.
            for (System.Text.RegularExpressions.Match m = r.Match(newText); m.Success; m = m.NextMatch())
            {
                newText = newText.Replace(m.Value, Environment.NewLine);
            }
            return newText;
        }

        // ---------------------------------------------------------------------------
        public bool ConvertStringToBoolean(string booleanString)
        {
            // Only "true"/"false" in any case and "1"/"0" are recognised; other text such as "yes"
            // or "" returns this default false, and a null argument throws on ToLower.
            bool boolValue = false;
            if (booleanString.ToLower() == "true")
            {
                boolValue = true;
            }
            else if (booleanString.ToLower() == "false")
            {
                boolValue = false;
            }
            else if (booleanString == "1")
            {
                boolValue = true;
            }
            else if (booleanString == "0")
            {
                boolValue = false;
            }
            return boolValue;
        }
        // ---------------------------------------------------------------------------
        public string ConvertBooleanToString(bool boolValue)
        {
            // Writes lowercase text, which is the form ConvertStringToBoolean reads back.
            string boolString = "false";
            if (boolValue == true)
            {
                boolString = "true";
            }
            else if (boolValue == false)
            {
                boolString = "false";
            }
            return boolString;
        }
        // ---------------------------------------------------------------------------
        public DateTime ConvertStringToDateTime(string dateString)
        {
            string[] dateTimeArray = dateString.Split(charDateTimeDelimiter);

            // Get the Date Section
            string[] dateArray = dateTimeArray[0].Split(charDateDelimiter);
            // These defaults stand in for any missing or non-numeric part, so "12//2020" gives
            // December 1 2020 and "abc" gives January 1 1970.
            int dateMonth = 1;
            int dateDay = 1;
            int dateYear = 1970;
            if (dateArray.Length > 0)
            {
                if (isNumber(dateArray[0]))
                {
                    dateMonth = Convert.ToInt32(dateArray[0]);
                }
            }
            if (dateArray.Length > 1)
            {
                if (isNumber(dateArray[1]))
                {
                    dateDay = Convert.ToInt32(dateArray[1]);
                }
            }
            if (dateArray.Length > 2)
            {
                if (isNumber(dateArray[2]))
                {
                    dateYear = Convert.ToInt32(dateArray[2]);
                }
            }

            // Get the Time Section
            int timeHour = 0;
            int timeMinute = 0;
            // Seconds are never parsed and stay 0.
            int timeSecond = 0;
            // Without a space-separated time part, the result is midnight.
            if (dateTimeArray.Length > 1)
            {
                // The time must contain at least hour:minute, such as "3:15"; text without a colon
                // has no timeArray[1] and throws.
                string[] timeArray = dateTimeArray[1].Split(charTimeDelimiter);
                if (isNumber(timeArray[0]))
                {
                    timeHour = Convert.ToInt32(timeArray[0]);
                }
                if (isNumber(timeArray[1]))
                {
                    timeMinute = Convert.ToInt32(timeArray[1]);
                }

                // Get AM/PM
                string meridiem = dateTimeArray.Length > 2 ? dateTimeArray[2] : "";
                // Only an exact uppercase "PM" with an hour below 12 adds 12, so "3:15 PM" gives
                // 15:15, "12:30 PM" stays 12:30, and "AM" or a lowercase "pm" changes nothing.
                if (meridiem == "PM" && timeHour < 12)
                {
                    timeHour = timeHour + 12;
                }
            }

            // Make new DateTime Variable
            DateTime dateTime;
            try
            {
                // Month-first order is tried first, so an ambiguous "3/4/2021" always becomes
                // March 4.
                dateTime = new DateTime(dateYear, dateMonth, dateDay, timeHour, timeMinute, timeSecond);
            }
            catch (Exception)
            {
                // If month-first is invalid, as with month 25 in "25/12/2020", the retry swaps day
                // and month and gives December 25; if both orders are invalid, this constructor's
                // exception reaches the caller.
                dateTime = new DateTime(dateYear, dateDay, dateMonth, timeHour, timeMinute, timeSecond);
            }

            return dateTime;
        }
        // ---------------------------------------------------------------------------
        public string ConvertDateTimeToString(DateTime dateTime)
        {
            // Uses no zero padding and no time, so March 7 2021 at 15:00 gives "3/7/2021", which
            // ConvertStringToDateTime reads back as midnight.
            string dateTimeString = dateTime.Month + dateDelimiter + dateTime.Day + dateDelimiter + dateTime.Year;
            return dateTimeString;
        }
        // ---------------------------------------------------------------------------
        public Shortcut ConvertStringToShortCut(string shortCut)
        {
            Shortcut returnShortCut;
            // Empty text maps to Shortcut.Alt0, which ConvertShortCutToString writes back as "";
            // unknown names and null, where a null switch falls to default, map to Alt0 too.
            if (shortCut == "")
            { returnShortCut = Shortcut.Alt0; }
            else
            {
                // Names must match the enum names exactly, including case, as in "CtrlS"; "ctrls"
                // or "CtrlShiftS" falls to default.
                switch (shortCut)
                {
                    case "CtrlA": returnShortCut = Shortcut.CtrlA; break;
                    case "CtrlB": returnShortCut = Shortcut.CtrlB; break;
                    case "CtrlC": returnShortCut = Shortcut.CtrlC; break;
                    case "CtrlD": returnShortCut = Shortcut.CtrlD; break;
                    case "CtrlE": returnShortCut = Shortcut.CtrlE; break;
                    case "CtrlF": returnShortCut = Shortcut.CtrlF; break;
                    case "CtrlG": returnShortCut = Shortcut.CtrlG; break;
                    case "CtrlH": returnShortCut = Shortcut.CtrlH; break;
                    case "CtrlI": returnShortCut = Shortcut.CtrlI; break;
                    case "CtrlJ": returnShortCut = Shortcut.CtrlJ; break;
                    case "CtrlK": returnShortCut = Shortcut.CtrlK; break;
                    case "CtrlL": returnShortCut = Shortcut.CtrlL; break;
                    case "CtrlM": returnShortCut = Shortcut.CtrlM; break;
                    case "CtrlN": returnShortCut = Shortcut.CtrlN; break;
                    case "CtrlO": returnShortCut = Shortcut.CtrlO; break;
                    case "CtrlP": returnShortCut = Shortcut.CtrlP; break;
                    case "CtrlQ": returnShortCut = Shortcut.CtrlQ; break;
                    case "CtrlR": returnShortCut = Shortcut.CtrlR; break;
                    case "CtrlS": returnShortCut = Shortcut.CtrlS; break;
                    case "CtrlT": returnShortCut = Shortcut.CtrlT; break;
                    case "CtrlU": returnShortCut = Shortcut.CtrlU; break;
                    case "CtrlV": returnShortCut = Shortcut.CtrlV; break;
                    case "CtrlW": returnShortCut = Shortcut.CtrlW; break;
                    case "CtrlX": returnShortCut = Shortcut.CtrlX; break;
                    case "CtrlY": returnShortCut = Shortcut.CtrlY; break;
                    case "CtrlZ": returnShortCut = Shortcut.CtrlZ; break;
                    default: returnShortCut = Shortcut.Alt0; break;
                }
            }
            return returnShortCut;
        }
        // ---------------------------------------------------------------------------
        public string ConvertShortCutToString(Shortcut shortCut)
        {
            string shortCutString = "";
            // Only Ctrl plus a single letter round-trips; every other Shortcut, such as F5 or
            // CtrlShiftS, becomes "" and reads back as Alt0.
            switch (shortCut)
            {
                case Shortcut.Alt0: shortCutString = ""; break;
                case Shortcut.CtrlA: shortCutString = "CtrlA"; break;
                case Shortcut.CtrlB: shortCutString = "CtrlB"; break;
                case Shortcut.CtrlC: shortCutString = "CtrlC"; break;
                case Shortcut.CtrlD: shortCutString = "CtrlD"; break;
                case Shortcut.CtrlE: shortCutString = "CtrlE"; break;
                case Shortcut.CtrlF: shortCutString = "CtrlF"; break;
                case Shortcut.CtrlG: shortCutString = "CtrlG"; break;
                case Shortcut.CtrlH: shortCutString = "CtrlH"; break;
                case Shortcut.CtrlI: shortCutString = "CtrlI"; break;
                case Shortcut.CtrlJ: shortCutString = "CtrlJ"; break;
                case Shortcut.CtrlK: shortCutString = "CtrlK"; break;
                case Shortcut.CtrlL: shortCutString = "CtrlL"; break;
                case Shortcut.CtrlM: shortCutString = "CtrlM"; break;
                case Shortcut.CtrlN: shortCutString = "CtrlN"; break;
                case Shortcut.CtrlO: shortCutString = "CtrlO"; break;
                case Shortcut.CtrlP: shortCutString = "CtrlP"; break;
                case Shortcut.CtrlQ: shortCutString = "CtrlQ"; break;
                case Shortcut.CtrlR: shortCutString = "CtrlR"; break;
                case Shortcut.CtrlS: shortCutString = "CtrlS"; break;
                case Shortcut.CtrlT: shortCutString = "CtrlT"; break;
                case Shortcut.CtrlU: shortCutString = "CtrlU"; break;
                case Shortcut.CtrlV: shortCutString = "CtrlV"; break;
                case Shortcut.CtrlW: shortCutString = "CtrlW"; break;
                case Shortcut.CtrlX: shortCutString = "CtrlX"; break;
                case Shortcut.CtrlY: shortCutString = "CtrlY"; break;
                case Shortcut.CtrlZ: shortCutString = "CtrlZ"; break;
                default: shortCutString = ""; break;
            }
            return shortCutString;
        }
        // ---------------------------------------------------------------------------
        public HorizontalAlignment ConvertHorizontalAlignment(string name)
        {
            HorizontalAlignment hz = HorizontalAlignment.Left;

            // Matching is case-insensitive, so "CENTER" works; any other text, including "left"
            // and "", gives Left, and a null name throws on ToLower.
            switch (name.ToLower())
            {
                case "center":
                    hz = HorizontalAlignment.Center;
                    break;
                case "right":
                    hz = HorizontalAlignment.Right;
                    break;
                default:
                    hz = HorizontalAlignment.Left;
                    break;
            }

            return hz;
        }
        // ---------------------------------------------------------------------------
        public string ConvertHorizontalAlignment(HorizontalAlignment horizontalAlignment)
        {
            // Writes capitalised names, which the string overload accepts through its ToLower.
            string hz = "Left";

            switch (horizontalAlignment)
            {
                case HorizontalAlignment.Center:
                    hz = "Center";
                    break;
                case HorizontalAlignment.Right:
                    hz = "Right";
                    break;
                default:
                    hz = "Left";
                    break;
            }

            return hz;
        }
        // ---------------------------------------------------------------------------
        public FontStyle ConvertFontStyle(string fontStyle)
        {
            FontStyle returnFontStyle = FontStyle.Regular;
            // Each test compares against the enum's own ToString text, so matching is exact and
            // case-sensitive: "Bold" matches but "bold" does not. Any input can pass at most one
            // test, so their order does not change the result.
            if (fontStyle == Convert.ToString(FontStyle.Bold))
            {
                returnFontStyle = FontStyle.Bold;
            }
            if (fontStyle == Convert.ToString(FontStyle.Italic))
            {
                returnFontStyle = FontStyle.Italic;
            }
            // "Bold, Italic" is the flags-enum text for both styles, and it maps to both flags.
            if (fontStyle == Convert.ToString(FontStyle.Bold) + ", " + Convert.ToString(FontStyle.Italic))
            {
                returnFontStyle = FontStyle.Bold | FontStyle.Italic;
            }
            if (fontStyle == Convert.ToString(FontStyle.Regular))
            {
                returnFontStyle = FontStyle.Regular;
            }
            if (fontStyle == Convert.ToString(FontStyle.Strikeout))
            {
                returnFontStyle = FontStyle.Strikeout;
            }
            if (fontStyle == Convert.ToString(FontStyle.Underline))
            {
                returnFontStyle = FontStyle.Underline;
            }
            // Unknown text and combinations other than Bold with Italic, such as "Bold,
            // Underline", stay Regular.
            return returnFontStyle;
        }
        // ---------------------------------------------------------------------------
        public Color ConvertFontColor(string fontColor)
        {
            Color returnColor = Color.FromArgb(0, 0, 0);
            string[] colorArray = fontColor.Split(charCommaDelimiter);
            // Any comma means an "R,G,B" triple, so "255,128,0" gives opaque orange. It needs
            // three integer parts, each from 0 to 255, or Convert or Color.FromArgb throws.
            if (colorArray.Length > 1)
            {
                int convRed = Convert.ToInt32(colorArray[0]);
                int convGreen = Convert.ToInt32(colorArray[1]);
                int convBlue = Convert.ToInt32(colorArray[2]);
                returnColor = Color.FromArgb(convRed, convGreen, convBlue);
            }
            else
            {
                // Text without a comma is taken as a known color name, such as "Red".
                returnColor = Color.FromName(fontColor);
            }
            return returnColor;
        }
        // ---------------------------------------------------------------------------
        #region "helper methods"
        private bool isNumber(string numberText)
        {
            // A number here means Convert.ToInt32 succeeds, so signs and surrounding spaces pass,
            // as in " 7" and "-3", while "", "3.5" and out-of-range values return false.
            try
            {
                int returnNumberInt = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        // ---------------------------------------------------------------------------
        #endregion
    }
}
