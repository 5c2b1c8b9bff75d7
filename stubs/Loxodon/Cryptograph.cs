// Stand-in for the Loxodon Framework (Loxodon.Framework.Bundles): the decryptor that the loader
// choice checks. Bundles here are not encrypted: it names its algorithm and decrypts nothing.
using System;

namespace Loxodon.Framework.Bundles
{
    public interface IDecryptor
    {
        /// <summary>Compared with BundleInfo.Encoding to choose this decryptor for a bundle.</summary>
        string AlgorithmName { get; }
    }

    public class RijndaelCryptograph : IDecryptor
    {
        /// <param name="keySize">128, 192 or 256 bits; key must have keySize/8 bytes, iv 16.</param>
        public RijndaelCryptograph(int keySize, byte[] key, byte[] iv)
        {
            if (keySize != 128 && keySize != 192 && keySize != 256)
                throw new ArgumentException("The key size must be 128, 192 or 256 bits, not " + keySize + ".", "keySize");
            if (key == null) throw new ArgumentNullException("key");
            if (iv == null) throw new ArgumentNullException("iv");
            if (key.Length * 8 != keySize)
                throw new ArgumentException("The key has " + key.Length * 8 + " bits, not " + keySize + ".", "key");
            if (iv.Length != 16) throw new ArgumentException("The IV must have 16 bytes, not " + iv.Length + ".", "iv");
            KeySize = keySize;
        }

        public int KeySize { get; private set; }

        /// <summary>"RIJNDAEL" and the key size, e.g. "RIJNDAEL128".</summary>
        public string AlgorithmName { get { return "RIJNDAEL" + KeySize; } }
    }
}
