// Stand-in for DoozyUI's UIManager: nothing is drawn; it keeps which elements of which category are
// shown, for the host to read (and to clear between scenes).
using System.Collections.Generic;

namespace DoozyUI
{
    public static class UIManager
    {
        /// <summary>The shown elements, each as "category/name".</summary>
        public static readonly HashSet<string> shown = new HashSet<string>();

        public static void ShowUiElement(string elementName, string elementCategory) { shown.Add(elementCategory + "/" + elementName); }
        public static void HideUiElement(string elementName, string elementCategory) { shown.Remove(elementCategory + "/" + elementName); }
    }
}
