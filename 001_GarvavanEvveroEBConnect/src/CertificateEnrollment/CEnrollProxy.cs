using System;
using System.Reflection;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.CertificateEnrollment
{
	/// <summary>
	/// 旧型(XP)の証明書生成を行うクラスです。
	/// </summary>
	internal class CEnrollProxy : ICertEnroller
	{
		/// <summary> アルゴリズム名 (SHA1) </summary>
		private const string BCRYPT_SHA1_ALGORITHM = "SHA1";
		/// <summary> プロバイダ名 (Microsoft Enhanced Cryptographic Provider v1.0) </summary>
		private const string PROVIDER_NAME = "Microsoft Enhanced Cryptographic Provider v1.0";
		/// <summary> プロバイダタイプ (PROV_RSA_FULL) </summary>
		private const Int32 PROVIDER_TYPE = 1;
		/// <summary> CAPIキー (AT_KEYEXCHANGE) </summary>
		private const Int32 KEY_SPEC = 1;
		/// <summary> 要求した証明書を削除しない </summary>
		private const Int32 DELETE_REQUEST_CERT = 0;
		/// <summary> 証明書をCSPに書き込む </summary>
		private const Int32 WRITE_CERT_TO_CSP = 1;
		/// <summary> フラグ項目 初期値 </summary>
		private const int DWORD_FLAGS = 0;
		/// <summary> 鍵長　1024bit (上位16ビットに鍵長を指定) </summary>
		private const int KEY_LENGTH_1024 = 67108864;
		/// <summary> 鍵長　2048bit (上位16ビットに鍵長を指定) </summary>
		private const int KEY_LENGTH_2048 = 134217728;
		/// <summary> 鍵をエクスポートしない </summary>
		private const int CRYPT_NOT_EXPORTABLE = 0;

		/// <summary>
		/// 認証局用のPKCS#10ファイルを作成を行います。
		/// </summary>
		/// <param name="request"> 認証局要求オブジェクト </param>
		/// <returns> ＰＫＣＳ＃１０証明書 </returns> 
		public String CreatePkcs10(EnrollRequest request)
		{
			//
			// 認証局ごとにハッシュアルゴリズムと鍵長を決定する
			//
			int keyLength = DWORD_FLAGS;
			// Every branch currently selects SHA1; only the key length differs by center type.
			String hashAlgorithm = null;
			switch (request.CenterType)
			{
				case CertCenterType.TrustCAMP:
					hashAlgorithm = BCRYPT_SHA1_ALGORITHM;
					// The key length is placed in the upper 16 bits of the flags: 1024 << 16 =
					// 67108864.
					keyLength = KEY_LENGTH_1024;
					break;
				case CertCenterType.VeriSign:
					hashAlgorithm = BCRYPT_SHA1_ALGORITHM;
					// Likewise 2048 << 16 = 134217728.
					keyLength = KEY_LENGTH_2048;
					break;
				// Unknown center types get the same settings as VeriSign.
				default:
					hashAlgorithm = BCRYPT_SHA1_ALGORITHM;
					keyLength = KEY_LENGTH_2048;
					break;
			}

			//--------------------------------
			// 1.プロバイダの検索
			//--------------------------------
			int providerNamePropIndex = 0;
			// The providers are enumerated by index until the exact provider name is found.
			CEnrollWrapper cEnroll = new CEnrollWrapper();
			String providerName = null;
			while (true)
			{
				providerName = cEnroll.enumProviders(providerNamePropIndex, DWORD_FLAGS);
				// A null or empty name means the enumeration ended without a match, which fails
				// the request.
				if (providerName == null || providerName.Length == 0)
				{
					throw new CertEnrollCreateFailureException();
				}
				else
				{
					if (PROVIDER_NAME.Equals(providerName))
					{
						// The provider type must be set together with the name so that the CSP is
						// selected consistently.
						cEnroll.ProviderName = PROVIDER_NAME;
						cEnroll.ProviderType = PROVIDER_TYPE;
						break;
					} else {
						providerNamePropIndex++;
						continue;
					}
				}
			}
			//--------------------------------
			// 2.その他の証明書設定
			//--------------------------------
			cEnroll.HashAlgorithm = hashAlgorithm;									// アルゴリズム SHA-1
			cEnroll.KeySpec = KEY_SPEC;												// AT_KEYEXCHANGE
			cEnroll.EnableSMIMECapabilities = false;								// S/MIME登録属性を含めない
			cEnroll.GenKeyFlags = keyLength;										// 鍵長

			//--------------------------------
			// 3.証明書作成
			//--------------------------------
			String pkcs10 = cEnroll.createPKCS10(null, null);

			return pkcs10;
		}

		/// <summary>
		/// PKCS#7証明書を取り込みます。
		/// </summary>
		/// <param name="certPkcs7"> ＰＫＣＳ＃７証明書 </param>
		public void ImportCert(String certPkcs7)
		{
			//--------------------------------
			// 1.証明書設定
			//--------------------------------
			CEnrollWrapper cEnroll = new CEnrollWrapper();
			// DeleteRequestCert is set to 0 so the pending request is kept, and WriteCertToCSP is
			// set to 1 so the certificate is written to the CSP.
			cEnroll.DeleteRequestCert = DELETE_REQUEST_CERT;
			cEnroll.WriteCertToCSP = WRITE_CERT_TO_CSP;
			//--------------------------------
			// 2.証明書取込
			//--------------------------------
			cEnroll.acceptPKCS7(certPkcs7);
		}

		/// <summary>
		/// CEnrollをCOM越しに利用するためのラップクラスです
		/// </summary>
		private class CEnrollWrapper
		{
			/// <summary> PROG ID </summary>
			private const string PROG_ID = "CEnroll.CEnroll.2";
			/// <summary> プロパティ名 (ProviderName) </summary>
			private const string PROP_NAME_PROVIDER_NAME = "ProviderName";
			/// <summary> プロパティ名 (ProviderType) </summary>
			private const string PROP_NAME_PROVIDER_TYPE = "ProviderType";
			/// <summary> プロパティ名 (HashAlgorithm) </summary>
			private const string PROP_NAME_HASH_ALGORITHM = "HashAlgorithm";
			/// <summary> プロパティ名 (KeySpec) </summary>
			private const string PROP_NAME_KEY_SPEC = "KeySpec";
			/// <summary> プロパティ名 (EnableSMIMECapabilities) </summary>
			private const string PROP_NAME_ENABLE_SMIME_CAPABILITIES = "EnableSMIMECapabilities";
			/// <summary> プロパティ名 (GenKeyFlags) </summary>
			private const string PROP_NAME_GEN_KEY_FLAGS = "GenKeyFlags";
			/// <summary> プロパティ名 (DeleteRequestCert) </summary>
			private const string PROP_NAME_DELETE_REQUEST_CERT = "DeleteRequestCert";
			/// <summary> プロパティ名 (WriteCertToCSP) </summary>
			private const string PROP_NAME_WRITE_CERT_TO_CSP = "WriteCertToCSP";
			/// <summary> メソッド名 (enumProviders) </summary>
			private const string METHOD_NAME_ENUM_PROVIDERS = "enumProviders";
			/// <summary> メソッド名 (createPKCS10) </summary>
			private const string METHOD_NAME_CREATE_PKCS7 = "createPKCS10";
			/// <summary> メソッド名 (acceptPKCS7) </summary>
			private const string METHOD_NAME_ACCEPT_PKCS7 = "acceptPKCS7";
			/// <summary> COM型</summary>
			private static Type comType;
			/// <summary> COMオブジェクト </summary>
			private Object comObject;
			
			/// <summary>
			/// コンストラクタ
			/// </summary>
			public CEnrollWrapper()
			{
				//--------------------------------
				// COMオブジェクトの設定
				// システムにCEnrollが存在しない場合は例外となる
				//--------------------------------
				if (comType == null)
				{
					// The COM type is resolved once per process and cached; GetTypeFromProgID with
					// true throws if CEnroll is not registered.
					comType = Type.GetTypeFromProgID(PROG_ID, true);
				}
				// Each wrapper gets a fresh COM object, so settings from one call never carry into
				// the next.
				this.comObject = Activator.CreateInstance(comType);
			}

			/// <summary> プロバイダ名を設定します </summary>
			public String ProviderName
			{
				set { this.SetPropertyValue(PROP_NAME_PROVIDER_NAME, value); }
			}

			/// <summary> プロバイダタイプを設定します </summary>
			public Int32 ProviderType
			{
				set { this.SetPropertyValue(PROP_NAME_PROVIDER_TYPE, value); }
			}

			/// <summary> ハッシュ アルゴリズムを設定します </summary>
			public String HashAlgorithm
			{
				set { this.SetPropertyValue(PROP_NAME_HASH_ALGORITHM, value); }
			}

			/// <summary> 鍵の種類を設定します </summary>
			public Int32 KeySpec
			{
				set { this.SetPropertyValue(PROP_NAME_KEY_SPEC, value); }
			}

			/// <summary> 証明書にS/MIME登録属性を含めるかどうか指定します </summary>
			public Boolean EnableSMIMECapabilities
			{
				set { this.SetPropertyValue(PROP_NAME_ENABLE_SMIME_CAPABILITIES, value); }
			}

			/// <summary> 鍵の生成オプションを設定します </summary>
			public Int32 GenKeyFlags
			{
				set { this.SetPropertyValue(PROP_NAME_GEN_KEY_FLAGS, value); }
			}

			/// <summary> 要求した証明書を削除するかどうかを設定します </summary>
			public Int32 DeleteRequestCert
			{
				set { this.SetPropertyValue(PROP_NAME_DELETE_REQUEST_CERT, value); }
			}

			/// <summary> 証明書をCSPに書き込むかどうかを指定します </summary>
			public Int32 WriteCertToCSP
			{
				set { this.SetPropertyValue(PROP_NAME_WRITE_CERT_TO_CSP, value); }
			}
			
			/// <summary>
			/// 特定インデックスのプロバイダを問い合わせます。
			/// </summary>
			/// <param name = "dwIndex"> インデックス </param>
			/// <param name = "dwFlags"> フラグ </param>
			/// <returns> プロバイダ名 </returns> 
			public String enumProviders(Int32 dwIndex, Int32 dwFlags)
			{
				// A return value that is not a string becomes null, which the provider loop treats
				// as the end of the list.
				String ret = this.InvokeMethod(METHOD_NAME_ENUM_PROVIDERS, dwIndex, dwFlags) as String;
				return ret;
			}
			
			/// <summary>
			/// PKCS#10 証明書要求を Base64 形式で符号化された文字列として作成します。
			/// </summary>
			/// <param name = "dnName"> 識別名 </param>
			/// <param name = "usage"> 用途 </param>
			/// <returns> ＰＫＣＳ＃１０で符号化された文字列 </returns> 
			public String createPKCS10(String dnName, String usage)
			{
				// This invokes createPKCS10; the constant name says PKCS7, but its value is
				// createPKCS10.
				String ret = this.InvokeMethod(METHOD_NAME_CREATE_PKCS7, dnName, usage) as String;
				return ret;
			}
			
			/// <summary>
			/// 認証局から返却された PKCS#7 メッセージを受領して証明書を登録します。
			/// </summary>
			/// <param name = "PKCS7"> PKCS#7 メッセージ </param>
			public void acceptPKCS7(String PKCS7)
			{
				this.InvokeMethod(METHOD_NAME_ACCEPT_PKCS7, PKCS7);
			}

			/// <summary>
			/// メソッドを実行します
			/// </summary>
			/// <param name="methodName">メソッド名</param>
			/// <param name="param">メソッドに必要な引数</param>
			/// <returns> メソッドの返却値</returns>
			private Object InvokeMethod(String methodName, params Object[] param)
			{
				// Late binding is used, so misspelled member names fail only at run time.
				Object ret = comType.InvokeMember(methodName, BindingFlags.InvokeMethod, null, this.comObject, param);
				return ret;
			}

			/// <summary>
			/// 受領したパラメータをプロパティに設定します
			/// </summary>
			/// <param name="propName">プロパティ名</param>
			/// <param name="val">設定する値</param>
			private void SetPropertyValue(String propName, Object val)
			{
				comType.InvokeMember(propName, BindingFlags.SetProperty, null, this.comObject, new Object[] { val });
			}
		}
	}
}
