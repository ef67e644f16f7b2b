using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BrideMex
{
    /// <summary>
    /// Liest und schreibt eine INI-Datei im Windows-Format.
    /// Sektionen und Schlüssel werden ohne Beachtung der Groß-/Kleinschreibung gesucht,
    /// Datei, Sektion und Schlüssel werden beim Schreiben angelegt, wenn sie fehlen.
    /// </summary>
    public class MFCProfile
    {
        private readonly string datei;

        public MFCProfile(string datei)
        {
            this.datei = datei;
        }

        /// <summary>
        /// Wert lesen
        /// </summary>
        /// <returns>Wert oder die Vorgabe, wenn der Schlüssel fehlt</returns>
        public string GetIniValue(string sektion, string schluessel, string vorgabe)
        {
            List<string> zeilen = LiesZeilen();
            int i = FindeSchluessel(zeilen, sektion, schluessel, out int ende);
            if (i < 0)
            {
                return vorgabe;
            }
            return zeilen[i].Substring(zeilen[i].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Wert schreiben
        /// </summary>
        public void WriteIniValue(string sektion, string schluessel, string wert)
        {
            List<string> zeilen = LiesZeilen();
            int i = FindeSchluessel(zeilen, sektion, schluessel, out int ende);
            string zeile = schluessel + "=" + wert;
            if (i >= 0)
            {
                zeilen[i] = zeile;
            }
            else if (ende >= 0)
            {
                zeilen.Insert(ende, zeile);
            }
            else
            {
                zeilen.Add("[" + sektion + "]");
                zeilen.Add(zeile);
            }
            File.WriteAllLines(datei, zeilen, Encoding.Default);
        }

        private List<string> LiesZeilen()
        {
            if (!File.Exists(datei))
            {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(datei, Encoding.Default));
        }

        /// <summary>
        /// Sucht den Schlüssel in der Sektion
        /// </summary>
        /// <param name="ende">Zeile nach dem letzten Eintrag der Sektion, -1 ohne Sektion</param>
        /// <returns>Zeile des Schlüssels oder -1</returns>
        private static int FindeSchluessel(List<string> zeilen, string sektion, string schluessel,
                                                out int ende)
        {
            ende = -1;
            bool inSektion = false;
            for (int i = 0; i < zeilen.Count; i++)
            {
                string z = zeilen[i].Trim();
                if (z.StartsWith("[") && z.EndsWith("]"))
                {
                    inSektion = string.Equals(z.Substring(1, z.Length - 2).Trim(), sektion,
                                                StringComparison.OrdinalIgnoreCase);
                    if (inSektion)
                    {
                        ende = i + 1;
                    }
                    continue;
                }
                if (!inSektion || z.Length == 0)
                {
                    continue;
                }
                ende = i + 1;
                int g = z.IndexOf('=');
                if (g > 0 && string.Equals(z.Substring(0, g).Trim(), schluessel,
                                                StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
