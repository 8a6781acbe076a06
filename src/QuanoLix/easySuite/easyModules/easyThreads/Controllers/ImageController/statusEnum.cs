/*
 * Enumerates five states: not opened, three failure kinds, and ready.
 */
using System.Windows.Forms;
using QuanoLix;


namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImageController
{
    /// <summary>
    /// NotOpen is zero, so it is the default value.
    /// </summary>
    public enum statusEnum { NotOpen, IOError, ReadError, ParseError, Ready}; 
}
