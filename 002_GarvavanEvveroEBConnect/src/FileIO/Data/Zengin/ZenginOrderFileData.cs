/*
 * Exposes the fields of a two-record order header that is held as raw bytes. The first record is
 * read at fixed offsets that run back to back from byte 0 to byte 90. Most of its fields are
 * decoded into strings through GetRecordPartAsString, while the file name and the file info come
 * back as copied byte slices through GetRecordPart. The second record supplies only the data file
 * name, which starts at byte 0 and whose length comes from
 * BlockDataUtilities.GetLengthToTerminator. Both helpers return null instead of throwing when the
 * record is null or too short for a field, and no property changes state, so the properties can be
 * read independently and in any order.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Zengin
{
    /// <summary>
    /// 全銀形式注文情報ファイルデータ
    /// </summary>
    internal class ZenginOrderFileData : IFileData
    {
        #region "定数"
        /// <summary>
        /// ファイルID開始位置
        /// </summary>
        private const int FILE_ID_START = 0;
        /// <summary>
        /// ファイルID長さ
        /// </summary>
        private const int FILE_ID_LENGTH = 2;
        /// <summary>
        /// 金融機関コード開始位置
        /// </summary>
        private const int BANK_CD_START = 2;
        /// <summary>
        /// 金融機関コード長さ
        /// </summary>
        private const int BANK_CD_LENGTH = 4;
        /// <summary>
        /// サービス区分開始位置
        /// </summary>
        private const int SERVICE_CD_START = 6;
        /// <summary>
        /// サービス区分長さ
        /// </summary>
        private const int SERVICE_CD_LENGTH = 4;
        /// <summary>
        /// レコード番号開始位置
        /// </summary>
        private const int REC_ID_START = 10;
        /// <summary>
        /// レコード番号長さ
        /// </summary>
        private const int REC_ID_LENGTH = 1;
        /// <summary>
        /// レコード長開始位置
        /// </summary>
        private const int REC_LENGTH_START = 11;
        /// <summary>
        /// レコード長長さ
        /// </summary>
        private const int REC_LENGTH_LENGTH = 5;
        /// <summary>
        /// ブロック数開始位置
        /// </summary>
        private const int BLOCK_START = 16;
        /// <summary>
        /// ブロック数長さ
        /// </summary>
        private const int BLOCK_LENGTH = 5;
        /// <summary>
        /// 拡張Z OS区使用開始位置
        /// </summary>
        private const int EXPANDZ_ORDER_USE_START = 21;
        /// <summary>
        /// 拡張Z OS区使用長さ
        /// </summary>
        private const int EXPANDZ_ORDER_USE_LENGTH = 1;
        /// <summary>
        /// ブロック長開始位置
        /// </summary>
        private const int BLOCK_LENGTH_START = 22;
        /// <summary>
        /// ブロック長長さ
        /// </summary>
        private const int BLOCK_LENGTH_LENGTH = 5;
        /// <summary>
        /// 圧縮ID開始位置
        /// </summary>
        private const int COMPRESS_ID_START = 27;
        /// <summary>
        /// 圧縮ID長さ
        /// </summary>
        private const int COMPRESS_ID_LENGTH = 1;
        /// <summary>
        /// プロトコル種別開始位置
        /// </summary>
        private const int PROTOCOL_TYPE_START = 28;
        /// <summary>
        /// プロトコル種別長さ
        /// </summary>
        private const int PROTOCOL_TYPE_LENGTH = 1;
        /// <summary>
        /// ファイル名開始位置
        /// </summary>
        private const int FILE_NAME_START = 29;
        /// <summary>
        /// ファイル名長さ
        /// </summary>
        private const int FILE_NAME_LENGTH = 12;
        /// <summary>
        /// ファイル付帯情報開始位置
        /// </summary>
        private const int FILE_INFO_START = 41;
        /// <summary>
        /// ファイル付帯情報長さ
        /// </summary>
        private const int FILE_INFO_LENGTH = 17;
        /// <summary>
        /// コミット種別開始位置
        /// </summary>
        private const int COMMIT_TYPE_START = 58;
        /// <summary>
        /// コミット種別長さ
        /// </summary>
        private const int COMMIT_TYPE_LENGTH = 1;
        /// <summary>
        /// 再送種別開始位置
        /// </summary>
        private const int RESEND_TYPE_START = 59;
        /// <summary>
        /// 再送種別長さ
        /// </summary>
        private const int RESEND_TYPE_LENGTH = 1;
        /// <summary>
        /// 再送開始点開始位置
        /// </summary>
        private const int RESEND_POINT_START = 60;
        /// <summary>
        /// 再送開始点長さ
        /// </summary>
        private const int RESEND_POINT_LENGTH = 5;
        /// <summary>
        /// リトライ種別開始位置
        /// </summary>
        private const int RETRY_TYPE_START = 65;
        /// <summary>
        /// リトライ種別長さ
        /// </summary>
        private const int RETRY_TYPE_LENGTH = 1;
        /// <summary>
        /// 送信レコード区切り開始位置
        /// </summary>
        private const int SEND_SEPARATER_START = 66;
        /// <summary>
        /// 送信レコード区切り長さ
        /// </summary>
        private const int SEND_SEPARATER_LENGTH = 1;
        /// <summary>
        /// 受信レコード区切り開始位置
        /// </summary>
        private const int RECEIVE_SEPARATER_START = 67;
        /// <summary>
        /// 受信レコード区切り長さ
        /// </summary>
        private const int RECEIVE_SEPARATER_LENGTH = 1;
        /// <summary>
        /// 送信ファイルEOF開始位置
        /// </summary>
        private const int SEND_FILE_EOF_START = 68;
        /// <summary>
        /// 送信ファイルEOF長さ
        /// </summary>
        private const int SEND_FILE_EOF_LENGTH = 1;
        /// <summary>
        /// 受信ファイルEOF開始位置
        /// </summary>
        private const int RECEIVE_FILE_EOF_START = 69;
        /// <summary>
        /// 受信ファイルEOF長さ
        /// </summary>
        private const int RECEIVE_FILE_EOF_LENGTH = 1;
        /// <summary>
        /// 受付番号開始位置
        /// </summary>
        private const int ACCEPT_ID_START = 70;
        /// <summary>
        /// 受付番号長さ
        /// </summary>
        private const int ACCEPT_ID_LENGTH = 20;
        /// <summary>
        /// データファイル名開始位置
        /// </summary>
        private const int DATA_FILE_NAME_START = 0;
        #endregion

        #region "フィールド"
        /// <summary>
        /// 1レコード目
        /// </summary>
        private byte[] firstRecord;

        /// <summary>
        /// 2レコード目
        /// </summary>
        private byte[] secondRecord;
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="firstRecord">1レコード目</param>
        /// <param name="secondRecord">2レコード目</param>
        public ZenginOrderFileData(byte[] firstRecord, byte[] secondRecord)
        {
            // The arrays are kept by reference, not copied, so changes the caller later makes to
            // them show up in every property read. The FirstRecord and SecondRecord getters copy
            // on the way out instead. A null first record makes every property that reads a
            // first-record field return null.
            this.firstRecord = firstRecord;
            this.secondRecord = secondRecord;
        }
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 1レコード目
        /// </summary>
        public byte[] FirstRecord
        {
            get
            {
                // A null record yields null rather than an empty array. Otherwise a fresh copy is
                // returned, so writing into the returned array never alters the stored bytes.
                byte[] ret = null;
                if (this.firstRecord != null)
                {
                    ret = new byte[this.firstRecord.Length];
                    this.firstRecord.CopyTo(ret, 0);
                }
                return ret;
            }
        }
        /// <summary>
        /// ファイルID
        /// </summary>
        public string FileId
        {
            get
            {
                // FileId covers bytes 0-1, and each later field starts where the previous one
                // ends: BankCd at 2 for 4 bytes, ServiceCd at 6, RecId at 10, and so on. Changing
                // one length therefore means shifting every later start constant.
                return GetRecordPartAsString(this.firstRecord, FILE_ID_START, FILE_ID_LENGTH);
            }
        }
        /// <summary>
        /// 金融機関コード
        /// </summary>
        public string BankCd
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, BANK_CD_START, BANK_CD_LENGTH);
            }
        }
        /// <summary>
        /// サービス区分
        /// </summary>
        public string ServiceCd
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, SERVICE_CD_START, SERVICE_CD_LENGTH);
            }
        }
        /// <summary>
        /// レコード番号
        /// </summary>
        public string RecId
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, REC_ID_START, REC_ID_LENGTH);
            }
        }
        /// <summary>
        /// レコード長
        /// </summary>
        public string RecLength
        {
            get
            {
                // Count and length fields such as this one are returned as decoded text, not
                // parsed into numbers, so leading zeros or spaces reach the caller unchanged.
                return GetRecordPartAsString(this.firstRecord, REC_LENGTH_START, REC_LENGTH_LENGTH);
            }
        }
        /// <summary>
        /// ブロック数
        /// </summary>
        public string Block
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, BLOCK_START, BLOCK_LENGTH);
            }
        }
        /// <summary>
        /// 拡張Z OS区使用
        /// </summary>
        public string ExpandZOrderUse
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, EXPANDZ_ORDER_USE_START, EXPANDZ_ORDER_USE_LENGTH);
            }
        }
        /// <summary>
        /// ブロック長
        /// </summary>
        public string BlockLength
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, BLOCK_LENGTH_START, BLOCK_LENGTH_LENGTH);
            }
        }
        /// <summary>
        /// 圧縮ID
        /// </summary>
        public string CompressId
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, COMPRESS_ID_START, COMPRESS_ID_LENGTH);
            }
        }
        /// <summary>
        /// プロトコル種別
        /// </summary>
        public string ProtocolType
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, PROTOCOL_TYPE_START, PROTOCOL_TYPE_LENGTH);
            }
        }
        /// <summary>
        /// ファイル名
        /// </summary>
        public byte[] FileName
        {
            get
            {
                // Unlike its neighbours, the 12-byte file name at offset 29 is returned as a
                // copied byte slice rather than as decoded text, which leaves decoding to the
                // caller. A first record shorter than 41 bytes gives null.
                return GetRecordPart(this.firstRecord, FILE_NAME_START, FILE_NAME_LENGTH);
            }
        }
        /// <summary>
        /// ファイル付帯情報
        /// </summary>
        public byte[] FileInfo
        {
            get
            {
                // File info spans bytes 41 to 57, so it needs a first record of at least 58 bytes.
                return GetRecordPart(this.firstRecord, FILE_INFO_START, FILE_INFO_LENGTH);
            }
        }
        /// <summary>
        /// コミット種別
        /// </summary>
        public string CommitType
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, COMMIT_TYPE_START, COMMIT_TYPE_LENGTH);
            }
        }
        /// <summary>
        /// 再送種別
        /// </summary>
        public string ResendType
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, RESEND_TYPE_START, RESEND_TYPE_LENGTH);
            }
        }
        /// <summary>
        /// 再送開始点
        /// </summary>
        public string ResendPoint
        {
            get
            {
                // With a 60-byte first record, CommitType (byte 58) and ResendType (byte 59) still
                // decode. This 5-byte field at 60 would need 65 bytes, so it returns null.
                return GetRecordPartAsString(this.firstRecord, RESEND_POINT_START, RESEND_POINT_LENGTH);
            }
        }
        /// <summary>
        /// リトライ種別
        /// </summary>
        public string RetryType
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, RETRY_TYPE_START, RETRY_TYPE_LENGTH);
            }
        }
        /// <summary>
        /// 送信レコード区切り
        /// </summary>
        public string SendRecordSeparater
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, SEND_SEPARATER_START, SEND_SEPARATER_LENGTH);
            }
        }
        /// <summary>
        /// 受信レコード区切り
        /// </summary>
        public string ReceiveRecordSeparater
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, RECEIVE_SEPARATER_START, RECEIVE_SEPARATER_LENGTH);
            }
        }
        /// <summary>
        /// 送信ファイルEOF
        /// </summary>
        public string SendFileEof
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, SEND_FILE_EOF_START, SEND_FILE_EOF_LENGTH);
            }
        }
        /// <summary>
        /// 受信ファイルEOF
        /// </summary>
        public string ReceiveFileEof
        {
            get
            {
                return GetRecordPartAsString(this.firstRecord, RECEIVE_FILE_EOF_START, RECEIVE_FILE_EOF_LENGTH);
            }
        }
        /// <summary>
        /// 受付番号
        /// </summary>
        public string AcceptId
        {
            get
            {
                // AcceptId is the last mapped field and ends at byte 90. A first record of 90
                // bytes or more therefore makes every first-record field property non-null.
                return GetRecordPartAsString(this.firstRecord, ACCEPT_ID_START, ACCEPT_ID_LENGTH);
            }
        }
        /// <summary>
        /// 2レコード目
        /// </summary>
        public byte[] SecondRecord
        {
            get
            {
                // Uses the same copy rule as FirstRecord: null stays null, and otherwise the
                // caller receives an array of its own.
                byte[] ret = null;
                if (this.secondRecord != null)
                {
                    ret = new byte[this.secondRecord.Length];
                    this.secondRecord.CopyTo(ret, 0);
                }
                return ret;
            }
        }
        /// <summary>
        /// データファイル名
        /// </summary>
        public string DataFileName
        {
            get
            {
                // This field has no fixed length. BlockDataUtilities.GetLengthToTerminator
                // measures it from offset 0 of the second record, and that length then bounds the
                // decode.
                int length = BlockDataUtilities.GetLengthToTerminator(this.secondRecord, DATA_FILE_NAME_START);
                // GetRecordPartAsString still applies its bounds check, so if the measured length
                // reaches past the end of the array, the result is null.
                string ret = GetRecordPartAsString(this.secondRecord, DATA_FILE_NAME_START, length);
                return ret;
            }
        }
        #endregion


        #region "メソッド"
        /// <summary>
        /// レコードの一部を取得する。
        /// </summary>
        /// <param name="target">レコード</param>
        /// <param name="startIndex">開始位置</param>
        /// <param name="length">長さ</param>
        /// <returns>取得結果</returns>
        private byte[] GetRecordPart(byte[] target, int startIndex, int length)
        {
            byte[] ret = null;
            // A field that would run past the end is treated as missing and gives null, so
            // Array.Copy is never asked to read beyond the array. For FileName, 29 + 12 = 41 must
            // be no more than target.Length. startIndex itself is not range-checked, and every
            // caller here passes one of the non-negative constants above.
            if (target != null && startIndex + length <= target.Length)
            {
                ret = new byte[length];
                // Copying into a new array means the returned slice never shares storage with the
                // stored record.
                Array.Copy(target, startIndex, ret, 0, ret.Length);
            }
            return ret;
        }
        /// <summary>
        /// レコードの一部を文字列で取得する。
        /// </summary>
        /// <param name="target">レコード</param>
        /// <param name="startIndex">開始位置</param>
        /// <param name="length">長さ</param>
        /// <returns>取得結果</returns>
        private string GetRecordPartAsString(byte[] target, int startIndex, int length)
        {
            string ret = null;
            if (target != null && startIndex + length <= target.Length)
            {
                // The same bounds rule as GetRecordPart applies. length counts bytes, not
                // characters, so a field holding multibyte characters decodes to fewer characters
                // than its byte length. Trailing padding bytes are decoded and kept as they are,
                // not trimmed.
                ret = CommonConstants.ENCODING_SHIFT_JIS.GetString(target, startIndex, length);
            }
            return ret;
        }
        #endregion
    }
}
