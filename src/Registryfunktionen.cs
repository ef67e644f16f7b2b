using Microsoft.Win32;

namespace BrideMex
{
    public static class Registryfunktionen
    {
        /// <summary>
        /// Liest einen Wert aus der Registry
        /// </summary>
        /// <param name="value">der Wert, null wenn Schlüssel oder Wert fehlen</param>
        public static void GetRegistryValue(RegistryKey root, string subKey, string name,
                                                out object value)
        {
            value = null;
            using (RegistryKey key = root.OpenSubKey(subKey))
            {
                if (key != null)
                {
                    value = key.GetValue(name);
                }
            }
        }
    }
}
