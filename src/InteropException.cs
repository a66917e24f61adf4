/*
 * Defines a public exception type with only internal constructors, so code outside this assembly
 * can catch it but cannot construct it directly.
 */
using System;

namespace Telnedex.Insight.Interop {
    public class InteropException : Exception {
        #region Constructors / Destructors
        internal InteropException() : base() { }
        internal InteropException(string message) : base(message) { }
        internal InteropException(string message, Exception innerException) : base(message, innerException) { }
        #endregion Constructors / Destructors
    }
}
