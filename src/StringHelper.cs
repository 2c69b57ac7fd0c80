/*
 * Formats source with args the way string.Format does; a placeholder with no matching argument
 * throws FormatException.
 */
using System.Text;

namespace LorroTia
{
    public class StringHelper
    {
        public static string BuildString(string source, params object[] args)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(source, args);
            return sb.ToString();
        }
    }
}
