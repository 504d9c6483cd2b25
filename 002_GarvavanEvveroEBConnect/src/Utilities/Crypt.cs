/*
 * Encrypts and decrypts byte arrays with a Rijndael symmetric transform whose key and IV come from
 * fixed UTF-8 string literals in CreateCryptoServiceProvider. Encrypt and Decrypt each build a
 * fresh provider and transform on every call, and dispose both before returning. Null or empty
 * input is passed straight back. Every failure, including a rejected key or IV, is rethrown as
 * CryptException, so a caller such as DataUtilities.ByteArrayToCryptData only has to handle that
 * one type.
 */
using System;
using System.Security.Cryptography;

namespace Garvavan.Evvero.EBConnect.Utilities
{
    /// <summary>
    /// 既定の共有鍵によって暗号化、復号する暗号操作クラス。
    /// </summary>
    /// <remarks>
    /// IVによるセキュア化を実施。
    /// </remarks>
    internal class Crypt
    {
        /// <summary>
        /// The class has only static members and is never instantiated.
        /// </summary>
        private Crypt()
        {
            // 呼び出し禁止 //
        }
        #region メソッド

        #region Encrypt メソッド
        /// <summary>
        /// 指定したデータを暗号化する。
        /// </summary>
        /// <param name="target">暗号化対象。</param>
        /// <returns>暗号化後のデータ。不正時はCryptException。</returns>
        public static byte[] Encrypt(byte[] target)
        {
            byte[] ret = null;

            try
            {
                // Null or zero-length input skips the cipher entirely, so Encrypt(null) returns
                // null and an empty array comes back as the same instance.
                if (null != target && 0 < target.Length)
                {
                    using (SymmetricAlgorithm provider = CreateCryptoServiceProvider())
                    {
                        using (ICryptoTransform transform = provider.CreateEncryptor())
                        {
                            // TransformFinalBlock handles the whole buffer in one call and adds
                            // the provider's default PKCS7 padding over a 16-byte block, so 20
                            // input bytes become 32 and 16 input bytes also become 32.
                            ret = transform.TransformFinalBlock(target, 0, target.Length);
                        }
                    }
                }
                else
                {
                    ret = target;
                }
            }
            catch (Exception e)
            {
                // 暗号化時エラー：通知 //
                throw new CryptException(e);
            }

            return ret;
        }
        #endregion // Encrypt メソッド //

        #region Decrypt メソッド
        /// <summary>
        /// 指定したデータを複号する。
        /// </summary>
        /// <param name="target">復号対象。</param>
        /// <returns>復号後のデータ。不正時はCryptException。</returns>
        public static byte[] Decrypt(byte[] target)
        {
            byte[] ret = null;

            try
            {
                if (null != target && 0 < target.Length)
                {
                    using (SymmetricAlgorithm provider = CreateCryptoServiceProvider())
                    {
                        using (ICryptoTransform transform = provider.CreateDecryptor())
                        {
                            // Decryption removes the padding again. Input that was not produced
                            // with the same key and IV, or whose length is not a multiple of the
                            // block size, throws here and is surfaced as CryptException.
                            ret = transform.TransformFinalBlock(target, 0, target.Length);
                        }
                    }
                }
                else
                {
                    ret = target;
                }
            }
            catch (Exception e)
            {
                // 復号時エラー：通知 //
                throw new CryptException(e);
            }

            return ret;
        }
        #endregion // Decrypt メソッド //
        #endregion // メソッド //

        #region ユーティリティ

        #region CreateCryptoServiceProvider メソッド
        /// <summary>
        /// 暗号、複合に必要となるSymmetricAlgorithmを作成する。
        /// </summary>
        /// <returns>暗号、複合に必要となるSymmetricAlgorithm</returns>
        private static SymmetricAlgorithm CreateCryptoServiceProvider()
        {
            // The caller owns the returned provider and disposes it through its using block.
            RijndaelManaged provider = new RijndaelManaged();

            // キー、暗号化ベクトル文字列をString型からbyte型に変更 //
            provider.Key = System.Text.Encoding.UTF8.GetBytes("<KEY_PLACEHOLDER_24BYTE>");
            // The Key and IV setters accept only lengths that Rijndael supports, and the IV must
            // equal the 16-byte default block size. An invalid length throws here, inside the
            // callers' try, and so surfaces as CryptException. Encrypt and Decrypt share these
            // bytes, so data only round-trips while they stay identical.
            provider.IV = System.Text.Encoding.UTF8.GetBytes("<IV_PLACEHOLDER>");

            return provider;
        }
        #endregion // CreateCryptoServiceProvider メソッド //
        #endregion // ユーティリティ //
    }
}
