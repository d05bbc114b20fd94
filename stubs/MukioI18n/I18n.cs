// Stand-in for MukioI18n's I18n: gettext catalogs, one per culture; reading .mo files is handed on to NGettext.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NGettext;
using UnityEngine;

namespace MukioI18n
{
    public class I18n
    {
        readonly Dictionary<string, ICatalog> catalogs = new Dictionary<string, ICatalog>();

        /// <summary>Loads a .mo file; a relative path is read from the streaming assets.</summary>
        public void LoadFile(string path, CultureInfo culture)
        {
            if (!Path.IsPathRooted(path))
                path = Path.Combine(Application.streamingAssetsPath, path);
            using (var stream = File.OpenRead(path))
                catalogs[culture.Name] = new Catalog(stream, culture);
        }

        /// <summary>The culture's catalog; an empty one, which gives back the source texts, when none was loaded.</summary>
        public ICatalog GetCatalog(CultureInfo culture)
        {
            return catalogs.TryGetValue(culture.Name, out var catalog) ? catalog : new Catalog(culture);
        }
    }
}
