// Stand-in for Word's find-and-replace syntax (special codes and wildcards), translated to .NET regular expressions.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Translates Word's Find text into a Regex and expands Word's Replace text for one match.
    /// Special codes (^p ^l ^s ^t ^^ ^0NNN) work in both modes; with wildcards the pattern is
    /// Word's wildcard syntax, which is always case-sensitive.
    /// </summary>
    internal static class WordPattern
    {
        // ^0NNN names a character of the ANSI code page (Windows-1251 in a Russian Word).
        static readonly Encoding Ansi = Encoding.GetEncoding(1251);

        const string InvalidPattern =
            "The Find What text contains a Pattern Match expression which is not valid.";

        internal static Regex Compile(string findText, bool matchWildcards, bool matchCase)
        {
            var sb = new StringBuilder();
            int i = 0;

            if (!matchWildcards)
            {
                while (i < findText.Length) sb.Append(Literal(ReadChar(findText, ref i)));
                var options = RegexOptions.CultureInvariant;
                if (!matchCase) options |= RegexOptions.IgnoreCase;
                return new Regex(sb.ToString(), options);
            }

            // Each Word item becomes one regex atom, so a following @ or {n;m} applies to it alone.
            while (i < findText.Length)
            {
                char c = findText[i];
                switch (c)
                {
                    case '[':
                        sb.Append(Class(findText, ref i));
                        break;
                    case '(':
                    case ')':
                        sb.Append(c);
                        i++;
                        break;
                    case '@':
                        sb.Append('+');
                        i++;
                        break;
                    case '{':
                        sb.Append(Repeat(findText, ref i));
                        break;
                    case '?':
                        sb.Append(@"[\s\S]");
                        i++;
                        break;
                    case '*':
                        sb.Append(@"(?:[\s\S]*?)");
                        i++;
                        break;
                    case '<':
                        sb.Append(@"\b(?=\w)");
                        i++;
                        break;
                    case '>':
                        sb.Append(@"\b(?<=\w)");
                        i++;
                        break;
                    case '\\':
                        if (i + 1 >= findText.Length) throw new ArgumentException(InvalidPattern);
                        sb.Append(Literal(findText[i + 1]));
                        i += 2;
                        break;
                    default:
                        sb.Append(Literal(ReadChar(findText, ref i)));
                        break;
                }
            }

            return new Regex(sb.ToString(), RegexOptions.CultureInvariant);
        }

        internal static string Expand(Match match, string replaceText, bool matchWildcards)
        {
            var sb = new StringBuilder();
            int i = 0;

            while (i < replaceText.Length)
            {
                char c = replaceText[i];
                if (c == '^' && i + 1 < replaceText.Length && replaceText[i + 1] == '&')
                {
                    sb.Append(match.Value);
                    i += 2;
                }
                else if (matchWildcards && c == '\\' && i + 1 < replaceText.Length)
                {
                    // \1..\9 insert a group; any other escaped character is itself.
                    char next = replaceText[i + 1];
                    if (next >= '1' && next <= '9') sb.Append(match.Groups[next - '0'].Value);
                    else sb.Append(next);
                    i += 2;
                }
                else
                {
                    sb.Append(ReadChar(replaceText, ref i));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads one character at text[i], decoding a special code that starts there; an unknown
        /// code is taken as a plain caret.
        /// </summary>
        static char ReadChar(string text, ref int i)
        {
            char c = text[i];
            if (c == '^' && i + 1 < text.Length)
            {
                switch (text[i + 1])
                {
                    case 'p': i += 2; return '\r';
                    case 'l': i += 2; return '\v';
                    case 's': i += 2; return '\u00A0';
                    case 't': i += 2; return '\t';
                    case '^': i += 2; return '^';
                    case '0':
                        int code;
                        if (i + 5 <= text.Length
                            && int.TryParse(text.Substring(i + 2, 3), NumberStyles.None, CultureInfo.InvariantCulture, out code)
                            && code <= 255)
                        {
                            i += 5;
                            return Ansi.GetString(new[] { (byte)code })[0];
                        }
                        break;
                }
            }
            i++;
            return c;
        }

        /// <summary>A character as a regex atom that means only that character.</summary>
        static string Literal(char c)
        {
            if (char.IsLetterOrDigit(c)) return c.ToString();
            return "\\u" + ((int)c).ToString("X4");
        }

        /// <summary>
        /// A Word class [abc], [a-z], [!...] starting at text[i]; its items may be special codes or
        /// characters escaped with a backslash.
        /// </summary>
        static string Class(string text, ref int i)
        {
            var sb = new StringBuilder("[");
            i++;
            if (i < text.Length && text[i] == '!')
            {
                sb.Append('^');
                i++;
            }

            bool empty = true;
            while (true)
            {
                if (i >= text.Length) throw new ArgumentException(InvalidPattern);
                if (text[i] == ']' && !empty) break;

                char low = ClassChar(text, ref i);
                sb.Append(Literal(low));
                empty = false;

                if (i + 1 < text.Length && text[i] == '-' && text[i + 1] != ']')
                {
                    i++;
                    char high = ClassChar(text, ref i);
                    if (high < low) throw new ArgumentException(InvalidPattern);
                    sb.Append('-').Append(Literal(high));
                }
            }

            i++;
            return sb.Append(']').ToString();
        }

        static char ClassChar(string text, ref int i)
        {
            if (text[i] == '\\' && i + 1 < text.Length)
            {
                i += 2;
                return text[i - 1];
            }
            return ReadChar(text, ref i);
        }

        /// <summary>{n}, {n;}, {n;m} (a comma is accepted as the separator too).</summary>
        static string Repeat(string text, ref int i)
        {
            int close = text.IndexOf('}', i);
            if (close < 0) throw new ArgumentException(InvalidPattern);

            string body = text.Substring(i + 1, close - i - 1).Replace(';', ',');
            if (!Regex.IsMatch(body, @"^[0-9]+(,[0-9]*)?$")) throw new ArgumentException(InvalidPattern);

            i = close + 1;
            return "{" + body + "}";
        }
    }
}
