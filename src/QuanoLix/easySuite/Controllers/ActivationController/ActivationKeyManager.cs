/*
 * Decides whether an activation key typed in for a module is valid, and shows a message box when
 * it is not. The key type is chosen from the activation type and, for service agreements, from the
 * package digit inside the key. The package number is then checked, and the key is matched against
 * format strings looked up by module and key type. If no format rows are found, the V3 path runs
 * instead. Both paths share currentModuleID, which selects the module whose formats, name and
 * build are used. The V3 service-agreement path changes currentModuleID for a while and then puts
 * it back.
 */
using System;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
namespace QuanoLix.easySuite.Controllers.ActivationController
{
    public class ActivationKeyManager
    {
        private const string MODULENAME = "ActivationKeyManager.cs";
        /// <summary>
        /// Receives exceptions caught by the public entry points and by getKeyType, getKeyTypeID
        /// and getActivationTypeName, which then return false, InvalidKeyType, 0 or ""
        /// respectively.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Module whose key formats, display name and build string are looked up; stays 0 when the
        /// parameterless constructor is used.
        /// </summary>
        public int currentModuleID = 0;
        /// <summary>
        /// Supplies invalidPackageID, the value getPackageID returns when no package digit can be
        /// read and the value every package check rejects.
        /// </summary>
        public ActivationManager activationManager = new ActivationManager();
        /// <summary>
        /// Only verifyFormat splits on this through charDelimiter; getPackageID splits on a literal
        /// '-', so changing it here would make the two disagree.
        /// </summary>
        private string delimiter = "-";
        private char[] charDelimiter;

        /// <summary>
        /// Both constructors replace these 9-element arrays with the 10-element arrays from
        /// setFormatLetters and setAlternateFormatLetters, so the digits 1 to 9 can be used
        /// directly as indexes.
        /// </summary>
        private string[] formatLetters = new string[9];
        private string[] alternateFormatLetters = new string[9];

        /// <summary>
        /// Both constructors must build charDelimiter and the two letter tables before any verify
        /// method runs, because verifyFormat and verifyLetterCorrect read them.
        /// </summary>
        public ActivationKeyManager()
        {
            charDelimiter = delimiter.ToCharArray();
            formatLetters = setFormatLetters();
            alternateFormatLetters = setAlternateFormatLetters();
        }
        public ActivationKeyManager(int moduleid)
        {
            currentModuleID = moduleid;
            charDelimiter = delimiter.ToCharArray();
            formatLetters = setFormatLetters();
            alternateFormatLetters = setAlternateFormatLetters();
        }
        /// <summary>
        /// Main entry point; getKeyType must run first because isVerified needs its key type. Any
        /// exception escaping either call is logged and reported as an invalid key, without a
        /// message box.
        /// </summary>
        public bool verifyActivationKey(string activationKey, int activationTypeID)
        {
            try
            {
                bool result = false;
                ActivationManager.KeyType keyType = getKeyType(activationKey, activationTypeID);
                result = isVerified(activationKey, activationTypeID, keyType);
                return result;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "verifyActivationKey()", ex.Message, ex.StackTrace, ex);
                return false;
            }
        }

        /// <summary>
        /// Runs the checks in order (key type, then package, then format), and shows the
        /// invalid-key message whenever the outcome is false, so callers must not show their own.
        /// When the key type is invalid, moduleName stays empty and the default "Service Agreement"
        /// label is used.
        /// </summary>
        private bool isVerified(string activationKey, int activationTypeID, ActivationManager.KeyType keyType)
        {
            bool result = false;
            string activationTypeName = "Service Agreement";
            string moduleName = "";
            if (keyType != ActivationManager.KeyType.InvalidKeyType)
            {
                // For service agreements this is the same digit that getKeyType used to choose
                // Gold, Silver or Bronze, so verifySAPackage sees only 1, 2 or 3 at this point.
                int packageID = getPackageID(activationKey);
                result = verifyPackage(packageID, keyType);
                if (result == true)
                {
                    // Enum.Parse on a numeric string also accepts numbers that no member defines;
                    // getActivationTypeName then matches no case and returns "".
                    ActivationManager.ActivationType activationType = (ActivationManager.ActivationType)Enum.Parse(typeof(ActivationManager.ActivationType), activationTypeID.ToString());
                    activationTypeName = this.getActivationTypeName(activationType);
                    ActivationKeyFormats activationKeyFormat = new ActivationKeyFormats();
                    moduleName = this.getModuleName(currentModuleID);
                    // getActivationKeyFormats swallows lookup exceptions and returns null, so a
                    // failed lookup and an empty result both lead to the V3 path.
                    System.Data.DataRow[] activationKeyFormatDataRows = getActivationKeyFormats(keyType, currentModuleID);
                    bool useV3Method = false;
                    if (activationKeyFormatDataRows == null)
                    {
                        useV3Method = true;
                    }
                    else
                    {
                        if (activationKeyFormatDataRows.Length == 0)
                        {
                            useV3Method = true;
                        }
                    }
                    if (useV3Method == true)
                    {
                        result = verifyActivationKey_V3(activationKey, activationTypeID);
                    }
                    else
                    {
                        // Stops at the first stored format the key satisfies; the result stays
                        // false only if every format row rejects the key.
                        foreach (DataRow dr in activationKeyFormatDataRows)
                        {
                            string format = dr[activationKeyFormat.FIELD_ACTIVATIONKEYFORMATACTIVATIONKEY].ToString();
                            result = verifyFormat(activationKey, format, false);
                            if (result == true)
                            {
                                break;
                            }
                        }
                    }
                    activationKeyFormat = null;
                    activationKeyFormatDataRows = null;
                }
            }
            if (result == false)
            {
                this.displayInvalidKeyMessage(moduleName, activationTypeName);
            }
            return result;
        }

