// Stand-in for the CIELO.Slur profanity filter: masks words from a small built-in English list.
using System.Linq;
using System.Text.RegularExpressions;

namespace CIELO.Slur
{
    public enum Filtering
    {
        /// <summary>Masks a listed word only where it stands as a whole word.</summary>
        Basic,
        /// <summary>Also masks a listed word inside a longer word.</summary>
        Thorough
    }

    public class ProfanityParser
    {
        private static readonly string[] Words =
        {
            "fuck", "shit", "bitch", "bastard", "asshole", "cunt", "dick", "piss", "crap", "damn"
        };

        private static readonly string Alternation =
            string.Join("|", Words.OrderByDescending(w => w.Length).Select(Regex.Escape));

        private static readonly Regex WholeWord =
            new Regex(@"\b(?:" + Alternation + @")\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static readonly Regex Anywhere =
            new Regex("(?:" + Alternation + ")", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>Returns text with each listed word replaced by mask repeated for its length (case-insensitive).</summary>
        public string RemoveProfanity(string text, char mask, Filtering filtering)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            var regex = filtering == Filtering.Thorough ? Anywhere : WholeWord;
            return regex.Replace(text, m => new string(mask, m.Length));
        }
    }
}
