/*
 * Declares a two-int value pair and a five-state status enumeration.
 */
namespace QuanoLix.easySuite.Controllers.ImageController {
    public struct intPair {
        public int a, b;
    }

    /// <summary>
    /// Values number from zero, so NotOpen is the default.
    /// </summary>
    public enum statusEnum { NotOpen, IOError, ReadError, ParseError, Ready }
}