        /// <summary>
        /// Service-agreement key types accept packages 1, 2 and 3 through verifySAPackage; every
        /// other key type accepts 1, 2 or 4. Any other number, invalidPackageID, or a null
        /// activationManager gives false.
        /// </summary>
        private bool verifyPackage(int packageID, ActivationManager.KeyType keyType)
        {
            bool result = false;
            if (keyType == ActivationManager.KeyType.BronzeServiceAgreement || keyType == ActivationManager.KeyType.SilverServiceAgreement || keyType == ActivationManager.KeyType.GoldServiceAgreement)
            {
                result = this.verifySAPackage(packageID);
            }
            else
            {
                if (activationManager != null)
                {
                    if (packageID != activationManager.invalidPackageID)
                    {
                        switch (packageID)
                        {
                            case 1://Gold
                                result = true;
                                break;
                            case 2://Silver
                                result = true;
                                break;
                            case 4://Standard
                                result = true;
                                break;
                            default:
                                result = false;
                                break;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Package rule for service agreements: only 1, 2 and 3 pass, and a value equal to
        /// invalidPackageID is rejected before the switch.
        /// </summary>
        private bool verifySAPackage(int packageID)
        {
            bool result = false;
            if (activationManager != null)
            {
                if (packageID != activationManager.invalidPackageID)
                {
                    switch (packageID)
                    {
                        case 1://Gold
                            result = true;
                            break;
                        case 2://Silver
                            result = true;
                            break;
                        case 3://Bronze
                            result = true;
                            break;
                        default:
                            result = false;
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Checks a key against one dash-separated format. In the format, the part at Length-2 (or
        /// Length-4 for nine parts) is the format activation code; its first digit is the field
        /// count and its second digit is the type. The key's matching part must start with the same
        /// two digits, and the rest of it is a string of per-field limit digits. The leading fields
        /// are then checked one by one, and for nine-part formats a second pack section is checked
        /// too. Non-digit characters where digits are expected make Convert.ToInt32 throw, and
        /// verifyActivationKey catches that.
        /// </summary>
        private bool verifyFormat(string codeText, string format, bool verifyBuild)
        {
            bool result = false;
            if (!String.IsNullOrEmpty(codeText) && !String.IsNullOrEmpty(format))
            {
                string[] formatParts = format.Split(charDelimiter);
                #region initialize
                string formatActivationCode1 = "";
                string formatCodeControl1 = "";
                string formatActivationCode2 = "";
                string formatCodeControl2 = "";
                // Nine-part layout: the parts at indexes 5, 6 and 7 are activation code 1, the
                // pack pattern and the pack control. formatCodeControl1 stays empty here, and the
                // key's own last part is used as the letter control.
                if (formatParts.Length == 9)
                {
                    formatActivationCode1 = formatParts[formatParts.Length - 4];
                    formatActivationCode2 = formatParts[formatParts.Length - 3];
                    formatCodeControl2 = formatParts[formatParts.Length - 2];
                }
                else
                {
                    formatActivationCode1 = formatParts[formatParts.Length - 2];
                    formatCodeControl1 = formatParts[formatParts.Length - 1];
                }
                int typeFormatCodeFieldCount = Convert.ToInt32(formatActivationCode1.Substring(0, 1));
                int typeFormat = Convert.ToInt32(formatActivationCode1.Substring(1, 1));
                string[] codeParts = codeText.Split(charDelimiter);
                string activationCode1 = "";
                string codeControl1 = "";
                string activationCode2 = "";
                string codeControl2 = "";
                // The last part of the key holds one control digit per field. For a 7-part key
                // this stays the last part. The nine-part branch below also leaves it as the last
                // part, index 8.
                if (codeParts.Length > 0)
                {
                    codeControl1 = codeParts[codeParts.Length - 1];
                }
                if (codeParts.Length == 7)
                {
                    activationCode1 = codeParts[codeParts.Length - 2];
                }
                else
                {
                    if (codeParts.Length == 6)
                    {
                        activationCode1 = codeParts[codeParts.Length - 2];
                        codeControl1 = codeParts[codeParts.Length - 1];
                    }
                    else
                    {
                        activationCode1 = codeParts[codeParts.Length - 4];
                        activationCode2 = codeParts[codeParts.Length - 3];
                        codeControl2 = codeParts[codeParts.Length - 2];
                    }
                }
                // The key and the format must have exactly the same number of dash-separated
                // parts; for example, a 6-part key never matches a 9-part format.
                result = verifyFieldCount(codeParts.Length, formatParts.Length);
                #endregion
                if (result == true)
                {
                    #region check if different field counts
                    int codeFieldCount = 0;
                    // A missing or non-digit field count leaves codeFieldCount at 0, which matches
                    // only a format whose declared count is 0.
                    if (activationCode1.Length > 1)
                    {
                        if (isNumber(activationCode1.Substring(0, 1)) == true)
                        {
                            codeFieldCount = Convert.ToInt32(activationCode1.Substring(0, 1));
                        }
                    }
                    result = verifyFieldCount(codeFieldCount, typeFormatCodeFieldCount);
                    if (result == true)
                    {
                        int codeType = Convert.ToInt32(activationCode1.Substring(1, 1));
                        result = verifyType(codeType, typeFormat);
                        if (result == true)
                        {
                            if (verifyBuild == true)
                            {
                                // The build check reads the first key part; neither caller shown
                                // passes true.
                                result = verifyBuildIncluded(codeParts[0]);
                            }
                            if (result == true)
                            {
                                string maxValue = "";
                                //- remove first two digits that determine no. of fields and type
                                if (activationCode1.Length > 2)
                                {
                                    // Example: activation code "32514" has field count 3 and type
                                    // 2, leaving maxValue "514". This gives limits of 5000, 1000
                                    // and 4000 for the first three fields in verifyContent.
                                    maxValue = activationCode1.Substring(2);
                                    result = verifyMaxValue(maxValue);
                                    if (result == true)
                                    {
                                        result = verifyContent(codeFieldCount, codeParts, formatParts, maxValue, codeControl1);
                                        if (result == true)
                                        {
                                            // Only nine-part formats set formatActivationCode2, so
                                            // the pack check runs just for them.
                                            if (!String.IsNullOrEmpty(formatActivationCode2))
                                            {
                                                result = verifyPack(formatActivationCode2, formatCodeControl2, activationCode2, codeControl2);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            return result;
        }
        /// <summary>
        /// Exact equality; used for both the part counts and the declared field counts.
        /// </summary>
        private bool verifyFieldCount(int codeFieldCount, int formatFieldCount)
        {
            bool result = false;
            if (codeFieldCount == formatFieldCount)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
        private bool verifyType(int codeType, int formatType)
        {
            bool result = false;
            if (codeType == formatType)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Requires at least one limit digit after the field-count and type digits; an empty
        /// remainder rejects the key.
        /// </summary>
        private bool verifyMaxValue(string codeMaxValue)
        {
            bool result = false;
            if (!String.IsNullOrEmpty(codeMaxValue))
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Checks the first codeFieldCount fields in order. In each field, every position marked
        /// "?" in the format must hold a non-digit. The character at the first "?" must be the
        /// letter mapped from the i-th digit of the control part. The field's digits, read as a
        /// number, must not exceed the next limit digit times 1000. Each limit digit is used up by
        /// one field. A codeFieldCount of 0 returns false.
        /// </summary>
        private bool verifyContent(int codeFieldCount, string[] codeParts, string[] formatParts, string maxValue, string codeControlPartLetters)
        {
            bool result = false;
            int i = 0;
            while (i < codeFieldCount)
            {
                // When the key or the format has too few parts for index i, that field is skipped
                // and result keeps the value from the previous field.
                if (codeParts.Length > i)
                {
                    if (formatParts.Length > i)
                    {
                        result = verifyLetterPosition(codeParts[i], formatParts[i]);
                        if (result == true)
                        {
                            // Only the first "?" is tied to a control letter; verifyLetterPosition
                            // has already checked any further "?" positions just for being
                            // non-digits.
                            int letterNumberPosition = formatParts[i].IndexOf("?");
                            string codeNumberPart = "";
                            if (!String.IsNullOrEmpty(codeParts[i]) && codeParts[i].Length > letterNumberPosition)
                            {
                                codeNumberPart = codeParts[i].Substring(letterNumberPosition, 1);
                            }
                            string codeLetter = "";
                            if (!String.IsNullOrEmpty(codeControlPartLetters) && codeControlPartLetters.Length > i)
                            {
                                codeLetter = codeControlPartLetters.Substring(i, 1);
                            }
                            result = verifyLetterCorrect(codeNumberPart, codeLetter);
                            if (result == true)
                            {
                                // Example: field "12A45" has the digits 1245. With limit digit 2
                                // the cap is 2000, so it passes; with limit digit 1 (cap 1000) it
                                // fails.
                                int fieldNumber = getFieldNumber(codeParts[i]);
                                if (!String.IsNullOrEmpty(maxValue) && maxValue.Length > 0)
                                {
                                    // A non-digit limit character leaves result true and maxValue
                                    // unchanged, so the same character is met again by the next
                                    // field.
                                    if (isNumber(maxValue.Substring(0, 1)) == true)
                                    {
                                        result = verifyNumberCorrect(fieldNumber, Convert.ToInt32(maxValue.Substring(0, 1)));
                                        maxValue = maxValue.Substring(1);
                                    }
                                }
                                else
                                {
                                    // Reached when the limit digits run out before the fields do,
                                    // for example three fields but maxValue "51"; the key is then
                                    // rejected.
                                    result = false;
                                }
                            }
                            if (result == false)
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                i++;

            }
            return result;
        }
        /// <summary>
        /// Walks the format pack pattern one character at a time against the key's pack part, at
        /// the same positions. "#" requires the key's digit to equal the next control digit, "?"
        /// requires the letter mapped from the next control digit, and any other character must
        /// appear literally. The control index moves on only for "#" and "?". Example: pattern
        /// "X#?" with control "53" needs "X", then "5", then the letter for 3. Checking stops at
        /// the first mismatch, and an empty pattern returns false.
        /// </summary>
        private bool verifyPack(string formatPackPart, string formatPackControl, string codePackPart, string codePackControl)
        {
            bool result = false;
            int maxValue = formatPackPart.Length;
            int patternPosition = 0;
            int letterPosition = 0;
            while (letterPosition < maxValue)
            {
                string formatPack = "";
                if (letterPosition < formatPackPart.Length)
                {
                    if (maxValue > letterPosition)
                    {
                        formatPack = formatPackPart.Substring(letterPosition, 1);
                    }
                }
                string patternFormatPack = "";
                if (patternPosition < formatPackControl.Length)
                {
                    if (formatPackControl.Length > patternPosition)
                    {
                        patternFormatPack = formatPackControl.Substring(patternPosition, 1);
                    }
                }

                string codePack = "";
                if (letterPosition < codePackPart.Length)
                {
                    if (codePackPart.Length > letterPosition)
                    {
                        codePack = codePackPart.Substring(letterPosition, 1);
                    }
                }
                string patternCodePack = "";
                if (patternPosition < codePackControl.Length)
                {
                    if (codePackControl.Length > patternPosition)
                    {
                        patternCodePack = codePackControl.Substring(patternPosition, 1);
                    }
                }
                switch (formatPack)
                {
                    case "#":
                        // getFieldNumber turns a non-digit or missing character into 0, so an
                        // absent key character matches a control digit of 0.
                        int codePackNumber = getFieldNumber(codePack);
                        int patternCodePackNumber = getFieldNumber(patternCodePack);
                        if (codePackNumber == patternCodePackNumber)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                        patternPosition++;
                        break;
                    case "?":
                        result = verifyLetterCorrect(codePack, patternCodePack);
                        patternPosition++;
                        break;
                    default:
                        if (codePack == formatPack)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                        break;
                }
                if (result == false)
                {
                    break;
                }
                letterPosition++;


            }
            return result;
        }
        /// <summary>
        /// Compares each character of the module's build string with every second character of the
        /// key's first part (indexes 0, 2, 4 and so on); for example, build "123" needs the part to
        /// read 1?2?3. An empty build string or an unknown module gives false.
        /// </summary>
        private bool verifyBuildIncluded(string codePart)
        {
            bool result = false;
            int charCount = 0;
            Modules modules = new Modules();
            System.Data.DataRow dr = modules.Find(currentModuleID);
            string buildVersion = "";
            if (dr != null)
            {
                buildVersion = dr[modules.FIELD_MODULEBUILD].ToString();
                for (int i = 0; i < buildVersion.Length; i++)
                {
                    if (buildVersion.Length > i)
                    {
                        string buildChar = buildVersion.Substring(i, 1);
                        string versionChar = codePart.Substring(charCount, 1);
                        {
                            if (versionChar != buildChar)
                            {
                                result = false;
                                break;
                            }
                            result = true;
                        }
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                    charCount = charCount + 2;
                }
            }
            modules = null;
            return result;
        }
        /// <summary>
        /// Every "?" position in the format must exist in the field and hold a character that
        /// isNumber rejects. A format with no "?" returns false, so each checked field needs at
        /// least one "?".
        /// </summary>
        private bool verifyLetterPosition(string fieldText, string keyFormat)
        {
            bool result = false;
            int letterPosition = 0;
            string fieldPart = fieldText;
            if (!String.IsNullOrEmpty(keyFormat))
            {
                letterPosition = keyFormat.IndexOf("?");
                while (letterPosition < keyFormat.Length && letterPosition != -1)
                {
                    if (fieldText.Length > letterPosition)
                    {
                        string fieldLetter = fieldText.Substring(letterPosition, 1);
                        if (isNumber(fieldLetter) == true)
                        {
                            result = false;
                            break;
                        }
                        else
                        {
                            result = true;
                            letterPosition = keyFormat.IndexOf("?", letterPosition + 1);
                        }
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The limit digit counts thousands: digit 3 allows field numbers up to 3000, and digit 0
        /// allows only 0.
        /// </summary>
        private bool verifyNumberCorrect(int fieldNumber, int maxValue)
        {
            bool result = false;
            if (fieldNumber <= (maxValue * 1000))
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// formatLetterNumber is one control digit that selects an entry in the two letter tables;
        /// the key character may match either table. Digit 0 selects the unset slot at index 0, so
        /// it never matches, and a non-digit control character or an empty one gives false.
        /// </summary>
        private bool verifyLetterCorrect(string codeLetter, string formatLetterNumber)
        {
            bool result = false;
            if (isNumber(formatLetterNumber) == true)
            {
                string formatLetter = this.getFormatLetter(Convert.ToInt32(formatLetterNumber));
                string altFormatLetter = this.getAlternateFormatLetter(Convert.ToInt32(formatLetterNumber));

                if (codeLetter == formatLetter || codeLetter == altFormatLetter)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Joins every digit in the text, in order, and ignores other characters: "A1B2" gives 12.
        /// No digits, or a digit string too long for an Int32 (which isNumber rejects), gives 0.
        /// </summary>
        private int getFieldNumber(string fieldText)
        {
            string fieldNumberText = "";
            if (!String.IsNullOrEmpty(fieldText))
            {
                for (int i = 0; i < fieldText.Length; i++)
                {
                    string fieldLetter = fieldText.Substring(i, 1);
                    if (isNumber(fieldLetter) == true)
                    {
                        fieldNumberText = fieldNumberText + fieldLetter;
                    }
                }
            }
            int fieldNumber = 0;
            if (!String.IsNullOrEmpty(fieldNumberText))
            {
                if (isNumber(fieldNumberText) == true)
                {
                    fieldNumber = Convert.ToInt32(fieldNumberText);
                }
            }
            return fieldNumber;
        }
        /// <summary>
        /// Indexes the table directly; callers pass only one parsed digit, which keeps the index
        /// within 0 to 9.
        /// </summary>
        private string getFormatLetter(int formatLetterNumber)
        {
            string result = "";
            result = formatLetters[formatLetterNumber];
            return result;
        }
        private string getAlternateFormatLetter(int formatLetterNumber)
        {
            string result = "";
            result = alternateFormatLetters[formatLetterNumber];
            return result;
        }
        /// <summary>
        /// Accepts anything Convert.ToInt32 parses, including signs and surrounding spaces; a null
        /// string converts to 0 and so counts as a number.
        /// </summary>
        private bool isNumber(string numberText)
        {
            try
            {
                int number = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// activationTypeName is "ServiceAgreement" only when it comes from getActivationTypeName,
        /// and then suite-wide wording replaces the module name. The "Service Agreement" default in
        /// isVerified, with its space, keeps the module-based wording. The return value is always
        /// true.
        /// </summary>
        private bool displayInvalidKeyMessage(string moduleName, string activationTypeName)
        {
            CommonFormFunctions cff = new CommonFormFunctions();
            string message = "This is not a valid " + moduleName + " " + activationTypeName + " Key.";
            if (activationTypeName == "ServiceAgreement")
            {
                activationTypeName = "Service Agreement";
                message = "This is not a valid Easy Organizer Suite " + activationTypeName + " Key.";
            }
            cff.MsgBox(null, message, "", MessageBoxButtons.OK);
            cff = null;
            return true;
        }
        /// <summary>
        /// Returns "" when the module row is not found, which leaves a blank module name in the
        /// invalid-key message.
        /// </summary>
        private string getModuleName(int moduleID)
        {
            string result = "";
            QuanoLix.easySuite.ConfigDAO.Modules modules = new global::QuanoLix.easySuite.ConfigDAO.Modules();
            DataRow drModule = modules.Find(moduleID);
            if (drModule != null)
            {
                result = drModule[modules.FIELD_MODULENAME].ToString();
            }
            modules = null;
            drModule = null;
            return result;
        }
        /// <summary>
        /// Lookup exceptions are swallowed, so null means the lookup failed and an empty array
        /// means no formats are stored; isVerified treats both as a reason to use the V3 path.
        /// </summary>
        private DataRow[] getActivationKeyFormats(ActivationManager.KeyType keyType, int moduleID)
        {
            DataRow[] result = null;
            QuanoLix.easySuite.ConfigDAO.ActivationKeyFormats activationKeyFormats = new global::QuanoLix.easySuite.ConfigDAO.ActivationKeyFormats();
            int keyTypeID = getKeyTypeID(keyType);
            try
            {
                result = activationKeyFormats.FindByModuleAndKeyType(moduleID, keyTypeID);
            }
            catch (Exception)
            {

            }
            activationKeyFormats = null;
            return result;
        }
        /// <summary>
        /// Same lookup and the same error handling as getActivationKeyFormats.
        /// </summary>
        private DataRow[] getActivationKeyFormats_V3(ActivationManager.KeyType keyType, int moduleID)
        {
            DataRow[] result = null;
            QuanoLix.easySuite.ConfigDAO.ActivationKeyFormats activationKeyFormats = new global::QuanoLix.easySuite.ConfigDAO.ActivationKeyFormats();
            int keyTypeID = getKeyTypeID(keyType);
            try
            {
                result = activationKeyFormats.FindByModuleAndKeyType(moduleID, keyTypeID);
            }
            catch (Exception)
            {

            }
            activationKeyFormats = null;
            return result;
        }

        /// <summary>
        /// Loads the Key Type of the Activation Key.
        /// </summary>
        /// <param name="activationKey">Activation Key which type will be determined.</param>
        /// <param name="activationTypeID">ID of the activation type.</param>
        /// <returns>Key Type</returns>
        public ActivationManager.KeyType getKeyType(string activationKey, int activationTypeID)
        {
            try
            {
                ActivationManager.KeyType keyType = ActivationManager.KeyType.InvalidKeyType;

                // An activation type number that no member defines matches no case, so the result
                // stays InvalidKeyType.
                ActivationManager.ActivationType activationType = (ActivationManager.ActivationType)Enum.Parse(typeof(ActivationManager.ActivationType), activationTypeID.ToString());
                switch (activationType)
                {
                    case ActivationManager.ActivationType.Product:
                        keyType = ActivationManager.KeyType.StandardEdition;
                        break;
                    case ActivationManager.ActivationType.Edition:
                        keyType = ActivationManager.KeyType.ProEdition;
                        break;
                    case ActivationManager.ActivationType.ServiceAgreement:
                        // A service-agreement key whose package digit is not 1, 2 or 3 stays
                        // InvalidKeyType, which makes isVerified reject it at once.
                        int packageID = getPackageID(activationKey);
                        switch (packageID)
                        {
                            case 1://Gold
                                keyType = ActivationManager.KeyType.GoldServiceAgreement;
                                break;
                            case 2://Silver
                                keyType = ActivationManager.KeyType.SilverServiceAgreement;
                                break;
                            case 3://Bronze
                                keyType = ActivationManager.KeyType.BronzeServiceAgreement;
                                break;
                        }
                        break;
                    case ActivationManager.ActivationType.EditionUpgrade:
                        keyType = ActivationManager.KeyType.ProEditionUpgrade;
                        break;
                }
                return keyType;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "getKeyType()", ex.Message, ex.StackTrace, ex);
                return ActivationManager.KeyType.InvalidKeyType;
            }
        }
        /// <summary>
        /// Turns a key type into the key type ID used in the format lookup. InvalidKeyType maps to
        /// 7, and any other value maps to 0.
        /// </summary>
        private int getKeyTypeID(ActivationManager.KeyType keyType)
        {
            try
            {
                int keytypeid = 0;
                switch (keyType)
                {
                    case ActivationManager.KeyType.GoldServiceAgreement:
                        keytypeid = 1;
                        break;
                    case ActivationManager.KeyType.SilverServiceAgreement:
                        keytypeid = 2;
                        break;
                    case ActivationManager.KeyType.BronzeServiceAgreement:
                        keytypeid = 3;
                        break;
                    case ActivationManager.KeyType.StandardEdition:
                        keytypeid = 4;
                        break;
                    case ActivationManager.KeyType.ProEditionUpgrade:
                        keytypeid = 5;
                        break;
                    case ActivationManager.KeyType.ProEdition:
                        keytypeid = 6;
                        break;
                    case ActivationManager.KeyType.InvalidKeyType:
                        keytypeid = 7;
                        break;
                }
                return keytypeid;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "getKeyTypeID()", ex.Message, ex.StackTrace, ex);
                return 0;
            }
        }

        /// <summary>
        /// Enum.Format with "g" gives the member name, for example "ServiceAgreement" without a
        /// space, which is the text displayInvalidKeyMessage checks for.
        /// </summary>
        public string getActivationTypeName(ActivationManager.ActivationType activationType)
        {
            try
            {
                string activationTypename = "";
                switch (activationType)
                {
                    case ActivationManager.ActivationType.Product:
                        activationTypename = Enum.Format(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.Product, "g");
                        break;
                    case ActivationManager.ActivationType.Edition:
                        activationTypename = Enum.Format(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.Edition, "g");
                        break;
                    case ActivationManager.ActivationType.ServiceAgreement:
                        activationTypename = Enum.Format(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.ServiceAgreement, "g");
                        break;
                    case ActivationManager.ActivationType.EditionUpgrade:
                        activationTypename = Enum.Format(typeof(ActivationManager.ActivationType), ActivationManager.ActivationType.EditionUpgrade, "g");
                        break;
                }
                return activationTypename;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "getActivationTypeName()", ex.Message, ex.StackTrace, ex);
                return "";
            }
        }
        /// <summary>
        /// Reads the second character of the same part that verifyFormat treats as activation code
        /// 1: index 5 for nine-part keys, otherwise the second-to-last part. For example, in a
        /// six-part key whose fifth part is "32514" the package is 2. Keys with two parts or fewer,
        /// or a non-digit character there, give invalidPackageID.
        /// </summary>
        private int getPackageID(string key)
        {
            int packageID = activationManager.invalidPackageID;
            if (!String.IsNullOrEmpty(key))
            {
                string[] keyParts = key.Split('-');
                string formatActivationCode1 = "";
                if (keyParts.Length == 9)
                {
                    formatActivationCode1 = keyParts[keyParts.Length - 4];
                }
                else
                {
                    if (keyParts.Length > 2)
                    {
                        formatActivationCode1 = keyParts[keyParts.Length - 2];
                    }
                }
                if (formatActivationCode1.Length > 0)
                {
                    string packageid = formatActivationCode1.Substring(1, 1);
                    if (isNumber(packageid))
                    {
                        packageID = Convert.ToInt32(packageid);
                    }
                }
            }
            return packageID;
        }
        /// <summary>
        /// Lookup from a control digit (1 to 9) to the letter expected in the key; index 0 is left
        /// null on purpose so that digit 0 matches no letter.
        /// </summary>
        private string[] setFormatLetters()
        {
            string[] lettersArray = new string[10];
            lettersArray[1] = "P";
            lettersArray[2] = "R";
            lettersArray[3] = "A";
            lettersArray[4] = "Y";
            lettersArray[5] = "S";
            lettersArray[6] = "E";
            lettersArray[7] = "G";
            lettersArray[8] = "U";
            lettersArray[9] = "D";
            return lettersArray;
        }
        /// <summary>
        /// Second accepted letter for each control digit; it differs from setFormatLetters only at
        /// indexes 4 and 8, where either letter is accepted.
        /// </summary>
        private string[] setAlternateFormatLetters()
        {
            string[] lettersArray = new string[10];
            lettersArray[1] = "P";
            lettersArray[2] = "R";
            lettersArray[3] = "A";
            lettersArray[4] = "I";
            lettersArray[5] = "S";
            lettersArray[6] = "E";
            lettersArray[7] = "G";
            lettersArray[8] = "O";
            lettersArray[9] = "D";
            return lettersArray;
        }

        #region V3 changes
        /// <summary>
        /// Checks keys when no stored formats were found for the current module and key type. It
        /// sends each activation type to its own check; an activation type with no case returns
        /// false, and any exception is logged and returns false.
        /// </summary>
        public bool verifyActivationKey_V3(string activationKey, int activationTypeID)
        {
            try
            {
                bool result = false;
                ActivationManager.ActivationType activationType = (ActivationManager.ActivationType)Enum.Parse(typeof(ActivationManager.ActivationType), activationTypeID.ToString());
                switch (activationType)
                {
                    case ActivationManager.ActivationType.Product:
                        result = this.verifyActivationKey_Product(activationKey, activationTypeID);
                        break;
                    case ActivationManager.ActivationType.Edition:
                        result = this.verifyActivationKey_Edition(activationKey, activationTypeID);
                        break;
                    case ActivationManager.ActivationType.ServiceAgreement:
                        result = this.verifyActivationKey_ServiceAgreement(activationKey, activationTypeID);
                        break;
                    case ActivationManager.ActivationType.EditionUpgrade:
                        result = this.verifyActivationKey_EditionUpgrade(activationKey, activationTypeID);
                        break;
                }
                return result;
            }
            catch (Exception ex)
            {
                errorLogger.LogError(MODULENAME, "verifyActivationKey()", ex.Message, ex.StackTrace, ex);
                return false;
            }
        }
        /// <summary>
        /// Checks the key against every stored format for the key type and currentModuleID. Each
        /// row overwrites result, so the value returned is the outcome for the last row, and no
        /// rows at all gives false.
        /// </summary>
        private bool verifyActivationKey(ActivationManager.KeyType keyType, string activationKey)
        {
            bool result = false;
            ActivationKeyFormats activationKeyFormat = new ActivationKeyFormats();
            System.Data.DataRow[] drFormatLists = this.getActivationKeyFormats(keyType, this.currentModuleID);
            foreach (DataRow dr in drFormatLists)
            {
                string format = dr[activationKeyFormat.FIELD_ACTIVATIONKEYFORMATACTIVATIONKEY].ToString();
                result = verifyFormat(activationKey, format, false);
            }
            activationKeyFormat = null;
            return result;
        }
        private bool verifyActivationKey_Product(string activationKey, int activationTypeID)
        {
            bool result = false;
            int packageID = this.getPackageID(activationKey);
            if (packageID != activationManager.invalidPackageID)
            {
                // The package digit is read as an ActivationType number and must equal Product;
                // otherwise the key is rejected without any format check.
                ActivationManager.ActivationType activationType = (ActivationManager.ActivationType)Enum.Parse(typeof(ActivationManager.ActivationType), packageID.ToString());
                if (activationType == ActivationManager.ActivationType.Product)
                {
                    result = this.verifyActivationKey(ActivationManager.KeyType.StandardEdition, activationKey);
                }
            }
            return result;
        }
        private bool verifyActivationKey_EditionUpgrade(string activationKey, int activationTypeID)
        {
            bool result = false;
            result = this.verifyActivationKey(ActivationManager.KeyType.ProEditionUpgrade, activationKey);
            return result;
        }
        private bool verifyActivationKey_Edition(string activationKey, int activationTypeID)
        {
            bool result = false;
            result = this.verifyActivationKey(ActivationManager.KeyType.ProEdition, activationKey);
            return result;
        }
        private bool verifyActivationKey_ServiceAgreement(string activationKey, int activationTypeID)
        {
            bool result = false;
            // Format lookup for service agreements uses module 0, so currentModuleID is switched
            // for the lookup and must be restored afterwards, because the same field feeds the
            // module name and the build check.
            int originalModuleID = this.currentModuleID;
            this.currentModuleID = 0;
            int packageID = this.getPackageID(activationKey);
            if (packageID != activationManager.invalidPackageID)
            {
                ActivationManager.ServiceAgreementType serviceAgreementType = (ActivationManager.ServiceAgreementType)Enum.Parse(typeof(ActivationManager.ServiceAgreementType), packageID.ToString());
                // Bronze is the fallback when the package digit names no ServiceAgreementType
                // member.
                ActivationManager.KeyType keyType = ActivationManager.KeyType.BronzeServiceAgreement;
                switch (serviceAgreementType)
                {
                    case ActivationManager.ServiceAgreementType.Gold:
                        keyType = ActivationManager.KeyType.GoldServiceAgreement;
                        break;
                    case ActivationManager.ServiceAgreementType.Silver:
                        keyType = ActivationManager.KeyType.SilverServiceAgreement;
                        break;
                    case ActivationManager.ServiceAgreementType.Bronze:
                        keyType = ActivationManager.KeyType.BronzeServiceAgreement;
                        break;
                }
                result = this.verifyActivationKey(keyType, activationKey);
            }
            this.currentModuleID = originalModuleID;
            return result;
        }
        #endregion
    }
}
