/*
 * Wraps a fixed-layout TCB byte block, decoding its fields as Shift_JIS text or raw bytes and
 * writing result fields back into it. The fixed fields fill offsets 0 to 47, and the input file
 * search path starts at offset 48 and runs to a terminator. Writes go to a private working copy
 * and also to the array passed to the constructor. The result code and message are kept outside
 * the block. SetResultValues, GetCurrent and Lock/Unlock share one per-instance monitor, and
 * SetResultValuesWithoutLock relies on the caller already holding it.
 */
using System;
using System.Threading;
using System.Text;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.Common
{
    /// <summary>
    /// TCB を表すデータブロックインスタンスです。
    /// </summary>
    internal class TcbData : IBlockData
    {
        /// <summary>
        /// Field layout as offset plus length: function ID 0+2, to-center code 2+7, center code
        /// 9+7, transmission password 16+6, file access key 22+6, status action 28+1, status
        /// condition 29+2, status error 31+2, record count 33+8, text count 41+5, exception result
        /// code 46+2.
        /// </summary>
        private const int BLK_FUNCTION_ID_ST_IDX = 0;

        private const int BLK_FUNCTION_ID_LENGTH = 2;

        private const int BLK_TO_CENTER_CD_ST_IDX = 2;

        private const int BLK_TO_CENTER_CD_LENGTH = 7;

        private const int BLK_CENTER_CD_ST_IDX = 9;

        private const int BLK_CENTER_CD_LENGTH = 7;

        private const int BLK_TRANSMISSION_PWD_ST_IDX = 16;

        private const int BLK_TRANSMISSION_PWD_LENGTH = 6;

        private const int BLK_FILE_ACCESS_KEY_ST_IDX = 22;

        private const int BLK_FILE_ACCESS_KEY_LENGTH = 6;

        private const int BLK_STATUS_ACTION_ST_IDX = 28;

        private const int BLK_STATUS_ACTION_LENGTH = 1;

        private const int BLK_STATUS_CONDITION_ST_IDX = 29;

        private const int BLK_STATUS_CONDITION_LENGTH = 2;

        private const int BLK_STATUS_ERROR_ST_IDX = 31;

        private const int BLK_STATUS_ERROR_LENGTH = 2;
        
        private const int BLK_RECORD_COUNT_ST_IDX = 33;

        private const int BLK_RECORD_COUNT_LENGTH = 8;
        
        private const int BLK_TEXT_COUNT_ST_IDX = 41;

        private const int BLK_TEXT_COUNT_LENGTH = 5;
        
        private const int BLK_EX_RESULT_CD_ST_IDX = 46;

        private const int BLK_EX_RESULT_CD_LENGTH = 2;

        /// <summary>
        /// The variable-length path begins right after the last fixed field (46 + 2 = 48).
        /// </summary>
        private const int BLK_INP_FILE_SCH_PATH_ST_IDX = 48;

        /// <summary>
        /// Equals the end of the fixed fields, so every fixed-offset read and write stays inside
        /// any block the constructor accepts.
        /// </summary>
        private const int BLK_MIN_LENGTH = 48;

        /// <summary>
        /// Pad character for the two numeric count fields.
        /// </summary>
        private const string ZERO_PAD = "0";

        private static readonly Encoding ENCODING = CommonConstants.ENCODING_SHIFT_JIS;

        /// <summary>
        /// The caller's own array, not a copy; every result write is mirrored into it.
        /// </summary>
        private byte[] originalBlock;
        
        /// <summary>
        /// Working copy that every getter reads and every result write updates first.
        /// </summary>
        private byte[] currentBlock;

        /// <summary>
        /// This field and resultMessage are held outside the block and are carried over by
        /// GetCurrent.
        /// </summary>
        private string resultCd;

        private string resultMessage;

        /// <summary>
        /// One monitor per instance, so separate TCB instances never block each other.
        /// </summary>
        private object lockObj;

        /// <summary>
        /// 指定したブロックデータを使用して本クラスを初期化します。
        /// </summary>
        /// <param name="block">データブロック。</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="block"/> が null の場合。
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="block" /> の長さが限界値 <paramref name="BLK_MIN_LENGTH"/> 未満の場合。
        /// </exception>
        public TcbData(byte[] block)
        {
            if (block == null)
            {
                throw new ArgumentNullException();
            }
            if (block.Length < BLK_MIN_LENGTH)
            {
                throw new ArgumentOutOfRangeException();
            }
            // Keeping the reference means later writes from SetBlockPart are visible to anyone
            // still holding the passed array.
            this.originalBlock = block;
            // The working copy has the same length, so every offset is valid in both arrays.
            this.currentBlock = new byte[this.originalBlock.Length];
            this.originalBlock.CopyTo(this.currentBlock, 0);
            this.lockObj = new object();
        }

        /// <summary>
        /// 保持している TCB を返却します。
        /// </summary>
        public byte[] Block
        {
            get
            {
                // Returns a copy so a caller cannot change the working block directly.
                byte[] blk = new byte[this.currentBlock.Length];
                this.currentBlock.CopyTo(blk, 0);
                return blk;
            }
        }
        /// <summary>
        /// 機能IDを返却します。
        /// </summary>
        public string FunctionID
        {
            get
            {
                // Text fields are decoded from the working copy, including any padding bytes
                // inside the field.
                return GetBlockPart(BLK_FUNCTION_ID_ST_IDX, BLK_FUNCTION_ID_LENGTH);
            }
        }

        /// <summary>
        /// 本支社コードを返却します。
        /// </summary>
        public byte[] ToCenterCd
        {
            get
            {
                // Byte fields are returned as raw copies without any decoding.
                byte[] value = new byte[BLK_TO_CENTER_CD_LENGTH];
                Array.Copy(this.currentBlock, BLK_TO_CENTER_CD_ST_IDX,
                    value, 0, value.Length);
                return value;
            }
        }

        /// <summary>
        /// 差出人コードを返却します。
        /// </summary>
        public byte[] CenterCd
        {
            get
            {
                byte[] value = new byte[BLK_CENTER_CD_LENGTH];
                Array.Copy(this.currentBlock, BLK_CENTER_CD_ST_IDX,
                    value, 0, value.Length);
                return value;
            }
        }
        
        /// <summary>
        /// 通信用パスワードを返却します。
        /// </summary>
        public byte[] TransmissionPwd
        {
            get
            {
                byte[] value = new byte[BLK_TRANSMISSION_PWD_LENGTH];
                Array.Copy(this.currentBlock, BLK_TRANSMISSION_PWD_ST_IDX,
                    value, 0, value.Length);
                return value;
            }
        }

        /// <summary>
        /// ファイルアクセスキーを返却します。
        /// </summary>
        public byte[] FileAccessKey
        {
            get
            {
                byte[] value = new byte[BLK_FILE_ACCESS_KEY_LENGTH];
                Array.Copy(this.currentBlock, BLK_FILE_ACCESS_KEY_ST_IDX,
                    value, 0, value.Length);
                return value;
            }
        }

        /// <summary>
        /// ステータス・アクション区分を返却します。
        /// </summary>
        public string StatusAction
        {
            get
            {
                return GetBlockPart(BLK_STATUS_ACTION_ST_IDX, BLK_STATUS_ACTION_LENGTH);
            }
        }

        /// <summary>
        /// ステータス・コンディションを返却します。
        /// </summary>
        public string StatusCondition
        {
            get
            {
                return GetBlockPart(BLK_STATUS_CONDITION_ST_IDX, BLK_STATUS_CONDITION_LENGTH);
            }
        }

        /// <summary>
        /// ステータス・エラーを返却します。
        /// </summary>
        public string StatusError
        {
            get
            {
                return GetBlockPart(BLK_STATUS_ERROR_ST_IDX, BLK_STATUS_ERROR_LENGTH);
            }
        }

        /// <summary>
        /// 処理件数を返却します。
        /// </summary>
        public string RecordCount
        {
            get
            {
                return GetBlockPart(BLK_RECORD_COUNT_ST_IDX, BLK_RECORD_COUNT_LENGTH);
            }
        }

        /// <summary>
        /// テキスト件数を返却します。
        /// </summary>
        public string TextCount
        {
            get
            {
                return GetBlockPart(BLK_TEXT_COUNT_ST_IDX, BLK_TEXT_COUNT_LENGTH);
            }
        }

        /// <summary>
        /// 例外リザルトコードを返却します。
        /// </summary>
        public string ExceptionResultCd
        {
            get
            {
                return GetBlockPart(BLK_EX_RESULT_CD_ST_IDX, BLK_EX_RESULT_CD_LENGTH);
            }
        }

        /// <summary>
        /// 入力ファイル検索パスを返却します。
        /// </summary>
        public string InputFileSearchPath
        {
            get
            {
                // The length comes from scanning for a terminator from offset 48, so it varies
                // from block to block.
                int length = BlockDataUtilities.GetLengthToTerminator(
                                                    this.currentBlock, BLK_INP_FILE_SCH_PATH_ST_IDX);
                string value = GetBlockPart(BLK_INP_FILE_SCH_PATH_ST_IDX, length);
                return value;
            }
        }
        
        /// <summary>
        /// 結果TCBのリザルトコードを返却します。
        /// </summary>
        public string ResultCd
        {
            get
            {
                return this.resultCd;
            }
            set
            {
                this.resultCd = value;
            }
        }

        /// <summary>
        /// 結果TCBのリザルトメッセージを返却します。
        /// </summary>
        public string ResultMessage
        {
            get
            {
                return this.resultMessage;
            }
            set
            {
                this.resultMessage = value;
            }
        }


        /// <summary>
        /// 指定した値をもとに返却用TCBの項目を同期して設定します。
        /// </summary>
        /// <param name="statusAction">
        /// ステータス・アクション区分(1byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        /// <param name="statusCondition">
        /// ステータス・コンディション(2byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        /// <param name="statusError">
        /// ステータス・エラー(2byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        /// <param name="recordCount">
        /// 処理件数(8byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        /// <param name="textCount">
        /// テキスト件数(5byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        /// <param name="exceptionResultCd">
        /// 例外リザルトコード(2byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        public void SetResultValues(string statusAction, string statusCondition,
                        string statusError, string recordCount, string textCount, string exceptionResultCd)
        {
            // lockFlag becomes true only once the monitor is held, so the finally block releases
            // only a lock this call took.
            bool lockFlag = false;
            try
            {
                // The monitor is reentrant, so this also works when the same thread already holds
                // it through Lock.
                Monitor.Enter(this.lockObj, ref lockFlag);
                this.SetResultBlockValues(statusAction, statusCondition,
                    statusError, recordCount, textCount, exceptionResultCd);
            }
            finally
            {
                if (lockFlag)
                {
                    Monitor.Exit(this.lockObj);
                }
            }
        }

        /// <summary>
        /// 指定した値をもとに返却用TCBの項目を同期して設定します。
        /// このクラスのロック取得は行わないので、他のメソッドの中で呼ぶことを前提とします。
        /// </summary>
        /// <param name="statusAction">
        /// ステータス・アクション区分(1byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        /// <param name="statusCondition">
        /// ステータス・コンディション(2byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        /// <param name="statusError">
        /// ステータス・エラー(2byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        /// <param name="recordCount">
        /// 処理件数(8byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        /// <param name="textCount">
        /// テキスト件数(5byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        /// <param name="exceptionResultCd">
        /// 例外リザルトコード(2byte)。
        /// 変更の必要がない場合は, null。
        /// </param>
        public void SetResultValuesWithoutLock(string statusAction, string statusCondition,
                        string statusError, string recordCount, string textCount, string exceptionResultCd)
        {
            // Takes no lock. The caller is expected to hold this instance's monitor, for example
            // between Lock and Unlock, so the update stays atomic with respect to GetCurrent.
            this.SetResultBlockValues(statusAction, statusCondition,
                statusError, recordCount, textCount, exceptionResultCd);
        }
        
        /// <summary>
        /// 本クラスのインスタンスロック取得したうえで
        /// 現在のデータを保持する本クラスのインスタンスを返却します。
        /// </summary>
        /// <returns>現在のデータを保持する本クラスのインスタンス。</returns>
        public TcbData GetCurrent()
        {
            // Copies the block and result fields under the monitor, so the snapshot never shows a
            // half-applied SetResultValues. The copied array becomes the new instance's original
            // block, so writes to the snapshot never reach this instance or the caller's array.
            TcbData current = null;
            bool lockFlag = false;
            try
            {
                Monitor.Enter(this.lockObj, ref lockFlag);                
                byte[] block = new byte[this.currentBlock.Length];                
                this.currentBlock.CopyTo(block, 0);
                current = new TcbData(block);
                // The result code and message are not part of the block, so they are copied
                // separately.
                current.ResultCd = this.resultCd;
                current.ResultMessage = this.resultMessage;                
            }
            finally
            {
                if (lockFlag)
                {
                    Monitor.Exit(this.lockObj);
                }
            }
            return current;
        }
        
        /// <summary>
        /// 本クラスのインスタンスのロックを取得します。
        /// </summary>
        public void Lock()
        {
            // Must be paired with Unlock on the same thread. Monitor.Exit from a thread that does
            // not hold the lock throws SynchronizationLockException.
            Monitor.Enter(this.lockObj);
        }

        /// <summary>
        /// 本クラスのインスタンスのロックを解除します。
        /// </summary>
        public void Unlock()
        {
            Monitor.Exit(this.lockObj);
        }

        private void SetResultBlockValues(string statusAction, string statusCondition,
            string statusError, string recordCount, string textCount, string exceptionResultCd)
        {
            // A null argument leaves that field's bytes as they are.
            if (statusAction != null)
            {
                SetBlockPart(statusAction, BLK_STATUS_ACTION_ST_IDX, BLK_STATUS_ACTION_LENGTH);
            }
            if (statusCondition != null)
            {
                // Fields other than the counts are not padded: a 1-byte value for this 2-byte
                // field overwrites only its first byte.
                SetBlockPart(statusCondition,
                    BLK_STATUS_CONDITION_ST_IDX, BLK_STATUS_CONDITION_LENGTH);
            }
            if (statusError != null)
            {
                SetBlockPart(statusError, BLK_STATUS_ERROR_ST_IDX, BLK_STATUS_ERROR_LENGTH);
            }
            if (recordCount != null)
            {
                // Pads on the left with '0' to the field width, so "12" becomes "00000012". A
                // longer value is not shortened here; SetBlockPart keeps only its first 8 bytes,
                // so "123456789" is stored as "12345678".
                recordCount = recordCount.PadLeft(BLK_RECORD_COUNT_LENGTH, char.Parse(ZERO_PAD));
                SetBlockPart(recordCount, BLK_RECORD_COUNT_ST_IDX, BLK_RECORD_COUNT_LENGTH);
            }
            if (textCount != null)
            {
                // Same padding for the 5-byte text count, so "7" becomes "00007".
                textCount = textCount.PadLeft(BLK_TEXT_COUNT_LENGTH, char.Parse(ZERO_PAD));
                SetBlockPart(textCount, BLK_TEXT_COUNT_ST_IDX, BLK_TEXT_COUNT_LENGTH);
            }
            if (exceptionResultCd != null)
            {
                SetBlockPart(exceptionResultCd, BLK_EX_RESULT_CD_ST_IDX, BLK_EX_RESULT_CD_LENGTH);
            }
        }

        private void SetBlockPart(string val, int startIndex, int length)
        {
            // The buffer is zero-filled, but only the copied bytes are written onward. Its zero
            // tail never reaches the block, and a short value leaves the rest of the field
            // unchanged.
            byte[] blockPart = new byte[length];
            byte[] vBytesSjis = ENCODING.GetBytes(val);
            // Copies at most length bytes. For example, "AB" into a 2-byte field copies 2 bytes,
            // while "A" copies 1.
            int vBytesSjisLength = (length <= vBytesSjis.Length) ? length : vBytesSjis.Length;
            Array.Copy(vBytesSjis, 0, blockPart, 0, vBytesSjisLength);
            Array.Copy(blockPart, 0, this.currentBlock, startIndex, vBytesSjisLength);
            // Mirrors the same bytes into the original block, so the caller's array keeps in step
            // with the working copy for every written field.
            Array.Copy(this.currentBlock, startIndex, this.originalBlock, startIndex, vBytesSjisLength);
        }

        private string GetBlockPart(int startIndex, int length)
        {
            // Decodes the bytes as they are, with no trimming of padding or spaces.
            string value = ENCODING.GetString(this.currentBlock, startIndex, length);
            
            return value;
        }
    }
}
