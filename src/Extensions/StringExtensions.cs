/*
 * Pulls numbers, times and coordinates out of loose text, and strips control characters and a few
 * HTML entities. Most failures come back as sentinel values rather than exceptions. ToInt gives
 * int.MinValue, ToTimeSpan gives TimeSpan.Zero and ToPoint gives a point with both coordinates at
 * int.MinValue.
 */
using System;
using System.Text.RegularExpressions;

namespace SOLTALIX.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Takes the first run of digits, with an optional leading minus: "x-12y3" gives -12.
        /// int.Parse throws if that run is too large for an int.
        /// </summary>
        public static int ToInt (this string source)
        {
            var regex = new Regex (@"-?\d+");

            var match = regex.Match (source);
            if (!match.Success) {
                return int.MinValue;
            }

            return int.Parse (match.Value);
        }

        public static string GetStringBeforeValue (this string source, int beforeValue)
        {
            // Cuts at the first occurrence of the whole value; "a1b 12" with 12 gives "a1b". Text
            // without the value is kept whole.
            int valueIndexInSource = source.IndexOf (beforeValue.ToString ());
            if (valueIndexInSource < 0) {
                return source.Trim ();
            }

            string result = source.Remove (valueIndexInSource, source.Length - valueIndexInSource);
            return result.Trim ();
        }

        /// <summary>
        /// Cuts at the first occurrence of the first character of the value's text, which is '0'
        /// for 01:30:00. That character must occur in source, because an index of -1 makes Remove
        /// throw.
        /// </summary>
        public static string GetStringBeforeValue (this string source, TimeSpan beforeValue)
        {
            int valueIndexInSource = source.IndexOf (beforeValue.ToString () [0]);

            string result = source.Remove (valueIndexInSource, source.Length - valueIndexInSource);
            return result.Trim ();
        }

        /// <summary>
        /// Tabs and line breaks are dropped, not turned into spaces, so words split across lines
        /// run together.
        /// </summary>
        public static string RemoveTrashSymbols (this string source)
        {
            return source.Replace ("\t", string.Empty)
                .Replace ("\n", string.Empty)
                .Replace ("\r", string.Empty)
                .Replace ("&nbsp;", " ")
                .Replace ("&amp;", "&")
                .Replace ("&bdquo;", "„")
                .Replace ("&rdquo;", "”");
        }

        /// <summary>
        /// Reads the first two digit runs as hours and minutes, and a third one, if present, as
        /// seconds. For "1:05:30" that is 3600 + 300 + 30 = 3930 seconds. Minus signs are ignored.
        /// </summary>
        public static TimeSpan ToTimeSpan (this string source)
        {
            var numberRegex = new Regex ("\\d+");
            if (numberRegex.Matches (source).Count < 2) {
                return TimeSpan.Zero;
            }
            Match matchOfTimeSpan = numberRegex.Matches (source) [0];
            int hours = int.Parse (matchOfTimeSpan.Value);

            matchOfTimeSpan = numberRegex.Matches (source) [1];
            int minutes = int.Parse (matchOfTimeSpan.Value);

            int seconds = 0;
            if (numberRegex.Matches (source).Count > 2) {
                matchOfTimeSpan = numberRegex.Matches (source) [2];
                seconds = int.Parse (matchOfTimeSpan.Value);
            }

            return TimeSpan.FromSeconds (minutes * 60 + hours * 3600 + seconds);
        }

        public static Point ToPoint (this string source)
        {
            // Text over 40 characters is cut from its first '(' and parsed with a loose pattern.
            // Shorter text must look exactly like "(x|y)".
            if (source.Length > 40) {
                if (source.IndexOf ("(") != -1) {
                    source = source.Substring (source.IndexOf ("("));
                }
                // Each match is one character followed by digits. That character is dropped unless
                // it is a minus. "(12|-7)" matches "(12" and "-7", giving x 12 and y -7.
                var regexX = new Regex (@".\d+");
                var matchX = regexX.Match (source);

                var regexY = new Regex (@".\d+");
                if (regexY.Matches (source).Count < 2) {
                    return new Point (int.MinValue, int.MinValue);
                }

                var matchY = regexY.Matches (source)[1];

                if (!matchX.Success || !matchY.Success) {
                    return new Point (int.MinValue, int.MinValue);
                }

                var x = -1;
                var y = -1;

                if (matchX.Value [0] == '-') {
                    x = int.Parse (matchX.Value);
                } else {
                    x = int.Parse (matchX.Value.Substring (1, matchX.Value.Length - 1));
                }

                y = int.Parse (matchY.Value[0] == '-' ? matchY.Value : matchY.Value.Substring (1, matchY.Value.Length - 1));

                return new Point (x, y);

            } else {
                // X is the text between '(' and the first '|', and y is the text between '|' and
                // ')'. "(5|9)" gives 5 and 9. int.Parse throws if either piece is not a plain
                // integer, including when it is empty.
                Regex regex = new Regex (@"(?<=\()[^\|]*");
                Match match = regex.Match (source);

                Regex regex2 = new Regex (@"(?<=\|)[^\)]*");
                Match match2 = regex2.Match (source);

                if (!match2.Success || !match.Success) {
                    return new Point (int.MinValue, int.MinValue);
                }

                return new Point (int.Parse (match.Value), int.Parse (match2.Value));
            }
        }
    }
}
