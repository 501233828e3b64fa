/*
 * Stores a remembered login by encrypting the password with Windows DPAPI for the current user,
 * together with fresh random entropy, and turns it back into a SecureString when needed. The
 * parameterless constructor gives the empty instance used for deserialization, and the other
 * encrypts at save time. Plaintext byte and char buffers are zeroed after use to shorten how long
 * the password stays in memory.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace Brironix.CloudFactory.Shared.GUI
{
    [DataContract]
    public class RememberedUser
    {
        [DataMember()]
        public string EmailAddress { get; private set; }
        [DataMember()]
        public byte[] Entropy { get; private set; }
        [DataMember()]
        public byte[] Password { get; private set; }

        public RememberedUser()
        {
            EmailAddress = "";
            Entropy = new byte[0];
            Password = new byte[0];
        }

        public RememberedUser(string emailAddress, SecureString password)
        {
            EmailAddress = emailAddress;
            // Each save uses new random entropy, which is stored alongside the ciphertext and must
            // be supplied again to Unprotect.
            Entropy = Guid.NewGuid().ToByteArray();

            password.WithContents(passwordAsString =>
            {
                var passwordAsBytes = Encoding.UTF8.GetBytes(passwordAsString);
                // CurrentUser scope means only the same Windows account can decrypt the stored
                // password.
                Password = ProtectedData.Protect(passwordAsBytes, Entropy,
                    DataProtectionScope.CurrentUser);
                for (var i = 0; i < passwordAsBytes.Length; ++i)
                    passwordAsBytes[i] = 0;
            });
        }

        public SecureString SecurePassword()
        {
            var securePassword = new SecureString();
            // Unprotect throws CryptographicException if the data was altered, the entropy
            // differs, or another account tries to decrypt it.
            var passwordBytes = ProtectedData.Unprotect(Password, Entropy,
                DataProtectionScope.CurrentUser);
            var passwordChars = Encoding.UTF8.GetChars(passwordBytes);
            for (var i = 0; i < passwordBytes.Length; ++i)
                passwordBytes[i] = 0;
            // Each character is copied into the SecureString, then its plaintext copy is cleared.
            for (var i = 0; i < passwordChars.Length; ++i)
            {
                securePassword.AppendChar(passwordChars[i]);
                passwordChars[i] = '\0';
            }
            return securePassword;
        }
    }
}
