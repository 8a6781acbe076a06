/*
 * Holds one activation key format as a plain mutable object with four integer ids (its own, pack
 * type, pack, key type) and two strings (activation key, confirmation code), one property per
 * column name listed in ActivationKeyFormats.
 */
namespace QuanoLix.easySuite.UpdateDAO
{
    public class ActivationKeyFormat
    {
        private int activationKeyFormatID;
        private int activationKeyFormatPackTypeID;
        private int activationKeyFormatPackID;
        private int activationKeyFormatKeyTypeID;
        private string activationKeyFormatActivationKey;
        private string activationKeyFormatConfirmationCode;

        /// <summary>
        /// Sets nothing, so a new instance has all ids at 0 and both strings null until they are
        /// assigned.
        /// </summary>
        public ActivationKeyFormat()
        {
        }

        /// <summary>
        /// Each property reads and writes its backing field directly, with no range or null checks.
        /// </summary>
        public int ActivationKeyFormatID
        {
            get { return activationKeyFormatID; }
            set { activationKeyFormatID = value; }
        }

        public int ActivationKeyFormatPackTypeID
        {
            get { return activationKeyFormatPackTypeID; }
            set { activationKeyFormatPackTypeID = value; }
        }

        public int ActivationKeyFormatPackID
        {
            get { return activationKeyFormatPackID; }
            set { activationKeyFormatPackID = value; }
        }

        public int ActivationKeyFormatKeyTypeID
        {
            get { return activationKeyFormatKeyTypeID; }
            set { activationKeyFormatKeyTypeID = value; }
        }

        public string ActivationKeyFormatActivationKey
        {
            get { return activationKeyFormatActivationKey; }
            set { activationKeyFormatActivationKey = value; }
        }

        public string ActivationKeyFormatConfirmationCode
        {
            get { return activationKeyFormatConfirmationCode; }
            set { activationKeyFormatConfirmationCode = value; }
        }
    }
}
