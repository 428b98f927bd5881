// Stand-in for I2 Localization (I2.Loc): Get(term) gives the term's English text from the game's
// term table, Resources/Terms.txt, one "Term=Text" a line.
using UnityEngine;

namespace I2.Loc
{
    public static class Localization
    {
        /// <summary>The term's text, null when the table has no such term.</summary>
        public static string Get(string term)
        {
            foreach (string line in Resources.Load<TextAsset>("Terms").text.Split('\n'))
                if (line.StartsWith(term + "=")) return line.Substring(term.Length + 1).TrimEnd('\r');
            return null;
        }
    }
}
