namespace TelreVex
{
    /// <summary>
    /// The voice assistant's state while the program runs: whether it is available and whether it is
    /// switched on. ConfiguracoesAvine loads and saves it in the settings.
    /// </summary>
    public static class Avine
    {
        private static bool isAvailable;
        private static bool isOnline;

        public static void SetAvineState(bool state)
        {
            isAvailable = state;
        }

        public static bool GetAvineState()
        {
            return isAvailable;
        }

        public static void SetAvineOnline(bool online)
        {
            isOnline = online;
        }

        public static bool GetAvineOnline()
        {
            return isOnline;
        }
    }
}
