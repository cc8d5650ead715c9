// Stand-in for the ArabicSupport plug-in: ArabicFixer.Fix shapes Persian and Arabic letters into their
// contextual presentation forms and reverses them for a left-to-right renderer, keeping digits and Latin
// runs in reading order.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Each letter's isolated presentation form and how many forms follow it (isolated, final,
        // initial, medial): 1 joins no neighbour, 2 joins only the letter before it, 4 joins both.
        private static readonly Dictionary<char, KeyValuePair<int, int>> Letters = Build();

        private static Dictionary<char, KeyValuePair<int, int>> Build()
        {
            var letters = new Dictionary<char, KeyValuePair<int, int>>();
            int form = 0xFE80;
            foreach (var block in new[] { new KeyValuePair<char, string>('\u0621', "12222424244444222244444444"), new KeyValuePair<char, string>('\u0641', "4444444224") })
                for (int i = 0; i < block.Value.Length; i++)
                {
                    letters[(char)(block.Key + i)] = new KeyValuePair<int, int>(form, block.Value[i] - '0');
                    form += block.Value[i] - '0';
                }
            letters['\u067E'] = new KeyValuePair<int, int>(0xFB56, 4);
            letters['\u0686'] = new KeyValuePair<int, int>(0xFB7A, 4);
            letters['\u0698'] = new KeyValuePair<int, int>(0xFB8A, 2);
            letters['\u06A9'] = new KeyValuePair<int, int>(0xFB8E, 4);
            letters['\u06AF'] = new KeyValuePair<int, int>(0xFB92, 4);
            letters['\u06CC'] = new KeyValuePair<int, int>(0xFBFC, 4);
            letters['\u0640'] = new KeyValuePair<int, int>(0x0640, 4);
            return letters;
        }

        public static string Fix(string text)
        {
            if (text == null) return null;
            var lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++) lines[i] = Reverse(Shape(lines[i]));
            return string.Join("\n", lines);
        }

        private static bool IsMark(char c) { return c >= '\u064B' && c <= '\u065F'; }

        private static int Forms(string s, int i, int step)
        {
            for (i += step; i >= 0 && i < s.Length && IsMark(s[i]); i += step) { }
            KeyValuePair<int, int> letter;
            return i >= 0 && i < s.Length && Letters.TryGetValue(s[i], out letter) ? letter.Value : 0;
        }

        private static string Shape(string s)
        {
            var shaped = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                KeyValuePair<int, int> letter;
                if (!Letters.TryGetValue(s[i], out letter) || letter.Key == 0x0640) { shaped.Append(s[i]); continue; }
                bool joinsBefore = letter.Value > 1 && Forms(s, i, -1) == 4;
                int alef = i + 1 < s.Length ? "\u0622\u0623\u0625\u0627".IndexOf(s[i + 1]) : -1;
                if (s[i] == '\u0644' && alef >= 0)
                {
                    shaped.Append((char)(0xFEF5 + 2 * alef + (joinsBefore ? 1 : 0)));
                    i++;
                    continue;
                }
                bool joinsAfter = letter.Value == 4 && Forms(s, i, 1) > 1;
                int offset = joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0);
                shaped.Append((char)(letter.Key + offset));
            }
            return shaped.ToString();
        }

        private static bool IsLeftToRight(char c) { return char.IsDigit(c) || (c < '\u0590' && char.IsLetter(c)); }

        private static bool IsRightToLeft(char c) { return c >= '\u0590' && !char.IsDigit(c); }

        private static string Reverse(string s)
        {
            var reversed = new StringBuilder();
            for (int i = s.Length - 1; i >= 0;)
            {
                if (!IsLeftToRight(s[i]))
                {
                    reversed.Append(s[i] == '(' ? ')' : s[i] == ')' ? '(' : s[i]);
                    i--;
                    continue;
                }
                // A run of digits and Latin letters, with the signs and spaces between them, keeps its order.
                int start = i;
                while (start > 0 && (IsLeftToRight(s[start - 1]) || (start > 1 && !IsRightToLeft(s[start - 1]) && IsLeftToRight(s[start - 2])))) start--;
                reversed.Append(s, start, i - start + 1);
                i = start - 1;
            }
            return reversed.ToString();
        }
    }
}
