/*
 * Holds one third-party program's ID, name and description, each exposed as a property that reads
 * and writes its backing field without checks.
 */
namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
    public class ThirdPartyProgram
    {
        /// <summary>
        /// These start as 0 and null, since the constructor sets nothing.
        /// </summary>
        int thirdPartyProgramID;
        string thirdPartyProgramName;
        string thirdPartyProgramDescription;

        public ThirdPartyProgram()
        {
        }

        public int ThirdPartyProgramID
        {
            get { return thirdPartyProgramID; }
            set { thirdPartyProgramID = value; }
        }

        public string ThirdPartyProgramName
        {
            get { return thirdPartyProgramName; }
            set { thirdPartyProgramName = value; }
        }

        public string ThirdPartyProgramDescription
        {
            get { return thirdPartyProgramDescription; }
            set { thirdPartyProgramDescription = value; }
        }

    }
}
