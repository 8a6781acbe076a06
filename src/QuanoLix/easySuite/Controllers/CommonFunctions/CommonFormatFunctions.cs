/*
 * Formats values for display and escapes text for storage. FormatDate and FormatTime turn dates
 * into short-date and 12-hour strings. FormatStringForSave replaces ampersands, CRLFs,
 * backslashes, percent signs and, by default, the less-than sign and apostrophes with word-like
 * tokens, and FormatStringForDisplay maps those tokens back. CFontStyle and CFontColor parse style
 * names and "R,G,B" or named colors, and ConvertToMM and ConvertToInch scale by 25.4; the class
 * keeps no state, so calls can come in any order.
 */
using System;
using System.Drawing;
using System.Threading;

namespace QuanoLix.easySuite.Controllers.CommonFunctions
{
    /// <summary>
    /// Summary description for CommonFormatFunctions.
    /// </summary>
    public class CommonFormatFunctions
    {
        // -------------------------------------------------------------------
        #region "Constructor"
        public CommonFormatFunctions()
        {
        }
        #endregion
        // -------------------------------------------------------------------
        #region "class methods"
        // -------------------------------------------------------------------
        public string FormatDate(System.DateTime dateTime)
        {
            // Goes through the string overload, so the short date is parsed back under the current
            // culture and reformatted.
            string returnDateString = FormatDate(dateTime.ToShortDateString());
            return returnDateString;
        }
        // -------------------------------------------------------------------
        public string FormatDate(string dateText)
        {
            // Empty text returns "01/01/1970", and so does any text DateTime.Parse rejects, null
            // included, because the catch leaves this value in place.
            string returnDateString = "01/01/1970";
            if (dateText != "")
            {
                // Parsing follows the current thread culture, so "03/04/2021" is March 4 under
                // en-US but 3 April under en-GB.
                try
                { returnDateString = System.DateTime.Parse(dateText, Thread.CurrentThread.CurrentCulture.DateTimeFormat).ToShortDateString(); }
                catch (Exception exp)
                {
                    string message = exp.Message;
                    string stackTrace = exp.StackTrace;
                }
            }
            return returnDateString;
        }
        // -------------------------------------------------------------------
        public string FormatTime(System.DateTime dateTime)
        {
            string hourString = dateTime.Hour.ToString();
            // Uses a 12-hour clock: hours 13 to 23 drop by 12, 12 stays 12, midnight shows as 0,
            // and hours are not zero-padded.
            if (dateTime.Hour > 12)
            { hourString = Convert.ToString(dateTime.Hour - 12); }

            string minuteString = dateTime.Minute.ToString();
            // Minutes and seconds get a leading zero, so 14:05:09 gives "2:05:09 PM".
            if (dateTime.Minute < 10)
            { minuteString = "0" + minuteString; }

            string secondString = dateTime.Second.ToString();
            if (dateTime.Second < 10)
            { secondString = "0" + secondString; }

            //Find AM/PM
            string amPmString = "AM";
            if (dateTime.Hour >= 12)
            { amPmString = "PM"; }

            string timeString = hourString + ":" + minuteString;

            // secondString is never empty, so the seconds always appear.
            if (secondString != "")
            {
                timeString = timeString + ":" + secondString;
            }
            timeString = timeString + " " + amPmString;
            return timeString;
        }
        // -------------------------------------------------------------------

