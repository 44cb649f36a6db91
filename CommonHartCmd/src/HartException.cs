/*
 * Plain Exception subclass whose three constructors pass the message and inner exception straight
 * to the base class.
 */
using System;

namespace CommonHartCmd
{
    public class HartException : Exception
    {
        public HartException() { }
        public HartException(string message) : base(message) { }
        public HartException(string message,Exception innerException) :
            base(message, innerException) { }

    }

}
