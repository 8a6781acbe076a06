/*
 * Mutable value type holding two integers; assignment copies both fields.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImageController
{
    public struct intPair
    {
        public int a;
        public int b;
    }
}
