/*
 * Formats an int with a thousands separator chosen from LanguageManager's current language: a
 * space for French, a dot for German, Italian, Portuguese (Brazil) and Turkish, and a comma
 * otherwise. Numbers of three characters or fewer are returned unchanged.
 */
using UnityEngine;
using System.Text;

public class NumberHelper : MonoBehaviour {
    public static string NumberFormat (int num) {
        string str = num.ToString ();
        if (str.Length > 3) {
            string comma;
            switch (LanguageManager.Global.currentLanguage) {
                case Language.English: comma = ","; break;
                case Language.French: comma = " "; break;
                case Language.German: comma = "."; break;
                case Language.Italian: comma = "."; break;
                case Language.Japanese: comma = ","; break;
                case Language.PortugueseBrazil: comma = "."; break;
                case Language.Spanish: comma = ","; break;
                case Language.Turkish: comma = "."; break;
                default: comma = ","; break;
            }
            StringBuilder sb = new StringBuilder();
            // Seven or more characters take two separators, and four to six take one. For example,
            // 1234567 in English gives "1,234,567", and 12345 in French gives "12 345".
            if (str.Length > 6) {
                sb.Append(str.Substring(0, str.Length - 6));
                sb.Append(comma);
                sb.Append(str.Substring(str.Length - 6, 3));
                sb.Append(comma);
                sb.Append(str.Substring(str.Length - 3));
                return sb.ToString();
            } else {
                sb.Append(str.Substring(0, str.Length - 3));
                sb.Append(comma);
                sb.Append(str.Substring(str.Length - 3));
                return sb.ToString();

            }
        } else {
            return str;
        }
    }
}
