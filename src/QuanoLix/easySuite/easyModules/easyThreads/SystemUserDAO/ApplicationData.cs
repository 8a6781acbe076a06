using System;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// Named values for the flags the thread loads take, so a call reads as what it asks for
    /// (Load(id, ApplicationData.SET_FOREIGNVALUES_TRUE) rather than Load(id, true)).
    /// </summary>
    public class ApplicationData
    {
        /// <summary>
        /// Add the foreign values (brand, manufacturer, colour family, inventory) to the loaded
        /// threads, or leave them out.
        /// </summary>
        public const bool SET_FOREIGNVALUES_TRUE = true;
        public const bool SET_FOREIGNVALUES_FALSE = false;

        /// <summary>
        /// Match only threads in the same inventory state as the thread being matched.
        /// </summary>
        public const bool SAME_AS_INVENTORY_TRUE = true;

        /// <summary>
        /// Return every match rather than only the first numberOfRows.
        /// </summary>
        public const bool LIMIT_MATCHES_FALSE = false;
    }
}
