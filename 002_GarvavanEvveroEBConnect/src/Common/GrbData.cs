using System;
using System.Text;
using System.Threading;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.Common
{
    /**
     * <summary>
     * Interface Block Data Class
     * </summary>
     */
    internal class GrbData : IBlockData
    {
        /* -------------- Define start and length of block -------------- */
        private const int BLK_FUNCTION_ID_ST_IDX = 0;
        /// <summary>
        /// The offsets run one after another: 0+2=2, 2+26=28, 28+4=32, and so on up to 52+8=60.
        /// </summary>
        private const int BLK_FUNCTION_ID_LENGTH = 2;

        private const int BLK_BLOCK_INFO_ST_IDX = 2;
        private const int BLK_BLOCK_INFO_LENGTH = 26;

        private const int BLK_TIMER_ST_IDX = 28;
        private const int BLK_TIMER_LENGTH = 4;

        private const int BLK_STATUS_ACTION_ST_IDX = 32;
        private const int BLK_STATUS_ACTION_LENGTH = 1;

        private const int BLK_STATUS_CONDITION_ST_IDX = 33;
        private const int BLK_STATUS_CONDITION_LENGTH = 2;

        private const int BLK_STATUS_ERROR_ST_IDX = 35;
        private const int BLK_STATUS_ERROR_LENGTH = 2;

        private const int BLK_RECORD_COUNT_ST_IDX = 37;
        private const int BLK_RECORD_COUNT_LENGTH = 8;

        private const int BLK_TEXT_COUNT_ST_IDX = 45;
        private const int BLK_TEXT_COUNT_LENGTH = 5;
        private const int BLK_EX_RESULT_CD_ST_IDX = 50;
        private const int BLK_EX_RESULT_CD_LENGTH = 2;

        private const int BLK_GR_RESULT_CD_ST_IDX = 52;
        private const int BLK_GR_RESULT_CD_LENGTH = 8;

        /// <summary>
        /// The search path begins where the fixed header ends. It runs up to a terminator byte.
        /// </summary>
        private const int BLK_INP_FILE_SCH_PATH_ST_IDX = 60;

        /* -------------- Block Data Consistency System -------------- */
        private const int BLK_MIN_LENGTH = 60;
        private const string ZERO_PAD = "0";

        /**
         * <summary>
         * Block Character Encoding
         * </summary>
         */
        private readonly static Encoding ENCODING = CommonConstants.ENCODING_SHIFT_JIS;

        private byte[] originalBlock;
        private byte[] currentBlock;

        private string resultCd;
        private string resultMessage;
        private string gettingResultMsg;

        /**
         * <summary>
         * Result setting lock object
         * </summary>
         */
        private object lockObj;


        /* ===========================================================================
         * Constructor /Destructor
         * Method:     <<Constructor>> GrbData
         * Class:      GrbData
         * Param:      Byte[] block
         * Description:Constructor
         * ===========================================================================
         */
        public GrbData(byte[] block)
        {
            if (block == null)
            {
                throw new ArgumentNullException();
            }
            if (block.Length < BLK_MIN_LENGTH)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The caller's array is kept as originalBlock. Writes in SetBlockPart also reach that
            // array.
            this.originalBlock = block;
            // currentBlock is a private copy. All reads come from it.
            this.currentBlock = new byte[this.originalBlock.Length];
            this.originalBlock.CopyTo(this.currentBlock, 0);
            this.lockObj = new Object();
        }

        /* ===========================================================================
         * Property
         * ===========================================================================
         */
        /**
         * <summary>
         * Block value
         * </summary>
         */
        public byte[] Block
        {
            get
            {
                // The copy is returned so that callers cannot change currentBlock.
                byte[] tmp = new byte[this.currentBlock.Length];
                this.currentBlock.CopyTo(tmp, 0);
                return tmp;
            }
        }

        /**
         * <summary>
         * Function ID
         * </summary>
         */
        public string FunctionID
        {
            get
            {
                return GetBlockPart(BLK_FUNCTION_ID_ST_IDX, BLK_FUNCTION_ID_LENGTH);
            }
        }

        /**
         * <summary>
         * Block information
         * </summary>
         */
        public string BlockInfo
        {
            get
            {
                return GetBlockPart(BLK_BLOCK_INFO_ST_IDX, BLK_BLOCK_INFO_LENGTH);
            }
        }

        /**
         * <summary>
         * Timer
         * </summary>
         */
        public string Timer
        {
            get
            {
                return GetBlockPart(BLK_TIMER_ST_IDX, BLK_TIMER_LENGTH);
            }
        }

        /**
         * <summary>
         * Status processing classification
         * </summary>
         */
        public string StatusAction
        {
            get
            {
                return GetBlockPart(BLK_STATUS_ACTION_ST_IDX, BLK_STATUS_ACTION_LENGTH);
            }
        }

        /**
         * <summary>
         * Status classification
         * </summary>
         */
        public string StatusCondition
        {
            get
            {
                return GetBlockPart(BLK_STATUS_CONDITION_ST_IDX, BLK_STATUS_CONDITION_LENGTH);
            }
        }

        /**
         * <summary>
         * Status information
         * </summary>
         */
        public string StatusError
        {
            get
            {
                return GetBlockPart(BLK_STATUS_ERROR_ST_IDX, BLK_STATUS_ERROR_LENGTH);
            }
        }


        /**
         * <summary>
         * Single transfer - Number of data successful
         * Batch transfer - Number of data new
         * Number of ticket data
         * </summary>
         */
        public string RecordCount
        {
            get
            {
                return GetBlockPart(BLK_RECORD_COUNT_ST_IDX, BLK_RECORD_COUNT_LENGTH);
            }
        }


        /**
         * <summary>
         * Comment column length
         * </summary>
         */
        public string TextCount
        {
            get
            {
                return GetBlockPart(BLK_TEXT_COUNT_ST_IDX, BLK_TEXT_COUNT_LENGTH);
            }
        }

        /**
         * <summary>
         * Various result codes of Ansa EBwith
         * </summary>
         */
        public string ExceptionResultCd
        {
            get
            {
                return GetBlockPart(BLK_EX_RESULT_CD_ST_IDX, BLK_EX_RESULT_CD_LENGTH);
            }
        }

        /**
         * <summary>
         * Result code acquired from Zengin EB with
         * </summary>
         */
        public string GettingResultCd
        {
            get
            {
                return GetBlockPart(BLK_GR_RESULT_CD_ST_IDX, BLK_GR_RESULT_CD_LENGTH);
            }
        }

        /**
         * <summary>
         * Path to search for input file
         * </summary>
         */
        public string InputFileSearchPath
        {
            get
            {
                // The length is counted from byte 60 up to the terminator, so the path's size can
                // vary.
                int length = BlockDataUtilities.GetLengthToTerminator(this.currentBlock, BLK_INP_FILE_SCH_PATH_ST_IDX);
                string tmp = GetBlockPart(BLK_INP_FILE_SCH_PATH_ST_IDX, length);
                return tmp;
            }
        }


        /**
         * <summary>
         * Result code
         * </summary>
         */
        public string ResultCd { get { return this.resultCd; } set { this.resultCd = value; } }

        /**
         * <summary>
         * Result message
         * </summary>
         */
        public string ResultMessage { get { return this.resultMessage; } set { this.resultMessage = value; } }

        /**
         * <summary>
         * Retrieved result message
         * </summary>
         */
        public string GettingResultMsg { get { return this.gettingResultMsg; } set { this.gettingResultMsg = value; } }

        /* ===========================================================================
         * Method one
         * Method:      SetResultValues
         * Class:       GrbData
         * Param:       String          statusAction
         * Param:       String          statusCondition
         * Param:       String          statusError
         * Param:       String          recordCount
         * Param:       String          textCount
         * Param:       String          exceptionResultCd
         * Return Type: void
         * Accesslevel: public
         * Description: Set result value of GRB
         * ===========================================================================
         */
        public void SetResultValues(string statusAction, string statusCondition, string statusError, string recordCount, string textCount, string exceptionResultCd)
        {
            lock (this.lockObj)
            {
                // Passing null for gettingResultCd leaves that field as it is.
                SetResultBlockValues(statusAction, statusCondition, statusError, recordCount, textCount, exceptionResultCd, null);
            }
        }

        /* ===========================================================================
        * Method one
        * Method:      SetResultValuesWithoutLock
        * Class:       GrbData
        * Param:       String          statusAction
        * Param:       String          statusCondition
        * Param:       String          statusError
        * Param:       String          recordCount
        * Param:       String          textCount
        * Param:       String          exceptionResultCd
        * Return Type: void
        * Accesslevel: public
        * Description: Set result value of GRB
        * ===========================================================================
        */
        public void SetResultValuesWithoutLock(string statusAction, string statusCondition, string statusError, string recordCount, string textCount, string exceptionResultCd)
        {
            // The caller must hold the lock by calling Lock and Unlock when other threads can
            // reach this block.
            SetResultBlockValues(statusAction, statusCondition, statusError, recordCount, textCount, exceptionResultCd, null);
        }

        /* ===========================================================================
        * Method two
        * Method:      SetResultValues
        * Class:       GrbData
        * Param:       String          statusAction
        * Param:       String          statusCondition
        * Param:       String          statusError
        * Param:       String          recordCount
        * Param:       String          textCount
        * Param:       String          exceptionResultCd
        * Param:       String          gettingResultCd
        * Return Type: void
        * Accesslevel: public
        * Description: Set result value of GRB
        * ===========================================================================
        */
        public void SetResultValues(string statusAction, string statusCondition, string statusError, string recordCount, string textCount, string exceptionResultCd, string gettingResultCd)
        {
            lock (this.lockObj)
            {
                SetResultBlockValues(statusAction, statusCondition, statusError, recordCount, textCount, exceptionResultCd, gettingResultCd);
            }
        }

        /* ===========================================================================
        * Method two
        * Method:      SetResultValuesWithoutLock
        * Class:       GrbData
        * Param:       String          statusAction
        * Param:       String          statusCondition
        * Param:       String          statusError
        * Param:       String          recordCount
        * Param:       String          textCount
        * Param:       String          exceptionResultCd
        * Param:       String          gettingResultCd
        * Return Type: void
        * Accesslevel: public
        * Description: Set result value of GRB
        * ===========================================================================
        */
        public void SetResultValuesWithoutLock(string statusAction, string statusCondition, string statusError, string recordCount, string textCount, string exceptionResultCd, string gettingResultCd)
        {
            // The caller must hold the lock by calling Lock and Unlock when other threads can
            // reach this block.
            SetResultBlockValues(statusAction, statusCondition, statusError, recordCount, textCount, exceptionResultCd, gettingResultCd);
        }

        /* ===========================================================================
         * Method:      GetCurrent
         * Class:       GrbData
         * Param:       Void
         * Return Type: GrbData
         * Accesslevel: public
         * Description: Get a copy of the current GrbData
         * ===========================================================================
         */
        public GrbData GetCurrent()
        {
            GrbData grbData = null;
            lock (this.lockObj)
            {
                byte[] tmp = new byte[this.currentBlock.Length];
                this.currentBlock.CopyTo(tmp, 0);
                // The copy is taken under the lock so the bytes and the three result strings stay
                // consistent. The new instance has its own lock object.
                grbData = new GrbData(tmp);
                grbData.GettingResultMsg = this.gettingResultMsg;
                grbData.ResultCd = this.resultCd;
                grbData.ResultMessage = this.resultMessage;
            }
            return grbData;
        }


        /* ===========================================================================
         * Method:      Lock
         * Class:       GrbData
         * Param:       Void
         * Return Type: void
         * Accesslevel: public
         * Description: Lock
         * ===========================================================================
         */
        public void Lock()
        {
            // Every Lock must be paired with Unlock on the same thread. Monitor.Exit throws when
            // called without a matching Enter.
            Monitor.Enter(this.lockObj);
        }


        /* ===========================================================================
         * Method:      Unlock
         * Class:       GrbData
         * Param:       Void
         * Return Type: void
         * Accesslevel: public
         * Description: Unlock
         * ===========================================================================
         */
        public void Unlock()
        {
            Monitor.Exit(this.lockObj);
        }


        /* ===========================================================================
         * Method:      SetResultBlockValues
         * Class:       GrbData
         * Param:       String          statusAction
         * Param:       String          statusCondition
         * Param:       String          statusError
         * Param:       String          recordCount
         * Param:       String          textCount
         * Param:       String          exceptionResultCd
         * Param:       String          gettingResultCd
         * Return Type: void
         * Accesslevel: private
         * Description: Set block value
         * ===========================================================================
         */
        private void SetResultBlockValues(string statusAction, string statusCondition, string statusError, string recordCount, string textCount, string exceptionResultCd, string gettingResultCd)
        {
            // A null argument leaves its field unchanged, so callers can update only some of the
            // fields.
            if (statusAction != null)
            {
                SetBlockPart(statusAction, BLK_STATUS_ACTION_ST_IDX, BLK_STATUS_ACTION_LENGTH);
            }
            if (statusCondition != null)
            {
                SetBlockPart(statusCondition, BLK_STATUS_CONDITION_ST_IDX, BLK_STATUS_CONDITION_LENGTH);
            }
            if (statusError != null)
            {
                SetBlockPart(statusError, BLK_STATUS_ERROR_ST_IDX, BLK_STATUS_ERROR_LENGTH);
            }
            if (recordCount != null)
            {
                // Numbers are zero-padded on the left. For example, "42" becomes "00000042".
                // Values longer than the field are cut off in SetBlockPart.
                recordCount = recordCount.PadLeft(BLK_RECORD_COUNT_LENGTH, char.Parse(ZERO_PAD));
                SetBlockPart(recordCount, BLK_RECORD_COUNT_ST_IDX, BLK_RECORD_COUNT_LENGTH);
            }
            if (textCount != null)
            {
                textCount = textCount.PadLeft(BLK_TEXT_COUNT_LENGTH, char.Parse(ZERO_PAD));
                SetBlockPart(textCount, BLK_TEXT_COUNT_ST_IDX, BLK_TEXT_COUNT_LENGTH);
            }
            if (exceptionResultCd != null)
            {
                SetBlockPart(exceptionResultCd, BLK_EX_RESULT_CD_ST_IDX, BLK_EX_RESULT_CD_LENGTH);
            }
            if (gettingResultCd != null)
            {
                SetBlockPart(gettingResultCd, BLK_GR_RESULT_CD_ST_IDX, BLK_GR_RESULT_CD_LENGTH);
            }
        }

        /* ===========================================================================
         * Method:      SetBlockPart
         * Class:       GrbData
         * Param:       string  val
         * Param:       int     startIndex
         * Param:       int     length
         * Return Type: void
         * Accesslevel: private
         * Description: Write string into block data
         * ===========================================================================
         */
        private void SetBlockPart(string val, int startIndex, int length)
        {
            byte[] setValBytes = new byte[length];
            byte[] valBytes = ENCODING.GetBytes(val);

            // Only min(length, encoded bytes) bytes are written. A short value leaves the old
            // trailing bytes in place. A long value is cut off at the byte level, which can split
            // a double-byte character.
            int minLen = (length <= valBytes.Length) ? length : valBytes.Length;
            System.Array.Copy(valBytes, 0, setValBytes, 0, minLen);

            System.Array.Copy(setValBytes, 0, this.currentBlock, startIndex, minLen);
            // The written bytes are copied back into the caller's original array as well.
            System.Array.Copy(this.currentBlock, startIndex, this.originalBlock, startIndex, minLen);

        }

        /* ===========================================================================
         * Method:      GetBlockPart
         * Class:       GrbData
         * Param:       Int32     startIndex
         * Param:       Int32     length
         * Return Type: String
         * Accesslevel: private
         * Description: Retrieve string from block data
         * ===========================================================================
         */
        private string GetBlockPart(int startIndex, int length)
        {
            // The bytes are decoded without trimming, so padding and trailing spaces are kept in
            // the result.
            string tmp = ENCODING.GetString(this.currentBlock, startIndex, length);
            return tmp;
        }
    }
}
