#region using
using System;
using commun;
#endregion using

namespace traitement_donnees
{
    /// <summary>
    /// Summary description for OTraitementException.
    /// </summary>
    public class OTraitementException : OException
    {
        /// <summary>
        /// All three constructors hand their arguments straight to OException and add no state of
        /// their own.
        /// </summary>
        public OTraitementException() : base()
        {
        }

        /// <param name="message"></param>
        public OTraitementException(string message) : base(message)
        {
        }

        /// <param name="message"></param>
        /// <param name="inner"></param>
        public OTraitementException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
