using System;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MatchController
{
    /// <summary>
    /// The module modes the thread matcher tells apart. FilterManager compares the module's
    /// mode number with them.
    /// </summary>
    public class MatchManager_EasyThreads_Symphony
    {
        /// <summary>
        /// enumViewCustomizedBrands is the special edition, whose licence lists the brands it
        /// may show (the special-edition ID list).
        /// </summary>
        public enum currentModeTypes
        {
            enumViewCustomizedBrands = (int)easyModule.Mode.Special
        }
    }
}
