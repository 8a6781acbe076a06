/*
 * Declares a two-integer value type and a five-member status enumeration; neither has any
 * behavior.
 */
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ConvertController
{
    public struct intPair
    {
        public int a;
        public int b;
    }

    /// <summary>
    /// Members take values 0 through 4 in order, so an uninitialized statusEnum equals NotOpen.
    /// </summary>
    public enum statusEnum
    {
        NotOpen,
        IOError,
        ReadError,
        ParseError,
        Ready
    }
}
