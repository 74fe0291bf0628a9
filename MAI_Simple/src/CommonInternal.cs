namespace MAI_Simple
{
    /// <summary>
    /// Gemeinsamer Zugang zur MAI-Lib für alle COM-Funktionen.
    /// </summary>
    internal static class CommonInternal
    {
        private static bool DevicesLoaded = false;

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Die benötigten Referenzen erstellen: beim ersten Aufruf die Device-Liste laden.
        /// </summary>
        internal static void LoadMAIv2()
        {
            if (!DevicesLoaded)
            {
                Goldammer.MAI.LoadDevices();
                DevicesLoaded = true;
            }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt das Device mit dem Index CardID in der Device-Liste zurück.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        internal static Goldammer.MAIDevice GetDevice(int CardID)
        {
            return Goldammer.MAI.GetDevice(CardID);
        }
    }
}
