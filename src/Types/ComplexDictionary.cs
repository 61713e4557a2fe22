using System.Collections.Generic;
using System.Numerics;

namespace MinPhase.Types
{
    /// <summary>
    /// A dictionary with keys of type double and values of type Complex.
    /// </summary>
    internal class ComplexDictionary : Dictionary<double, Complex>
    {
        /// <summary>
        /// Kept as a named type for Complex values keyed by frequency.
        /// </summary>
        public ComplexDictionary()
        {
        }
    }
}
