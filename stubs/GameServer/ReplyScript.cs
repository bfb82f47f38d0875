// Stand-in for the game's servers: the reply script that says what the TCP side sends.
//
// Grammar (one item per line; blank lines and lines starting with # are skipped):
//   on connect              start a rule that fires when a client connects (every socket: main, fight, watch)
//   on N                    start a rule that fires each time request code N arrives
//   on N once               the same, the first time only (on connect once likewise)
//   [after S] send CODE F*  an action of the current rule: send frame CODE, S seconds later if given
//   [after S] close         an action: close the connection the rule fired on
//   [after S] stop          an action: the server stops (every connection closed, nothing accepted)
//   if F*                   the next action only for a request whose body starts with these fields
// A field F is type:value, written in the order given, little-endian:
//   u8 i8 u16 i16 u32 i32 u64 i64   integers
//   str                     i16 byte length + UTF-8; str:word, str:"two words", str: (empty)
// A list is its i16 count field followed by its elements, e.g. i16:2 u16:7 u16:9.
// Values may be $tcp (the TCP port), $now or $now+N / $now-N (server clock in seconds, the clock the
// 1004 heartbeat answers with in ms); in str values $tcp is replaced too.
// Every rule for the code fires, in file order. 1004 is always answered with the clock as u64 ms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace GameServer
{
    public class ReplyScript
    {
        public class Action
        {
            public double after;
            public bool once;
            public string verb = "send";
            public Action match;
            public short code;
            public List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        }

        public const int Connect = -1;

        private static readonly Regex tokenRe = new Regex("\\S*?\"[^\"]*\"|\\S+");
        private static readonly string[] types = { "u8", "i8", "u16", "i16", "u32", "i32", "u64", "i64", "str" };

        private readonly List<KeyValuePair<int, Action>> rules = new List<KeyValuePair<int, Action>>();

        public ReplyScript(string text)
        {
            int trigger = int.MinValue;
            bool once = false;
            Action match = null;
            string[] lines = text.Replace("\r", "").Split('\n');
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                List<string> words = new List<string>();
                foreach (Match m in tokenRe.Matches(line))
                    words.Add(m.Value);
                if (words[0] == "on" && (words.Count == 2 || words.Count == 3 && words[2] == "once"))
                {
                    trigger = words[1] == "connect" ? Connect : ParseInt(words[1], n);
                    once = words.Count == 3;
                    continue;
                }
                if (trigger == int.MinValue)
                    throw Error(n, "an action before any 'on' line");
                Action action = new Action { once = once };
                // "if F*" is read as "send 0 F*": its fields are the prefix the next action asks of a request
                bool cond = words[0] == "if";
                if (cond)
                {
                    words[0] = "0";
                    words.Insert(0, "send");
                }
                if (words[0] == "after" && words.Count > 2)
                {
                    if (!double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out action.after))
                        throw Error(n, "not a number: " + words[1]);
                    words.RemoveRange(0, 2);
                }
                if (words.Count == 1 && (words[0] == "close" || words[0] == "stop"))
                {
                    action.verb = words[0];
                    rules.Add(new KeyValuePair<int, Action>(trigger, action));
                    continue;
                }
                if (words[0] != "send" || words.Count < 2)
                    throw Error(n, "expected 'on N', 'on connect', '[after S] send CODE fields', '[after S] close' or '[after S] stop'");
                action.code = (short)ParseInt(words[1], n);
                for (int i = 2; i < words.Count; i++)
                {
                    int colon = words[i].IndexOf(':');
                    string type = colon > 0 ? words[i].Substring(0, colon) : "";
                    if (Array.IndexOf(types, type) < 0)
                        throw Error(n, "bad field '" + words[i] + "'");
                    string value = words[i].Substring(colon + 1);
                    if (value.Length > 1 && value.StartsWith("\"") && value.EndsWith("\""))
                        value = value.Substring(1, value.Length - 2);
                    long check;
                    if (type != "str" && !TryValue(value, 0, 0, out check))
                        throw Error(n, "not a number: " + value);
                    action.fields.Add(new KeyValuePair<string, string>(type, value));
                }
                if (cond)
                {
                    match = action;
                    continue;
                }
                action.match = match;
                match = null;
                rules.Add(new KeyValuePair<int, Action>(trigger, action));
            }
        }

        /// <summary>The actions for a request code (or Connect), in file order; a once rule's go with this.</summary>
        public List<Action> For(int trigger)
        {
            List<Action> list = new List<Action>();
            lock (rules)
            {
                foreach (var rule in rules)
                    if (rule.Key == trigger)
                        list.Add(rule.Value);
                rules.RemoveAll(rule => rule.Key == trigger && rule.Value.once);
            }
            return list;
        }

        /// <summary>The actions for a request, those with an if only when the body starts with its fields.</summary>
        public List<Action> For(int trigger, byte[] body)
        {
            return For(trigger).FindAll(a => a.match == null || StartsWith(body, Body(a.match, 0, 0)));
        }

        private static bool StartsWith(byte[] body, byte[] prefix)
        {
            if (body.Length < prefix.Length)
                return false;
            for (int i = 0; i < prefix.Length; i++)
                if (body[i] != prefix[i])
                    return false;
            return true;
        }

        /// <summary>The body of an action's frame; $tcp and $now are filled in now.</summary>
        public static byte[] Body(Action action, int tcpPort, ulong nowMs)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            foreach (var f in action.fields)
            {
                if (f.Key == "str")
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(f.Value.Replace("$tcp", tcpPort.ToString()));
                    w.Write((short)bytes.Length);
                    w.Write(bytes);
                    continue;
                }
                long v;
                TryValue(f.Value, tcpPort, nowMs, out v);
                switch (f.Key)
                {
                    case "u8": w.Write((byte)v); break;
                    case "i8": w.Write((sbyte)v); break;
                    case "u16": w.Write((ushort)v); break;
                    case "i16": w.Write((short)v); break;
                    case "u32": w.Write((uint)v); break;
                    case "i32": w.Write((int)v); break;
                    case "u64": w.Write((ulong)v); break;
                    case "i64": w.Write(v); break;
                }
            }
            return ms.ToArray();
        }

        private static bool TryValue(string s, int tcpPort, ulong nowMs, out long v)
        {
            long add = 0;
            ulong u;
            if (s == "$tcp")
            {
                v = tcpPort;
                return true;
            }
            if (s.StartsWith("$now"))
            {
                bool ok = s.Length == 4 || long.TryParse(s.Substring(4), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out add);
                v = (long)(nowMs / 1000) + add;
                return ok;
            }
            if (long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out v))
                return true;
            bool big = ulong.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out u);
            v = (long)u;
            return big;
        }

        private static int ParseInt(string s, int n)
        {
            int v;
            if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                throw Error(n, "not a number: " + s);
            return v;
        }

        private static FormatException Error(int n, string what)
        {
            return new FormatException("reply script line " + (n + 1) + ": " + what);
        }
    }
}
