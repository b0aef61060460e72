// Part of the stand-in for the game's servers (a plain local stand-in on 127.0.0.1 only): a small lenient JSON
// reader and a compact writer. The client writes bare words (`"platform":android`, unquoted names and ids),
// trailing commas and quoted text with spaces around it, so requests are read leniently. Replies are written
// compact ("cmd":N with no space) and pure ASCII: non-ASCII characters, '#' and '`' are written as \uXXXX so the
// framing characters never appear inside a message and byte offsets equal character offsets on the wire.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GameServer
{
    /// <summary>A JSON object that keeps its keys in the order they were read or added.</summary>
    public sealed class JObj
    {
        readonly List<string> keys = new List<string>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public IReadOnlyList<string> Keys { get { return keys; } }
        public int Count { get { return keys.Count; } }
        public bool Has(string key) { return values.ContainsKey(key); }

        public object this[string key]
        {
            get { object v; return values.TryGetValue(key, out v) ? v : null; }
            set { if (!values.ContainsKey(key)) keys.Add(key); values[key] = value; }
        }

        public void Remove(string key) { if (values.Remove(key)) keys.Remove(key); }
    }

    /// <summary>An unquoted token as written: a number, true/false/null, or a bare word.</summary>
    public sealed class Bare
    {
        public readonly string Text;
        public Bare(string text) { Text = text; }
        public bool IsNumber
        {
            get
            {
                double d;
                return Text.Length > 0 && double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                    && (char.IsDigit(Text[0]) || Text[0] == '-' || Text[0] == '+');
            }
        }
        public bool IsLiteral { get { return Text == "true" || Text == "false" || Text == "null"; } }
        public override string ToString() { return Text; }
    }

    public sealed class JsonFormatException : Exception
    {
        public JsonFormatException(string message) : base(message) { }
    }

    /// <summary>
    /// Lenient reader: objects, arrays, "double" or 'single' quoted strings, bare tokens up to the next , } ]
    /// (trimmed), unquoted keys, missing values (`"a":,`) as an empty bare word, trailing and doubled commas.
    /// Objects become JObj, arrays List&lt;object&gt;, quoted strings string, everything else Bare.
    /// </summary>
    public static class Json
    {
        public static object Parse(string text)
        {
            int i = 0;
            object v = ReadValue(text, ref i, false);
            SkipWs(text, ref i);
            return v;
        }

        static void SkipWs(string s, ref int i)
        {
            while (i < s.Length && (char.IsWhiteSpace(s[i]) || s[i] == '\uFEFF')) i++;
        }

        static object ReadValue(string s, ref int i, bool inContainer)
        {
            SkipWs(s, ref i);
            if (i >= s.Length) throw new JsonFormatException("unexpected end");
            char c = s[i];
            if (c == '{') return ReadObject(s, ref i);
            if (c == '[') return ReadArray(s, ref i);
            if (c == '"' || c == '\'') return ReadString(s, ref i);
            return new Bare(ReadBare(s, ref i, inContainer));
        }

        static string ReadBare(string s, ref int i, bool stopAtColon)
        {
            int start = i;
            while (i < s.Length && s[i] != ',' && s[i] != '}' && s[i] != ']' && !(stopAtColon && s[i] == ':')) i++;
            return s.Substring(start, i - start).Trim();
        }

        static JObj ReadObject(string s, ref int i)
        {
            var o = new JObj();
            i++; // {
            while (true)
            {
                SkipWs(s, ref i);
                if (i >= s.Length) return o; // unterminated: keep what was read
                char c = s[i];
                if (c == '}') { i++; return o; }
                if (c == ',') { i++; continue; }
                string key;
                if (c == '"' || c == '\'') key = ReadString(s, ref i);
                else key = ReadBare(s, ref i, true);
                SkipWs(s, ref i);
                if (i < s.Length && s[i] == ':')
                {
                    i++;
                    SkipWs(s, ref i);
                    object v;
                    if (i < s.Length && (s[i] == ',' || s[i] == '}')) v = new Bare(string.Empty);
                    else v = ReadValue(s, ref i, false);
                    o[key] = v;
                }
                else
                {
                    o[key] = new Bare(string.Empty);
                }
            }
        }

        static List<object> ReadArray(string s, ref int i)
        {
            var a = new List<object>();
            i++; // [
            while (true)
            {
                SkipWs(s, ref i);
                if (i >= s.Length) return a;
                char c = s[i];
                if (c == ']') { i++; return a; }
                if (c == ',') { i++; continue; }
                a.Add(ReadValue(s, ref i, false));
            }
        }

        static string ReadString(string s, ref int i)
        {
            char q = s[i++];
            var sb = new StringBuilder();
            while (i < s.Length)
            {
                char c = s[i++];
                if (c == q) return sb.ToString();
                if (c != '\\' || i >= s.Length) { sb.Append(c); continue; }
                char e = s[i++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 't': sb.Append('\t'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        int code;
                        if (i + 4 <= s.Length && int.TryParse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                        {
                            sb.Append((char)code);
                            i += 4;
                        }
                        else sb.Append('u');
                        break;
                    default: sb.Append(e); break;
                }
            }
            return sb.ToString(); // unterminated
        }

        // ---- helpers for reading values -------------------------------------------------------------------

        /// <summary>The text of a scalar as the client wrote it (quoted strings without quotes); null if absent.</summary>
        public static string Text(object v)
        {
            if (v == null) return null;
            if (v is string s) return s;
            if (v is Bare b) return b.Text;
            if (v is bool bo) return bo ? "true" : "false";
            if (v is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return v.ToString();
        }

        public static bool TryLong(object v, out long n)
        {
            n = 0;
            string t = Text(v);
            if (t == null) return false;
            t = t.Trim();
            if (long.TryParse(t, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n)) return true;
            double d;
            if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) { n = (long)d; return true; }
            return false;
        }

        // ---- writer ---------------------------------------------------------------------------------------

        public static string Write(object v)
        {
            var sb = new StringBuilder();
            WriteValue(sb, v);
            return sb.ToString();
        }

        static void WriteValue(StringBuilder sb, object v)
        {
            switch (v)
            {
                case null: sb.Append("null"); return;
                case JObj o:
                    sb.Append('{');
                    for (int k = 0; k < o.Keys.Count; k++)
                    {
                        if (k > 0) sb.Append(',');
                        WriteString(sb, o.Keys[k]);
                        sb.Append(':');
                        WriteValue(sb, o[o.Keys[k]]);
                    }
                    sb.Append('}');
                    return;
                case System.Collections.IDictionary d:
                    sb.Append('{');
                    bool first = true;
                    foreach (System.Collections.DictionaryEntry e in d)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        WriteString(sb, e.Key.ToString());
                        sb.Append(':');
                        WriteValue(sb, e.Value);
                    }
                    sb.Append('}');
                    return;
                case string s: WriteString(sb, s); return;
                case Bare b:
                    if (b.IsNumber || b.IsLiteral) sb.Append(b.Text);
                    else WriteString(sb, b.Text);
                    return;
                case bool bo: sb.Append(bo ? "true" : "false"); return;
                case double db: sb.Append(db.ToString("R", CultureInfo.InvariantCulture)); return;
                case float fl: sb.Append(fl.ToString("R", CultureInfo.InvariantCulture)); return;
                case System.Collections.IEnumerable list:
                    sb.Append('[');
                    bool firstItem = true;
                    foreach (object item in list)
                    {
                        if (!firstItem) sb.Append(',');
                        firstItem = false;
                        WriteValue(sb, item);
                    }
                    sb.Append(']');
                    return;
                case IFormattable f: sb.Append(f.ToString(null, CultureInfo.InvariantCulture)); return;
                default: WriteString(sb, v.ToString()); return;
            }
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ' || c > '~' || c == '#' || c == '`')
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
