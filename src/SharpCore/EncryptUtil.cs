namespace SharpCore
{
    /// <summary>Holds the key that the game's encrypted data is read with.</summary>
    public static class EncryptUtil
    {
        public static byte[] Key { get; private set; }

        /// <summary>Makes the key from the application's identifier, once at start.</summary>
        public static void InitKey()
        {
            Key = System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(UnityEngine.Application.identifier));
        }
    }
}
