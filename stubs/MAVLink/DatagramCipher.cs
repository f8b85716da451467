// Stand-in for the encrypted UDP link of the aircraft (design.md): an empty key means plain datagrams; a 32-byte key means
// each datagram is a random 16-byte IV followed by the AES-256-CBC (PKCS7) ciphertext. Both the GCS port and the vehicle use it.
using System;
using System.Security.Cryptography;

namespace MAVLink
{
    public class DatagramCipher
    {
        readonly byte[] key;

        public DatagramCipher(byte[] key)
        {
            this.key = key;
        }

        public byte[] Encrypt(byte[] data, int offset, int count)
        {
            if (key.Length == 0)
            {
                byte[] plain = new byte[count];
                Array.Copy(data, offset, plain, 0, count);
                return plain;
            }
            using (Aes aes = Create())
            {
                aes.GenerateIV();
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(data, offset, count);
                byte[] datagram = new byte[16 + cipher.Length];
                aes.IV.CopyTo(datagram, 0);
                cipher.CopyTo(datagram, 16);
                return datagram;
            }
        }

        // null when the datagram does not decrypt with this key
        public byte[] Decrypt(byte[] datagram)
        {
            if (key.Length == 0)
                return datagram;
            if (datagram.Length < 32 || datagram.Length % 16 != 0)
                return null;
            using (Aes aes = Create())
            {
                byte[] iv = new byte[16];
                Array.Copy(datagram, iv, 16);
                aes.IV = iv;
                try { return aes.CreateDecryptor().TransformFinalBlock(datagram, 16, datagram.Length - 16); }
                catch (CryptographicException) { return null; }
            }
        }

        Aes Create()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = key;
            return aes;
        }
    }
}
