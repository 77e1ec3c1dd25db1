/*
 * Guards that throw ArgumentNullException. EnsureCorrect combines them to require a non-null
 * credentials object whose login, password and domain each hold text that is not just whitespace.
 */
using System;

namespace SOLTALIX.Extensions
{
    public static class ValidationExtensions
    {
        public static void EnsureNotNull<T> (this T obj) where T : class
        {
            if (obj == null) {
                // Thrown without a parameter name.
                throw new ArgumentNullException ();
            }
        }

        public static void EnsureNotNullOrEmpty (this string str, string paramName)
        {
            if (String.IsNullOrEmpty (str)) {
                throw new ArgumentNullException (paramName);
            }
            // Whitespace-only text fails with the same exception as null or empty text.
            if (String.IsNullOrWhiteSpace (str)) {
                throw new ArgumentNullException (paramName);
            }
        }

        public static void EnsureCorrect (this ICredentionals credentionals)
        {
            credentionals.EnsureNotNull ();
            // The fields are checked in this order, so when several are blank the exception names
            // Login.
            credentionals.Login.EnsureNotNullOrEmpty ("Login");
            credentionals.Password.EnsureNotNullOrEmpty ("Password");
            credentionals.Domain.EnsureNotNullOrEmpty ("Domain");
        }
    }
}
