using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController {
    public struct intPair { //used to store a pair of integers
        /// <summary>
        /// Both fields default to zero; a struct is copied on assignment.
        /// </summary>
        public int a, b;
    }

    public enum statusEnum {
        /// <summary>
        /// Zero is the default, so an unset status reads as NotOpen.
        /// </summary>
        NotOpen = 0,
        IOError = 1, ReadError = 2, ParseError = 3, Ready = 4
    }


}
