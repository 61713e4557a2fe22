using System.Collections.Generic;

namespace MinPhase.Types
{
    /// <summary>
    /// A dictionary with keys of type double and values of type double array.
    /// </summary>
    internal class DoubleDictionary : Dictionary <double, double [] >
    {

        /// <summary>
        /// Kept as a named type for double arrays keyed by frequency.
        /// </summary>
        public DoubleDictionary()
        {
        }
    }
}
