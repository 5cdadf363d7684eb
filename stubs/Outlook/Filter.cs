// Stand-in for Outlook's Jet filter language as Items.Restrict, Items.Find and Items.Sort read it:
// conditions "[Property] op value" (op = <> < > <= >=; value in '...' or "..."), joined with AND,
// OR, NOT and parentheses. A property is one of the item's own or else a user property. Dates
// are read in the current culture, as Outlook reads them in the user's locale. A filter that does
// not parse fails the way Outlook fails: with an error, at Restrict or Find.
using System;
using System.Globalization;
using System.Reflection;

namespace OutlookStandIn
{
    internal static class ItemFilter
    {
        internal const BindingFlags Lookup = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;

        internal static bool IsSimple(Type type)
        {
            return type == typeof(string) || type == typeof(DateTime) || type == typeof(bool) || type == typeof(int) || type.IsEnum;
        }

        // "[Start]" or "Start" gives Start.
        internal static string PropertyName(string text)
        {
            string name = (text ?? "").Trim();
            if (name.StartsWith("[") && name.EndsWith("]")) name = name.Substring(1, name.Length - 2).Trim();
            if (name.Length == 0) throw Mailbox.Error("A property name is missing.");
            return name;
        }

        internal static Func<OutlookItem, bool> Parse(string filter, Type itemClass)
        {
            var parser = new Parser(filter ?? "", itemClass);
            Func<OutlookItem, bool> match = parser.Or();
            parser.End();
            return match;
        }

        // Orders values of one property: missing values first, then by the values' own order
        // (text without case).
        internal static int Compare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is string sa && b is string sb) return string.Compare(sa, sb, StringComparison.OrdinalIgnoreCase);
            if (a.GetType() == b.GetType() && a is IComparable c) return c.CompareTo(b);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.OrdinalIgnoreCase);
        }

        private sealed class Parser
        {
            private readonly string text;
            private readonly Type itemClass;
            private int pos;

            internal Parser(string text, Type itemClass)
            {
                this.text = text;
                this.itemClass = itemClass;
            }

            internal Func<OutlookItem, bool> Or()
            {
                Func<OutlookItem, bool> left = And();
                while (Keyword("OR"))
                {
                    Func<OutlookItem, bool> l = left, r = And();
                    left = i => l(i) || r(i);
                }
                return left;
            }

            internal void End()
            {
                SkipSpace();
                if (pos < text.Length) throw Fail();
            }

            private Func<OutlookItem, bool> And()
            {
                Func<OutlookItem, bool> left = Not();
                while (Keyword("AND"))
                {
                    Func<OutlookItem, bool> l = left, r = Not();
                    left = i => l(i) && r(i);
                }
                return left;
            }

            private Func<OutlookItem, bool> Not()
            {
                if (Keyword("NOT"))
                {
                    Func<OutlookItem, bool> inner = Not();
                    return i => !inner(i);
                }
                if (Take("("))
                {
                    Func<OutlookItem, bool> inner = Or();
                    if (!Take(")")) throw Fail();
                    return inner;
                }
                return Condition();
            }

            private Func<OutlookItem, bool> Condition()
            {
                if (!Take("[")) throw Fail();
                int close = text.IndexOf(']', pos);
                if (close < 0) throw Fail();
                string name = PropertyName(text.Substring(pos, close - pos));
                pos = close + 1;
                string op = Take("<=") ? "<=" : Take(">=") ? ">=" : Take("<>") ? "<>" : Take("=") ? "=" : Take("<") ? "<" : Take(">") ? ">" : throw Fail();
                object value = Literal(Quoted(), TypeOf(name));
                return item =>
                {
                    object actual = item.Value(name);
                    if (actual == null) return false;
                    int c = Compare(actual is Enum ? Convert.ToInt32(actual) : actual, value);
                    switch (op)
                    {
                        case "=": return c == 0;
                        case "<>": return c != 0;
                        case "<": return c < 0;
                        case ">": return c > 0;
                        case "<=": return c <= 0;
                        default: return c >= 0;
                    }
                };
            }

            // The type of one of the item's own properties; a user property holds text.
            private Type TypeOf(string name)
            {
                PropertyInfo property = itemClass.GetProperty(name, Lookup);
                if (property == null) return typeof(string);
                if (!IsSimple(property.PropertyType)) throw Mailbox.Error("The property \"" + name + "\" cannot be used in a filter.");
                return property.PropertyType;
            }

            private object Literal(string value, Type type)
            {
                try
                {
                    if (type == typeof(DateTime)) return DateTime.Parse(value, CultureInfo.CurrentCulture);
                    if (type == typeof(bool)) return bool.Parse(value);
                    if (type == typeof(int) || type.IsEnum) return int.Parse(value, CultureInfo.CurrentCulture);
                    return value;
                }
                catch (FormatException)
                {
                    throw Mailbox.Error("Cannot parse condition. Error at \"" + value + "\".");
                }
            }

            private string Quoted()
            {
                SkipSpace();
                if (pos >= text.Length || (text[pos] != '\'' && text[pos] != '"')) throw Fail();
                char quote = text[pos++];
                var value = new System.Text.StringBuilder();
                while (true)
                {
                    if (pos >= text.Length) throw Fail();
                    char c = text[pos++];
                    if (c != quote) value.Append(c);
                    else if (pos < text.Length && text[pos] == quote) value.Append(text[pos++]);
                    else return value.ToString();
                }
            }

            private bool Keyword(string word)
            {
                SkipSpace();
                if (string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
                int after = pos + word.Length;
                if (after < text.Length && !char.IsWhiteSpace(text[after]) && text[after] != '(' && text[after] != '[') return false;
                pos = after;
                return true;
            }

            private bool Take(string token)
            {
                SkipSpace();
                if (string.CompareOrdinal(text, pos, token, 0, token.Length) != 0) return false;
                pos += token.Length;
                return true;
            }

            private void SkipSpace()
            {
                while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
            }

            private Exception Fail()
            {
                return Mailbox.Error("Cannot parse condition. Error at \"" + text.Substring(Math.Min(pos, text.Length)) + "\".");
            }
        }
    }
}
