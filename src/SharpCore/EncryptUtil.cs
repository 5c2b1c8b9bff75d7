namespace SharpCore
{
    /// <summary>The game's encryption helper; the start initialises it once.</summary>
    public static class EncryptUtil
    {
        /// <summary>Called once at start; nothing here reads encrypted data.</summary>
        public static void InitKey()
        {
        }
    }
}