        public string FormatStringForDisplay(string strText)
        {
            string returnString = strText;
            if (returnString != null)
            {
                // Clean text passed in
                returnString = returnString.Replace(@"&amp;", "&");
                returnString = returnString.Replace(@"#10;", "\r\n");
                returnString = returnString.Replace(@"&apos;", "'");
                returnString = returnString.Replace(@"apos;", "'");
                returnString = returnString.Replace(@"amp;", "&");
                returnString = returnString.Replace(@"&&", "&");
                // Plain-text marks turn into symbols here, so "(C)" typed by a user also comes
                // back as ©.
                returnString = returnString.Replace(@"(R)", "®");
                returnString = returnString.Replace(@"(C)", "©");
                returnString = returnString.Replace(@"(TM)", "™");
                returnString = returnString.Replace(@"amp;trade;", "™");
                returnString = returnString.Replace(@"amp;amp;trade;", "™");
                returnString = returnString.Replace(@"EasyThreads", "easythreads");
                returnString = returnString.Replace(@"#92;", @"\");
                returnString = returnString.Replace(@"#37;", "%");
                returnString = returnString.Replace(@"#60;", "<");
            }
            return returnString;
        }
        // -------------------------------------------------------------------
        public string FormatStringForSave(string strText)
        {
            // Saving by default also escapes < and apostrophes.
            bool handleSpecialSpecialCharacters = true;
            string returnString = FormatStringForSave(strText, handleSpecialSpecialCharacters);
            return returnString;
        }
        // -------------------------------------------------------------------
		public string FormatStringForSave(string strText, bool handleSpecialSpecialCharacters)
        {
            string returnString = strText;
            if (returnString != null)
            {
                //Clean text passed in
                returnString = returnString.Replace(@"&amp;", "amp;");
                // Only CRLF pairs become "#10;"; a lone \n is stored as it is.
                returnString = returnString.Replace("\r\n", @"#10;");
                returnString = returnString.Replace(@"&", "amp;");
                returnString = returnString.Replace(@"®", "(R)");
                returnString = returnString.Replace(@"©", "(C)");
                returnString = returnString.Replace(@"™", "(TM)");
                // Collapses doubled tokens left by input that already held escaped text, so
                // "&amp;amp;" becomes "amp;amp;" and then "amp;".
                returnString = returnString.Replace(@"amp;amp;", "amp;");
                returnString = returnString.Replace(@"&amp;amp;", "amp;");
                returnString = returnString.Replace(@"&amp;amp;amp;", "amp;");
                returnString = returnString.Replace(@"&amp;amp;amp;amp;", "amp;");
                returnString = returnString.Replace(@"&amp;amp;amp;amp;amp;", "amp;");
                returnString = returnString.Replace(@"amp;apos;", "apos;");
                // Backslash and percent become numeric tokens, which FormatStringForDisplay turns
                // back.
                returnString = returnString.Replace(@"\", @"#92;");
                returnString = returnString.Replace("%", @"#37;");
                // When the flag is false, < and ' stay literal.
                if (handleSpecialSpecialCharacters)
                {
                    returnString = returnString.Replace("<", @"#60;");
                    returnString = returnString.Replace("'", @"apos;");
                    returnString = returnString.Replace("><", ">" + Environment.NewLine + "<");
                }
            }
            return returnString;
        }
        // -------------------------------------------------------------------
        public FontStyle CFontStyle(string strFontStyle)
        {
            FontStyle returnFontStyle = FontStyle.Regular;
            // Uses the same exact, case-sensitive name matching as ConvertFontStyle, but it has no
            // combined case, so "Bold, Italic" gives Regular.
            if (strFontStyle == FontStyle.Bold.ToString())
            {
                returnFontStyle = FontStyle.Bold;
            }
            if (strFontStyle == FontStyle.Italic.ToString())
            {
                returnFontStyle = FontStyle.Italic;
            }
            if (strFontStyle == FontStyle.Regular.ToString())
            {
                returnFontStyle = FontStyle.Regular;
            }
            if (strFontStyle == FontStyle.Strikeout.ToString())
            {
                returnFontStyle = FontStyle.Strikeout;
            }
            if (strFontStyle == FontStyle.Underline.ToString())
            {
                returnFontStyle = FontStyle.Underline;
            }
            return returnFontStyle;
        }
        // -------------------------------------------------------------------
        public Color CFontColor(string fontColorText)
        {
            Color returnColor;
            string delimiter = ",";
            char[] delimiterArray = delimiter.ToCharArray();
            // A comma means an "R,G,B" triple that needs three integers from 0 to 255; otherwise
            // the text is taken as a color name, such as "Blue".
            string[] tokens = fontColorText.Split(delimiterArray);
            if (tokens.Length > 1)
            {
                int red = Convert.ToInt32(tokens[0]);
                int green = Convert.ToInt32(tokens[1]);
                int blue = Convert.ToInt32(tokens[2]);
                returnColor = Color.FromArgb(red, green, blue);
            }
            else
            {
                returnColor = Color.FromName(fontColorText);
            }
            return returnColor;
        }
        // -------------------------------------------------------------------
        public int ConvertToMM(decimal inchValue)
        {
            int mm = 0;
            // Convert.ToInt32 on a decimal rounds to the nearest integer with ties to even, so 1
            // inch gives 25.4 and then 25, and 2.5 inches gives 63.5 and then 64.
            mm = Convert.ToInt32(inchValue * Convert.ToDecimal(25.4));
            return mm;
        }
        // -------------------------------------------------------------------
        public decimal ConvertToInch(decimal mmValue)
        {
            decimal inches = Convert.ToDecimal(0);
            // The result is not rounded, so a round trip is inexact: 1 inch gives 25 mm, which
            // gives about 0.98425 inches.
            inches = mmValue / Convert.ToDecimal(25.4);
            return inches;
        }
        // -------------------------------------------------------------------
        #endregion
        // -------------------------------------------------------------------
    }
}
