/*
 * Raises library errors as exceptions whose message combines the text, the numeric error code and
 * the executing assembly's version.
 */
namespace Evneno.Jpeg {
    using System;
    using System.Reflection;

    internal class AuxException : SystemException {

        internal AuxException(string str) : base(str) {
        }

        public static void Throw(string err, JpegErrors code) {
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            // The arguments come in the order text, code, version, so they fill the placeholders
            // {0}, {1} and {2} out of order.
            throw new AuxException(string.Format("AspJpeg.NET {2} has generated error #{1}: [ {0} ]",
                err, (int)code, name.Version.ToString()));
        }

        /// <summary>
        /// Throws through Throw when the condition does not hold.
        /// </summary>
        public static void Check(bool condition, string err, JpegErrors code) {
            if (!condition)
                Throw(err, code);
        }
    }
}
