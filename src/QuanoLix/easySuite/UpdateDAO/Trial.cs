/*
 * Holds one trial record as plain values: an ID, a module ID, a days-left count, a file name and
 * expired, extended and deleted flags, each exposed through a get/set property over a private
 * field with no checks.
 */
using System;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class Trial
    {
        #region Properties

        private int trialID;

        public int TrialID
        {
            get { return trialID; }
            set { trialID = value; }
        }

        private int trialModuleID;

        public int TrialModuleID
        {
            get { return trialModuleID; }
            set { trialModuleID = value; }
        }

        private bool trialIsExpired;

        public bool TrialIsExpired
        {
            get { return trialIsExpired; }
            set { trialIsExpired = value; }
        }

        private int trialDaysLeft;

        /// <summary>
        /// Accepts any int, including zero or negative values, and nothing in this class keeps it
        /// in step with TrialIsExpired.
        /// </summary>
        public int TrialDaysLeft
        {
            get { return trialDaysLeft; }
            set { trialDaysLeft = value; }
        }

        private String trialFileName;

        public String TrialFileName
        {
            get { return trialFileName; }
            set { trialFileName = value; }
        }

        private bool trialExtended;

        public bool TrialExtended
        {
            get { return trialExtended; }
            set { trialExtended = value; }
        }

        private bool trialIsDeleted;
        public bool TrialIsDeleted
        {
            get { return trialIsDeleted; }
            set { trialIsDeleted = value; }
        }

        #endregion Properties
    }
}
