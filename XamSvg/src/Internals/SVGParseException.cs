/*
 * Exception subclass whose constructors forward a message, an inner exception, or both to the base
 * Exception.
 */
using System;

namespace XamSvg.Internals
{
    public class SVGParseException : Exception
    {
        public SVGParseException(string msg) :
            base(msg)
        {
        }

        public SVGParseException(string msg, Exception inner) :
            base(msg, inner)
        {
        }

        /// <summary>
        /// Without a message, the fixed text "SVGParseException" is used.
        /// </summary>
        public SVGParseException(Exception inner) :
            base("SVGParseException", inner)
        {
        }
    }
}
