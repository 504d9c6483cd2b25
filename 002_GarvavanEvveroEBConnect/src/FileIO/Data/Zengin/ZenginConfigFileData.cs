/*
 * Holds the two raw byte records of the Zengin configuration file and decodes fixed-position
 * fields from them when asked. The first record is cut by the offset and length constants into the
 * file identifier, the connection phone number and the connection address. The second record
 * yields the output file path, whose length comes from BlockDataUtilities.GetLengthToTerminator.
 * Every decoded field goes through GetRecordPartAsString, which uses Shift_JIS and returns null
 * when the record is null or too short. The raw records are exposed only as copies.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Zengin
{
    /// <summary>
    /// 全銀用設定値ファイルの実データ部を格納するクラス
    /// </summary>
    internal class ZenginConfigFileData : IFileData
    {
        /// <summary>
        /// ファイル識別子開始位置
        /// </summary>
        private const int FILE_ID_START = 0;

        /// <summary>
        /// ファイル識別子文字数
        /// </summary>
        private const int FILE_ID_LENGTH = 2;

        /// <summary>
        /// 接続先情報開始位置（参加金融機関接続先電話番号）
        /// </summary>
        private const int ACCESSPOINT_TEL_START = 2;

        /// <summary>
        /// 参加金融機関接続先電話番号文字数
        /// </summary>
        private const int ACCESSPOINT_TEL_LENGTH = 11;

        /// <summary>
        /// 参加金融機関接続先アドレス開始位置
        /// </summary>
        private const int ACCESSPOINT_ADDRESS_START = 13;

        /// <summary>
        /// 参加金融機関接続先アドレス文字数
        /// </summary>
        private const int ACCESSPOINT_ADDRESS_LENGTH = 128;

        /// <summary>
        /// 作成ファイルコード -> 出力ファイルパス 開始位置
        /// </summary>
        private const int OUTPUT_FILE_PATH_START = 0;

        /// <summary>
        /// 銀行伝設定値ファイル1レコード目情報
        /// </summary>
        private byte[] firstRecord;

        /// <summary>
        /// 銀行伝設定値ファイル2レコード目情報
        /// </summary>
        private byte[] secondRecord;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="firstRecord">1:データ</param>
        /// <param name="secondRecord">2:データ</param>
        public ZenginConfigFileData(byte[] firstRecord, byte[] secondRecord)
        {
            // Both records are stored as passed, without copying. The decoding getters read these
            // fields directly, while FirstRecord and SecondRecord hand out copies.
            this.firstRecord = firstRecord;
            this.secondRecord = secondRecord;
        }

        /// <summary>
        /// 設定値ファイル1レコード目情報へのアクセスアクセッサ
        /// </summary>
        public byte[] FirstRecord
        {
            get
            {
                byte[] firstRec = null;
                if (this.firstRecord != null)
                {
                    firstRec = new byte[this.firstRecord.Length];
                    this.firstRecord.CopyTo(firstRec, 0);
                }

                return (firstRec);
            }
        }

        /// <summary>
        /// ファイル識別子アクセサ
        /// </summary>
        public string FileId
        {
            get
            {
                // Reads bytes 0 and 1 of the first record as the file identifier.
                return GetRecordPartAsString(firstRecord,
                    ZenginConfigFileData.FILE_ID_START,
                    ZenginConfigFileData.FILE_ID_LENGTH);
            }
        }

        /// <summary>
        /// 参加金融機関接続先電話番号アクセサ
        /// </summary>
        public string AccessPointTel
        {
            get
            {
                // Reads bytes 2 to 12 (11 bytes), starting right where the identifier ends.
                return GetRecordPartAsString(firstRecord, 
                    ZenginConfigFileData.ACCESSPOINT_TEL_START,
                    ZenginConfigFileData.ACCESSPOINT_TEL_LENGTH);
            }
        }

        /// <summary>
        /// 参加金融機関接続先アドレスアクセサ
        /// </summary>
        public string AccessPointAddress
        {
            get
            {
                // Reads bytes 13 to 140 (128 bytes), so the first record must be at least 141
                // bytes long. For example, with a 100-byte record this returns null, while
                // AccessPointTel, which needs only 13 bytes, still returns a value.
                return GetRecordPartAsString(firstRecord, 
                    ZenginConfigFileData.ACCESSPOINT_ADDRESS_START,
                    ZenginConfigFileData.ACCESSPOINT_ADDRESS_LENGTH);
            }
        }

        /// <summary>
        /// 設定値ファイル2レコード目情報へのアクセスアクセッサ
        /// </summary>
        public byte[] SecondRecord
        {
            get
            {
                byte[] secondRec = null;
                if (this.secondRecord != null )
                {
                    secondRec = new byte[this.secondRecord.Length];
                    this.secondRecord.CopyTo(secondRec, 0);
                }

                return (secondRec);
            }
        }

        /// <summary>
        /// 出力ファイルパスアクセサ
        /// </summary>
        public string OutputFilePath
        {
            get
            {
                // The path starts at offset 0 and runs for as many bytes as GetLengthToTerminator
                // reports, instead of the fixed widths used for the first record's fields.
                int outputFilePathLength = BlockDataUtilities.GetLengthToTerminator(this.secondRecord, ZenginConfigFileData.OUTPUT_FILE_PATH_START);
                string outputFileName = GetRecordPartAsString(this.secondRecord,
                    ZenginConfigFileData.OUTPUT_FILE_PATH_START,
                    outputFilePathLength);

                return (outputFileName);
            }
        }

        /// <summary>
        /// 格納したファイルレコードの指定パート(指定開始位置から指定した文字数)をstring形式で返す。
        /// パートの末尾の空白は削除される。
        /// </summary>
        /// <param name="target">対象レコード</param>
        /// <param name="startIndex">指定した開始位置</param>
        /// <param name="length">取得する文字数</param>
        /// <returns>指定パートをstring形式で返したもの</returns>
        private string GetRecordPartAsString(byte[] target, int startIndex, int length)
        {
            string partAsString = null;
            
            // The part must end within the record. For example, start 13 plus length 128 needs
            // Length of at least 141. A failed check or a null record yields null rather than an
            // exception. Start and length count bytes, not characters, because they are passed
            // straight to GetString.
            if ((target != null) && (startIndex + length <= target.Length))
            {
                partAsString = CommonConstants.ENCODING_SHIFT_JIS.GetString(target, startIndex, length);
                // Trim removes ASCII spaces from both ends of the decoded part; other characters,
                // such as full-width spaces, are kept.
                partAsString = partAsString.Trim(new char[] { ' ' });
            }

            return (partAsString);
        }
    }
}
