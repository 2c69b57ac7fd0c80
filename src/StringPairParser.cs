using System;
using System.Text;

namespace LorroTia
{
    public class StringPairParser
    {
        /// <summary>
        /// Parses a string in a specific format, i.e. str1=str2, str1:str2 etc for string 2
        /// </summary>
        /// <param name="input">The complete input string</param>
        /// <param name="keyword">The substring to locate (case insensitive)</param>
        /// <param name="separator">separator</param>
        /// <returns>string 2</returns>
        public static string Parse(string input, string keyword, string separator)
        {
            // Splits on newline only, so a trailing carriage return from CRLF input stays on each
            // line; the Trim on the returned token removes it.
            string[] arr = input.Split("\n".ToCharArray());

            if (arr.Length > 0)
            {
                foreach (string s in arr)
                {
                    // The first line containing the keyword anywhere wins, even as part of a
                    // longer word, and later matches are never looked at.
                    if (s.IndexOf(keyword, System.StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // Every character of the separator string acts as a separator, and only
                        // the second token is returned, so "a=b=c" yields "b".
                        string[] token = s.Split(separator.ToCharArray());
                        if (token.Length >= 2)
                        {
                            return token[1].Trim();
                        }
                    }
                }
            }

            // fall thru - does not match
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(input);
            sb.AppendLine(keyword);
            // No match, or a matching line without a separator, ends here; the message carries the
            // whole input followed by the keyword.
            throw new ArgumentException(sb.ToString());
        }
    }
}
