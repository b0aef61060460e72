// Part of the stand-in for the game's servers (a plain local stand-in on 127.0.0.1 only): the socket framing the
// client uses. A client frame is "`" + json + "#", each UTF-16 char XORed with key[i % keyLen] from index 0 of the
// frame (the client's send side never restarts the key inside a frame), then UTF-8 encoded; where the XOR result
// would be 0 the char is left unchanged. The client's receive side (SpliteNet) decodes with the same rule and
// restarts the key index after every decoded '#', so the server encodes each frame from index 0 and restarts
// after each plaintext '#'.
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    public static class Wire
    {
        public const string DefaultKey = "ENCRYPTION_KEY_PLACEHOLDER";

        static char Xor(char c, char k)
        {
            char t = (char)(c ^ k);
            return t > 0 ? t : c;
        }

        /// <summary>Encodes one message as the client's SpliteNet expects it.</summary>
        public static byte[] EncodeFrame(string json, string key)
        {
            string plain = "`" + json + "#";
            var sb = new StringBuilder(plain.Length);
            int ki = 0;
            foreach (char c in plain)
            {
                sb.Append(Xor(c, key[ki % key.Length]));
                ki++;
                if (c == '#') ki = 0;
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        /// <summary>Encodes one message the way the client's Utility.EncryptString does (for test clients).</summary>
        public static byte[] EncodeClientFrame(string json, string key)
        {
            string plain = "`" + json + "#";
            var sb = new StringBuilder(plain.Length);
            for (int i = 0; i < plain.Length; i++) sb.Append(Xor(plain[i], key[i % key.Length]));
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        /// <summary>
        /// Decodes server frames the way the client's SpliteNet does (key restarts after each '#'); for test clients.
        /// </summary>
        public static string DecodeServerText(string encoded, string key)
        {
            var sb = new StringBuilder(encoded.Length);
            int ki = 0;
            foreach (char e in encoded)
            {
                char d = Xor(e, key[ki % key.Length]);
                sb.Append(d);
                ki++;
                if (d == '#') ki = 0;
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Reads client frames from a byte stream. Bytes are UTF-8 decoded across reads; chars are XOR-decoded with the
    /// key index running from 0 at the frame's backtick. A decoded '#' ends the frame when the JSON read so far is
    /// balanced (braces and brackets outside quotes), or when the next char starts a new frame, or when it is the
    /// last char received; otherwise it is part of the text (the client does not escape its values).
    /// </summary>
    public sealed class FrameReader
    {
        readonly string key;
        readonly Decoder utf8 = Encoding.UTF8.GetDecoder();
        readonly StringBuilder frame = new StringBuilder();
        bool inFrame;
        int keyIndex;
        int depth;
        bool inString;
        bool escape;
        bool pendingHash; // a '#' seen at the end of the data with unbalanced JSON: decided by the next char

        public FrameReader(string key) { this.key = key; }

        /// <summary>Text outside any frame that was dropped (for the log).</summary>
        public int DroppedChars { get; private set; }

        public List<string> Feed(byte[] buffer, int count)
        {
            var result = new List<string>();
            var chars = new char[utf8.GetCharCount(buffer, 0, count)];
            int n = utf8.GetChars(buffer, 0, count, chars, 0);
            for (int i = 0; i < n; i++)
            {
                char e = chars[i];
                if (pendingHash)
                {
                    pendingHash = false;
                    if (Decode(e, 0) == '`') { EndFrame(result); }
                    else { Append('#'); }
                }
                if (!inFrame)
                {
                    if (Decode(e, 0) == '`')
                    {
                        inFrame = true;
                        keyIndex = 1;
                        frame.Clear();
                        depth = 0;
                        inString = false;
                        escape = false;
                    }
                    else DroppedChars++;
                    continue;
                }
                char d = Decode(e, keyIndex);
                keyIndex++;
                if (d == '#')
                {
                    if (!inString && depth <= 0 && frame.Length > 0) { EndFrame(result); continue; }
                    if (i + 1 < n)
                    {
                        if (Decode(chars[i + 1], 0) == '`') { EndFrame(result); continue; }
                    }
                    else
                    {
                        pendingHash = true;
                        continue;
                    }
                }
                Append(d);
            }
            if (pendingHash && frame.Length > 0 && LooksComplete())
            {
                // the whole frame has arrived (the client writes each frame at once)
                pendingHash = false;
                EndFrame(result);
            }
            return result;
        }

        bool LooksComplete()
        {
            string s = frame.ToString().TrimEnd();
            return s.EndsWith("}", System.StringComparison.Ordinal);
        }

        char Decode(char e, int ki) { char k = key[ki % key.Length]; char t = (char)(e ^ k); return t > 0 ? t : e; }

        void Append(char d)
        {
            frame.Append(d);
            if (escape) { escape = false; return; }
            if (inString)
            {
                if (d == '\\') escape = true;
                else if (d == '"') inString = false;
                return;
            }
            if (d == '"') inString = true;
            else if (d == '{' || d == '[') depth++;
            else if (d == '}' || d == ']') depth--;
        }

        void EndFrame(List<string> result)
        {
            result.Add(frame.ToString());
            frame.Clear();
            inFrame = false;
            keyIndex = 0;
            depth = 0;
            inString = false;
            escape = false;
        }
    }
}
