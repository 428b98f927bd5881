/*
 * Maps a SystemLanguage value to a three-letter country code through a fixed lookup table, and
 * falls back to the entry stored under Unknown.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Regions
{
    /// <summary>
    /// Several languages share one country, so the mapping cannot be reversed. Basque, Catalan and
    /// Spanish all give ESP, and the three Chinese values all give CHN. No code in this class adds
    /// or removes entries after initialization.
    /// </summary>
    static readonly Dictionary<SystemLanguage, string> regionCodeISO3 = new Dictionary<SystemLanguage, string>
    {
        { SystemLanguage.Afrikaans, "ZAF" },
        { SystemLanguage.Arabic, "SAU" },
        { SystemLanguage.Basque, "ESP" },
        { SystemLanguage.Belarusian, "BLR" },
        { SystemLanguage.Bulgarian, "BGR" },
        { SystemLanguage.Catalan, "ESP" },
        { SystemLanguage.Chinese, "CHN" },
        { SystemLanguage.ChineseSimplified, "CHN" },
        { SystemLanguage.ChineseTraditional, "CHN" },
        { SystemLanguage.Czech, "CZE" },
        { SystemLanguage.Danish, "DNK" },
        { SystemLanguage.Dutch, "BEL" },
        { SystemLanguage.English, "USA" },
        { SystemLanguage.Estonian, "EST" },
        { SystemLanguage.Faroese, "FRO" },
        { SystemLanguage.Finnish, "FIN" },
        { SystemLanguage.French, "FRA" },
        { SystemLanguage.German, "DEU" },
        { SystemLanguage.Greek, "GRC" },
        { SystemLanguage.Hebrew, "ISR" },
        { SystemLanguage.Hungarian, "HUN" },
        { SystemLanguage.Icelandic, "ISL" },
        { SystemLanguage.Indonesian, "IDN" },
        { SystemLanguage.Italian, "ITA" },
        { SystemLanguage.Japanese, "JPN" },
        { SystemLanguage.Korean, "KOR" },
        { SystemLanguage.Latvian, "LVA" },
        { SystemLanguage.Lithuanian, "LTU" },
        { SystemLanguage.Norwegian, "NOR" },
        { SystemLanguage.Polish, "POL" },
        { SystemLanguage.Portuguese, "PRT" },
        { SystemLanguage.Romanian, "ROU" },
        { SystemLanguage.Russian, "RUS" },
        { SystemLanguage.SerboCroatian, "SRB" },
        { SystemLanguage.Slovak, "SVK" },
        { SystemLanguage.Slovenian, "SVN" },
        { SystemLanguage.Spanish, "ESP" },
        { SystemLanguage.Swedish, "SWE" },
        { SystemLanguage.Thai, "THA" },
        { SystemLanguage.Turkish, "TUR" },
        { SystemLanguage.Ukrainian, "UKR" },
        { SystemLanguage.Unknown, "000" },
        { SystemLanguage.Vietnamese, "VNM" },
    };
    /// <summary>
    /// Extension method. For example, SystemLanguage.Japanese.ToRegionCodeISO3() returns JPN, and
    /// any language without its own entry gets the code stored under Unknown.
    /// </summary>
    public static string ToRegionCodeISO3(this SystemLanguage language)
    {
        string regionCode;
        if (regionCodeISO3.TryGetValue(language, out regionCode))
        {
            return regionCode;
        }
        // This lookup cannot miss, because the table above contains the Unknown key and is never
        // modified.
        return regionCodeISO3[SystemLanguage.Unknown];
    }
}
