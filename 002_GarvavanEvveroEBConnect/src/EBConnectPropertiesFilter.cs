/*
 * Validates values that an API caller assigns to the shared Properties object and reports the
 * outcome through SetResult instead of throwing. Each validating setter first asks
 * PropertyUtilities.IsValidOnline whether the current External.Online value fits the Online1,
 * Online8 or Online9 flags, then checks the value. On success it writes the value and reports
 * "00000000"; a bad value reports the property's code ending in 001, a refused Online state
 * reports the code ending in 999, and in both failure cases the stored value is left unchanged.
 * Branch plus account number form one identifier pair, while the customer, consignor and
 * transfer-client numbers are each exclusive, so setting one clears the others.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect
{
	/// <summary>
	/// 本ライブラリが使用するAPI連携プロパティに対するフィルタクラスです。
	/// 本クラスは設定値の整合性チェックとフィルタリングを行います。
	/// </summary>
	/// <remarks>
	/// <para>
	/// 提供クラスは、データ結合処理に直接かかわるプロパティ情報への参照を保持します。<br/>
	/// 設定値が不正な場合は、例外をスローせずに結果コードを設定します。
	/// </para>
	/// </remarks>
	internal class EBConnectPropertiesFilter : ConnectPropertiesFilter
	{
		/// <summary>
		/// 初期化を行います。
		/// </summary>
		/// <param name="properties">API連携プロパティ情報</param>
		public EBConnectPropertiesFilter(Properties properties) : base(properties) { }

		/// <summary>
		/// 処理要求年月日時分秒[14]を取得します。
		/// </summary>
		public string Created
		{
			get
			{
				return properties.External.Created;
			}
		}

		/// <summary>
		/// 当サービス・クライアントバージョン[5]を取得(相互通信確認時の クライアント＝当サービスのバージョン)、または設定します。
		/// </summary>
		public new string ClientVersion
		{
			get
			{
				return base.ClientVersion;
			}
			set
			{
				// The base setter runs first, so the check below sees ResultCd as the base setter
				// left it.
				base.ClientVersion = value;

				// 直近の通信結果コードが処理成功であり、当サービスが保留ファイルを所有しているか否かをチェックし、結果に応じて通信可能設備利用をON
				if ("00000000".Equals(properties.External.ResultCd) && TemporaryManager.ExistsHoldingFile())
				{
					// Online switches to 9 only when the last result is the success code and
					// TemporaryManager reports a holding file; otherwise Online keeps its current
					// value, and the assigned version plays no part in this check.
					properties.External.Online = 9;
				}
			}
		}

		/// <summary>
		/// 被仕向受取人に対する受信件数[2]を取得します。
		/// </summary>
		public System.Int16 ReceivedRecord
		{
			get
			{
				return properties.External.ReceivedRecord;
			}
		}

		/// <summary>
		/// 当サービス・バージョン[5]を取得します。
		/// </summary>
		public string ServerVersion
		{
			get
			{
				return properties.External.ServerVersion;
			}
		}

		/// <summary>
		/// 端末種別[2]を取得、または設定します。
		/// <para>新規接続時に使用する端末種別：二桁のコード</para>
		/// </summary>
		public string TermType
		{
			get
			{
				return properties.External.TermType;
			}
			set
			{
				// Starts as the success code and is replaced on a failure path. SetResult runs on
				// every path with null as its second argument, so even a rejected assignment
				// updates the result.
				string resultCode = "00000000";
				// The three flags are OR-ed into one mask that IsValidOnline checks against the
				// current Online value; every validating setter below uses the same mask.
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					if (PropertyUtilities.IsValidTermType(value))
					{
						properties.External.TermType = value;
					}
					else
					{
						resultCode = "13108001";
					}
				}
				else
				{
					// For example, when Online is not accepted, assigning even a valid term type
					// reports 13108999 and TermType keeps its previous value.
					resultCode = "13108999";
				}
				SetResult(resultCode, null);
			}
		}

		/// <summary>
		/// 金融機関コード[4]を取得、または設定します。
		/// </summary>
		public string BankCode
		{
			get
			{
				return properties.External.BankCd;
			}
			set
			{
				string resultCode = "00000000";
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					// Minimum and maximum length are both 4 with the Number attribute, so only a
					// value of exactly four characters of that kind is stored; any other value
					// reports 13201001.
					if (DataUtilities.IsValidDataLengthAndAttr(value, 4, 4, DataAttributeTypes.Number))
					{
						properties.External.BankCd = value;
						// A new bank code resets the data held for the previous bank: the name,
						// service name and PR message become null and both account-type fields
						// become 0.
						properties.External.BankName = null;
						properties.External.NoType = 0;
						properties.External.MultiTransferNoType = 0;
						properties.External.BankServiceName = null;
						properties.External.PRMessage = null;
					}
					else
					{
						resultCode = "13201001";
					}
				}
				else
				{
					resultCode = "13201999";
				}
				SetResult(resultCode, null);
			}
		}

		/// <summary>
		/// 支店コード[3]を取得、または設定します。
		/// </summary>
		public string BranchCode
		{
			get
			{
				return properties.External.BranchCd;
			}
			set
			{
				string resultCode = "00000000";
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					if (DataUtilities.IsValidDataLengthAndAttr(value, 3, 3, DataAttributeTypes.Number))
					{
						properties.External.BranchCd = value;
						// Branch and account number belong together, so only the alternative
						// identifiers (customer, consignor and transfer-client numbers) are
						// cleared.
						properties.External.CustomerNo = null;
						properties.External.ConsignorNo = null;
						properties.External.TransferClientCd = null;
					}
					else
					{
						resultCode = "13202001";
					}
				}
				else
				{
					resultCode = "13202999";
				}
				SetResult(resultCode, null);
			}
		}

		/// <summary>
		/// 口座番号[9]を取得、または設定します。
		/// </summary>
		public string AccountNo
		{
			get
			{
				return properties.External.AccountNo;
			}
			set
			{
				string resultCode = "00000000";
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					// 末尾の空白を削除
					string mValue = null;
					if (value != null)
					{
						// Only trailing whitespace is removed. For example, "1234567  " becomes
						// "1234567" and is then checked for 2 to 9 characters; leading spaces
						// stay, and null stays null for the validator to judge.
						mValue = value.TrimEnd();
					}

					if (DataUtilities.IsValidDataLengthAndAttr(mValue, 2, 9, DataAttributeTypes.Number))
					{
						properties.External.AccountNo = mValue;
						properties.External.CustomerNo = null;
						properties.External.ConsignorNo = null;
						properties.External.TransferClientCd = null;
					}
					else
					{
						resultCode = "13203001";
					}
				}
				else
				{
					resultCode = "13203999";
				}
				SetResult(resultCode, null);
			}
		}

		/// <summary>
		/// 顧客番号[12]を取得、または設定します。
		/// </summary>
		public string CustomerNo
		{
			get
			{
				return properties.External.CustomerNo;
			}
			set
			{
				string resultCode = "00000000";
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					// 末尾の空白を削除
					string mValue = null;
					if (value != null)
					{
						mValue = value.TrimEnd();
					}

					if (DataUtilities.IsValidDataLengthAndAttr(mValue, 2, 12, DataAttributeTypes.Number))
					{
						// A customer number excludes every other identifier, so both the
						// branch/account pair and the consignor and transfer-client numbers are
						// cleared.
						properties.External.CustomerNo = mValue;
						properties.External.BranchCd = null;
						properties.External.AccountNo = null;
						properties.External.ConsignorNo = null;
						properties.External.TransferClientCd = null;
					}
					else
					{
						resultCode = "13204001";
					}
				}
				else
				{
					resultCode = "13204999";
				}
				SetResult(resultCode, null);
			}
		}

		/// <summary>
		/// 利用者暗証番号[4]を設定します。
		/// </summary>
		public string Password
		{
			set
			{
				string resultCode = "00000000";
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					// This property is write-only, with no getter. External.Pwd changes only when
					// the value is exactly four characters and passes the Number check.
					if (DataUtilities.IsValidDataLengthAndAttr(value, 4, 4, DataAttributeTypes.Number))
					{
						properties.External.Pwd = value;
					}
					else
					{
						resultCode = "13205001";
					}
				}
				else
				{
					resultCode = "13205999";
				}
				SetResult(resultCode, null);
			}
		}

		/// <summary>
		/// サービスコード[4]を取得、または設定します。
		/// </summary>
		public string ServiceCode
		{
			get
			{
				return properties.External.ServiceCd;
			}
			set
			{
				string resultCode = "00000000";
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					// Unlike the other code fields, the service code accepts letters as well as
					// digits through AlphabetOrNumber, but still only at exactly four characters.
					if (DataUtilities.IsValidDataLengthAndAttr(value, 4, 4, DataAttributeTypes.AlphabetOrNumber))
					{
						properties.External.ServiceCd = value;
					}
					else
					{
						resultCode = "13206001";
					}
				}
				else
				{
					resultCode = "13206999";
				}
				SetResult(resultCode, null);
			}
		}

		/// <summary>
		/// 金融機関名[20]を取得します。
		/// </summary>
		public string BankName
		{
			get
			{
				return properties.External.BankName;
			}
		}

		/// <summary>
		/// 金融機関サービス名[50]を取得します。
		/// </summary>
		public string BankServiceName
		{
			get
			{
				return properties.External.BankServiceName;
			}
		}

		/// <summary>
		/// 預金種目区分[1]を取得します。
		/// </summary>
		public System.Int16 NoType
		{
			get
			{
				return properties.External.NoType;
			}
		}

		/// <summary>
		/// 終了メッセージ[50]を取得します。
		/// </summary>
		public string EndingMessage
		{
			get
			{
				return properties.External.EndingMessage;
			}
		}

		/// <summary>
		/// 終了理由コード[3]を取得します。
		/// </summary>
		public string EndingReasonCode
		{
			get
			{
				return properties.External.EndingReasonCd;
			}
		}

		/// <summary>
		/// ファイル転送状態[1]を取得します。
		/// </summary>
		public System.Int16 FileDLStatus
		{
			get
			{
				return properties.External.FileDLStatus;
			}
		}

		/// <summary>
		/// 通信年月日[6]を取得します。
		/// </summary>
		public string TransactionDate
		{
			get
			{
				return properties.External.TransactionDate;
			}
		}

		/// <summary>
		/// 標準EBコンテンツコード [5]を取得、または設定します。
		/// </summary>
		public string ContentCode
		{
			get
			{
				return properties.External.ContentCd;
			}
			set
			{
				string resultCode = "00000000";
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					// This is the same rule EBConnectInitializer applies to the configured content
					// code: a value valid as either an Anser or a Zengin code is accepted.
					if (PropertyUtilities.IsValidAnserContentCd(value) || PropertyUtilities.IsValidZenginContentCd(value))
					{
						properties.External.ContentCd = value;
					}
					else
					{
						resultCode = "13207001";
					}
				}
				else
				{
					resultCode = "13207999";
				}
				SetResult(resultCode, null);
			}
		}

		/// <summary>
		/// 振込指定のある金融機関の口座種類[1]を取得します。
		/// </summary>
		public System.Int16 MultiTransferNoType
		{
			get
			{
				return properties.External.MultiTransferNoType;
			}
		}

		/// <summary>
		/// 委託者番号[12]を取得、または設定します。
		/// </summary>
		public string ConsignorNo
		{
			get
			{
				return properties.External.ConsignorNo;
			}
			set
			{
				string resultCode = "00000000";
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					// 末尾の空白を削除
					string mValue = null;
					if (value != null)
					{
						mValue = value.TrimEnd();
					}

					if (DataUtilities.IsValidDataLengthAndAttr(mValue, 2, 12, DataAttributeTypes.Number))
					{
						// Like the customer number, a consignor number clears the branch/account
						// pair and the other two numbers.
						properties.External.ConsignorNo = mValue;
						properties.External.BranchCd = null;
						properties.External.AccountNo = null;
						properties.External.CustomerNo = null;
						properties.External.TransferClientCd = null;
					}
					else
					{
						resultCode = "13208001";
					}
				}
				else
				{
					resultCode = "13208999";
				}
				SetResult(resultCode, null);
			}
		}

		/// <summary>
		/// 振込依頼人コード[12]を取得、または設定します。
		/// </summary>
		public string TransferClientCode
		{
			get
			{
				return properties.External.TransferClientCd;
			}
			set
			{
				string resultCode = "00000000";
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					// 末尾の空白を削除
					string mValue = null;
					if (value != null)
					{
						mValue = value.TrimEnd();
					}

					if (DataUtilities.IsValidDataLengthAndAttr(mValue, 2, 12, DataAttributeTypes.Number))
					{
						// A transfer-client code likewise clears the other four identifier fields.
						properties.External.TransferClientCd = mValue;
						properties.External.BranchCd = null;
						properties.External.AccountNo = null;
						properties.External.CustomerNo = null;
						properties.External.ConsignorNo = null;
					}
					else
					{
						resultCode = "13209001";
					}
				}
				else
				{
					resultCode = "13209999";
				}
				SetResult(resultCode, null);
			}
		}

		/// <summary>
		/// 異常応答の振込先案内（１）[70]を取得します。
		/// </summary>
		public string Guidance1
		{
			get
			{
				return properties.External.Guidance1;
			}
		}

		/// <summary>
		/// 異常応答の振込先案内（２）[70]を取得します。
		/// </summary>
		public string Guidance2
		{
			get
			{
				return properties.External.Guidance2;
			}
		}

		/// <summary>
		/// 口座番号変更資料イメージ[20]を取得します。
		/// </summary>
		public string AccountChange
		{
			get
			{
				return properties.External.AccountChange;
			}
		}

		/// <summary>
		/// 受取人情報の口座番号変更資料イメージ[20]を取得します。
		/// </summary>
		public string ToAccountChange
		{
			get
			{
				return properties.External.ToAccountChange;
			}
		}

		/// <summary>
		/// アクセスポイント番号[2]を取得、または設定します。
		/// </summary>
		public string AccessPointNo
		{
			get
			{
				return properties.External.AccessPointNo;
			}
			set
			{
				string resultCode = "00000000";
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					if (PropertyUtilities.IsValidAccessPointNo(value))
					{
						string mValue = null;
						// "00" is stored as null in Internal but kept as "00" in External; any
						// other accepted value is stored unchanged in both.
						if (!"00".Equals(value))
						{
							mValue = value;
						}
						properties.Internal.AccessPointNo = mValue;
						properties.External.AccessPointNo = value;
					}
					else
					{
						resultCode = "13210001";
					}
				}
				else
				{
					resultCode = "13210999";
				}
				SetResult(resultCode, null);
			}
		}

		/// <summary>
		/// ＰＲメッセージ[70]を取得します。
		/// </summary>
		public string PRMessage
		{
			get
			{
				return properties.External.PRMessage;
			}
		}

		/// <summary>
		/// アンサー取引区分[1]を取得・設定します。
		/// </summary>
		public System.Int16 AnserTransactionStatus
		{
			get
			{
				return properties.External.AnserTransactionStatus;
			}
			set
			{
				string resultCode = "00000000";
				if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
				{
					// Only 0 and 1 are accepted; for example, 2 or -1 reports 13211001 and leaves
					// the stored status unchanged.
					if (value == 0 || value == 1)
					{
						properties.External.AnserTransactionStatus	= value;
					}
					else
					{
						resultCode = "13211001";
					}
				}
				else
				{
					resultCode = "13211999";
				}
				SetResult(resultCode, null);
			}
		}
	}
}
