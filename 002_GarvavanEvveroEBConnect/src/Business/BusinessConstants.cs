/*
 * Holds the fixed strings and integers the business layer works with: business IDs, TC_REQ and
 * TC_RES codes, request codes, status names, parameter indices, choice and flag values, tax titles
 * and the layout of an accept number. Every member is const, so its value is copied into the
 * calling code when that code is compiled, and a changed value reaches a caller only after the
 * caller is rebuilt. The class is static and has no state or methods.
 */
namespace Garvavan.Evvero.EBConnect.Business {

    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly.
    /// </summary>
    static class BusinessConstants {
        
        /// <summary>
        /// Default version value: a fixed string of exactly ten characters.
        /// </summary>
        public const string BIZCOM3_VERSION_DEFAULT = "0000000000";
        
        /// <summary>
        /// A composite format that pads an integer to eight digits with leading zeros, so
        /// String.Format with 1234 gives "00001234". A wider value is not cut: 123456789 gives
        /// "123456789".
        /// </summary>
        public const string SOFTWARE_ID_FORMAT = "{0:00000000}";
        
        /// <summary>
        /// The two cancel codes are different single-character strings, so one equality check tells
        /// a plain cancel from a save-error cancel.
        /// </summary>
        public const string CANCEL_CODE_CANCEL = "1";
        
        public const string CANCEL_CODE_SAVE_ERROR = "9";
        
        /// <summary>
        /// Group A business IDs are five characters long: the letter A, two varying digits, then
        /// the suffix 01, which every A ID here shares.
        /// </summary>
        public const string BIZID_A_BALANCE_ALL = "A1001";

        public const string BIZID_A_BALANCE_TODAY = "A1101";

        public const string BIZID_A_BALANCE_YESTERDAY = "A1201";

        public const string BIZID_A_BALANCE_LAST_MONTH = "A1301";

        public const string BIZID_A_BALANCE_NO_IMMEDIATELY = "A1901";

        public const string BIZID_A_INQ_ALL = "A2001";

        public const string BIZID_A_INQ_TRANSFER = "A2101";

        public const string BIZID_A_INQ_COLLECTION = "A2201";

        public const string BIZID_A_INQ_PULL = "A2301";

        /// <summary>
        /// The NODATE and DATE inquiry IDs come in parallel runs: A24, A25 and A26 without a date
        /// match A27, A28 and A29 with one. Holdings use A44 and A47 the same way.
        /// </summary>
        public const string BIZID_A_INQ_ACC_ACT_NODATE = "A2401";

        public const string BIZID_A_INQ_DEPOSIT_NODATE = "A2501";

        public const string BIZID_A_INQ_PAYMENT_NODATE = "A2601";

        public const string BIZID_A_INQ_ACC_ACT_DATE = "A2701";

        public const string BIZID_A_INQ_DEPOSIT_DATE = "A2801";

        public const string BIZID_A_INQ_PAYMENT_DATE = "A2901";

        public const string BIZID_A_INQ_HOLDINGS_NODATE = "A4401";

        public const string BIZID_A_INQ_HOLDINGS_DATE = "A4701";

        /// <summary>
        /// These reinquiry IDs keep the inquiry digit for transfer, collection and pull (1, 2 and
        /// 3, as in A21 to A23) and change the leading digit for the day: 3 for today, 4 for
        /// yesterday and 5 for the day before.
        /// </summary>
        public const string BIZID_A_REINQ_TRAN_TODAY = "A3101";

        public const string BIZID_A_REINQ_COLLECT_TODAY = "A3201";

        public const string BIZID_A_REINQ_PULL_TODAY = "A3301";

        public const string BIZID_A_REINQ_TRAN_YESTERDAY = "A4101";

        public const string BIZID_A_REINQ_COLLECT_YESTERDAY = "A4201";

        public const string BIZID_A_REINQ_PULL_YESTERDAY = "A4301";

        public const string BIZID_A_REINQ_TRAN_BEF_YESTERDAY = "A5101";

        public const string BIZID_A_REINQ_COLLECT_BEF_YESTER = "A5201";

        public const string BIZID_A_REINQ_PULL_BEF_YESTERDAY = "A5301";

        /// <summary>
        /// These reinquiry IDs follow the A24 to A29 pattern with 3 as the leading digit: A34 to
        /// A36 without a date, and A37 to A39 with one.
        /// </summary>
        public const string BIZID_A_REINQ_ACC_ACT_NODATE = "A3401";

        public const string BIZID_A_REINQ_DEPOSIT_NODATE = "A3501";

        public const string BIZID_A_REINQ_PAYMENT_NODATE = "A3601";

        public const string BIZID_A_REINQ_ACC_ACT_DATE = "A3701";

        public const string BIZID_A_REINQ_DEPOSIT_DATE = "A3801";

        public const string BIZID_A_REINQ_PAYMENT_DATE = "A3901";

        /// <summary>
        /// Transaction IDs split the same way: A71, A74 and A75 without a date pair with A76, A77
        /// and A78 with one.
        /// </summary>
        public const string BIZID_A_TRAN_ENTRY_NODATE = "A7101";

        public const string BIZID_A_TRAN_DEPOSIT_NODATE = "A7401";

        public const string BIZID_A_TRAN_PAYMENT_NODATE = "A7501";

        public const string BIZID_A_TRAN_ENTRY_DATE = "A7601";

        public const string BIZID_A_TRAN_DEPOSIT_DATE = "A7701";

        public const string BIZID_A_TRAN_PAYMENT_DATE = "A7801";

        public const string BIZID_A_TRAN_EVERYTIME = "A8601";

        public const string BIZID_A_TRAN_INQUIRY = "A7301";

        public const string BIZID_A_TRAN_CANCEL = "A7901";

        public const string BIZID_A_MT_APP_RSLT_INQUIRY = "A8301";

        public const string BIZID_A_MT_APPROVAL = "A8701";

        public const string BIZID_A_MT_REQ_NO_INQUIRY = "A8801";

        /// <summary>
        /// Group B IDs end in 0 instead of 01. An XML variant adds 2 to the second character (B3010
        /// becomes B5010, B4010 becomes B6010), and a TRN variant adds 1 to the third (B4010
        /// becomes B4110).
        /// </summary>
        public const string BIZID_Z_CREDIT_ADVICE = "B3010";

        public const string BIZID_Z_CREDIT_ADVICE_XML = "B5010";

        public const string BIZID_Z_ACC_ACT_DETAILS = "B3020";

        public const string BIZID_Z_ACC_ACT_DETAILS_XML = "B5020";

        public const string BIZID_Z_ACC_TRAN_RESULT = "B3030";

        public const string BIZID_Z_BANK_OPT_INQUIRY = "B3990";

        public const string BIZID_Z_MULTI_TRANSFER = "B4010";

        public const string BIZID_Z_MULTI_TRANSFER_TRN = "B4110";

        public const string BIZID_Z_MULTI_TRANSFER_XML = "B6010";

        public const string BIZID_Z_MULTI_TRANSFER_XML_TRN = "B6110";

        public const string BIZID_Z_SALARY_TRANSFER = "B4020";

        public const string BIZID_Z_SALARY_TRANSFER_TRN = "B4120";

        public const string BIZID_Z_BONUS_TRANSFER = "B4030";

        public const string BIZID_Z_BONUS_TRANSFER_TRN = "B4130";

        public const string BIZID_Z_ACC_TRAN_REQUEST = "B4040";

        public const string BIZID_Z_ACC_TRAN_REQUEST_TRN = "B4140";

        public const string BIZID_Z_LOCAL_TAX = "B4050";

        public const string BIZID_Z_BANK_OPT_REQUEST = "B4990";

        /// <summary>
        /// Each group C result ID keeps the last three digits of the group B ID with the same name
        /// part. For example, C1010 matches B3010, C2010 matches B4010 and C6010 matches B6010. No
        /// C ID matches a TRN variant.
        /// </summary>
        public const string BIZID_Z_RSLT_CREDIT_ADVICE = "C1010";

        public const string BIZID_Z_RSLT_CREDIT_ADVICE_XML = "C5010";

        public const string BIZID_Z_RSLT_ACC_ACT_DETAILS = "C1020";

        public const string BIZID_Z_RSLT_ACC_ACT_DETAILS_XML = "C5020";

        public const string BIZID_Z_RSLT_ACC_TRAN_RESULT = "C1030";

        public const string BIZID_Z_RSLT_BANK_OPT_INQUIRY = "C1990";

        public const string BIZID_Z_RSLT_MULTI_TRANSFER = "C2010";

        public const string BIZID_Z_RSLT_MULTI_TRANSFER_XML = "C6010";

        public const string BIZID_Z_RSLT_SALARY_TRANSFER = "C2020";

        public const string BIZID_Z_RSLT_BONUS_TRANSFER = "C2030";

        public const string BIZID_Z_RSLT_BANK_OPT_REQUEST = "C2990";

        public const string BIZID_Z_RSLT_ACC_TRAN_REQUEST = "C2040";

        public const string BIZID_Z_RSLT_LOCAL_TAX = "C2050";

        public const string BIZID_D_BANK_INFO = "D0100";

        public const string BIZID_D_SERVICE_AVAILABLE_BANK = "D0200";

        /// <summary>
        /// TC codes are six-digit strings. The fourth digit is 1 in every TC_REQ code and 2 in
        /// every TC_RES code. The first three digits are shared by a request and the responses with
        /// matching names, as in 101110 and 101210.
        /// </summary>
        public const string TC_REQ_A_BALANCE_START = "101110";

        public const string TC_REQ_A_BALANCE_CHECK = "101120";

        public const string TC_REQ_A_DETAILS_START = "102110";

        public const string TC_REQ_A_DETAILS_CHECK = "102120";

        public const string TC_REQ_A_TRN_START = "103110";

        public const string TC_REQ_A_TRN_EXECUTE = "103120";

        public const string TC_REQ_A_TRN_CHECK = "103130";

        public const string TC_REQ_A_TRN_RSLT_START = "104110";

        public const string TC_REQ_A_TRN_RSLT_CHECK = "104120";

        public const string TC_REQ_A_MLT_TRN_START = "105110";

        public const string TC_REQ_A_MLT_TRN_EXECUTE = "105120";

        public const string TC_REQ_A_MLT_TRN_CHECK = "105130";

        public const string TC_REQ_A_MLT_TRN_RSLT_START = "106110";

        public const string TC_REQ_A_MLT_TRN_RSLT_CHECK = "106120";

        public const string TC_REQ_Z_FILE_TRN_START = "201110";

        public const string TC_REQ_Z_FILE_TRN_REQUEST = "201120";

        public const string TC_REQ_Z_FILE_TRNCERT_REQUEST = "201130";

        /// <summary>
        /// END codes end in 00 instead of 10, as in 201100 here and 201200 among the responses.
        /// </summary>
        public const string TC_REQ_Z_FILE_TRN_END = "201100";

        public const string TC_REQ_Z_FILE_TRN_RSLT_START = "202110";

        public const string TC_REQ_Z_FILE_TRN_RSLT_END = "202100";

        public const string TC_REQ_D_INFO_CHECK = "300110";

        public const string TC_REQ_D_INFO_CHECK_BANK_INFO = "301110";

        public const string TC_REQ_D_DOWNLOAD = "300120";

        /// <summary>
        /// The cancel pair starts with 000 and follows the same rule of 1 for a request and 2 for a
        /// response: 000100 and 000200.
        /// </summary>
        public const string TC_REQ_C_CANCEL = "000100";

        /// <summary>
        /// FINISH and CONTINUE responses differ only in the last digit: 0 for FINISH and 1 for
        /// CONTINUE. This holds for each of the five pairs here.
        /// </summary>
        public const string TC_RES_A_BALANCE_FINISH = "101210";

        public const string TC_RES_A_BALANCE_CONTINUE = "101211";

        public const string TC_RES_A_DETAILS_FINISH = "102210";

        public const string TC_RES_A_DETAILS_CONTINUE = "102211";

        public const string TC_RES_A_TRN_START = "103210";

        public const string TC_RES_A_TRN_EXECUTE = "103220";

        public const string TC_RES_A_TRN_RSLT_FINISH = "104210";

        public const string TC_RES_A_TRN_RSLT_CONTINUE = "104211";

        public const string TC_RES_A_MLT_TRN_START = "105210";

        public const string TC_RES_A_MLT_TRN_EXECUTE = "105220";

        public const string TC_RES_A_MLT_TRN_RSLT_FINISH = "106210";

        public const string TC_RES_A_MLT_TRN_RSLT_CONTINUE = "106211";

        public const string TC_RES_C_END = "100200";

        /// <summary>
        /// Error responses end in 9 followed by one more digit. Every UNCONTINUABLE code ends in
        /// 90, and the CONTINUABLE codes end in 91 or 92.
        /// </summary>
        public const string TC_RES_C_ERR_UNCONTINUABLE = "100290";

        public const string TC_RES_C_ERR_CONTINUABLE = "100291";

        public const string TC_RES_C_ERR_CONTINUABLE_TRN = "100292";

        public const string TC_RES_Z_TRN_START = "201210";

        public const string TC_RES_Z_TRN_REQUEST = "201220";

        public const string TC_RES_Z_TRN_REQUEST_TRN = "201230";

        public const string TC_RES_Z_TRN_END = "201200";

        public const string TC_RES_Z_TRN_ERR_UNCONTINUABLE = "201290";

        public const string TC_RES_Z_TRN_ERR_CONTINUABLE_TRN = "201291";

        public const string TC_RES_Z_RSLT_FINISH = "202210";

        public const string TC_RES_Z_RSLT_CONTINUE = "202211";

        public const string TC_RES_Z_RSLT_END = "202200";

        public const string TC_RES_Z_RSLT_ERR_UNCONTINUABLE = "202290";

        public const string TC_RES_D_CHECK = "300210";

        public const string TC_RES_D_DOWNLOAD = "300220";

        public const string TC_RES_D_ERR_UNCONTINUABLE = "300290";

        public const string TC_RES_C_CANCEL = "000200";

        public const string CONTENTS_GROUP_CD = "JEC";

        /// <summary>
        /// Request codes are four-digit strings, each named after its own value. REQUEST_CD_3090 is
        /// declared between 3030 and 3040, out of numeric order.
        /// </summary>
        public const string REQUEST_CD_1000 = "1000";

        public const string REQUEST_CD_2000 = "2000";

        public const string REQUEST_CD_3010 = "3010";

        public const string REQUEST_CD_3020 = "3020";

        public const string REQUEST_CD_3030 = "3030";

        public const string REQUEST_CD_3090 = "3090";

        public const string REQUEST_CD_3040 = "3040";

        public const string REQUEST_CD_3050 = "3050";

        /// <summary>
        /// Status values are readable words, not digit codes, and eight are defined. C# string
        /// equality is case-sensitive by default, so a comparison must match their exact case.
        /// </summary>
        public const string ST_NORMAL_END = "NormalEnd";

        public const string ST_WAITING = "Waiting";

        public const string ST_USER_CANCEL = "UserCancel";

        public const string ST_DOWNLOAD_NOT_REQUIRED = "DownloadNotRequired";

        public const string ST_ERROR_CONTINUABLE = "ErrorContinuable";

        public const string ST_ERROR_UNCONTINUABLE = "ErrorUncontinuable";

        public const string ST_TACIT_USER_CANCEL = "TacitUserCancel";

        public const string ST_ABNORMAL_END = "AbnormalEnd";

        /// <summary>
        /// These indices follow the parameter order of Confirm in IEBConnectAPI: filePath sits at
        /// 0, choicesNo at 1, and inputData1 to inputData3 at 2 to 4.
        /// </summary>
        public const int PARAM_IDX_CONFIRM_CHOICES_NO = 1;

        public const int PARAM_IDX_CONFIRM_INPUT_DATA_1 = 2;

        public const int PARAM_IDX_CONFIRM_INPUT_DATA_2 = 3;

        public const int PARAM_IDX_CONFIRM_INPUT_DATA_3 = 4;

        /// <summary>
        /// Choice numbers are digit strings, not integers, so they must be compared as text.
        /// </summary>
        public const string CHOICES_NO_1 = "1";

        public const string CHOICES_NO_2 = "2";

        public const string CHOICES_NO_3 = "3";

        /// <summary>
        /// Only the intention codes 0, 6 and 7 are defined here.
        /// </summary>
        public const string REQUEST_INTENTION_CODE_0 = "0";

        public const string REQUEST_INTENTION_CODE_6 = "6";

        public const string REQUEST_INTENTION_CODE_7 = "7";

        /// <summary>
        /// A boolean written as a one-character string: "0" for false and "1" for true.
        /// </summary>
        public const string APPROVAL_PWD_FLAG_FALSE = "0";

        public const string APPROVAL_PWD_FLAG_TRUE = "1";

        /// <summary>
        /// The tax titles are Japanese text meaning tax, interest, after-tax interest, national tax
        /// and local tax. Any match against them needs exactly the same characters.
        /// </summary>
        public const string TAX_TITLE_TAX = "税金";

        public const string TAX_TITLE_INTEREST = "利息";

        public const string TAX_TITLE_INTEREST_WITHOUT_TAX = "税引後利息";

        public const string TAX_TITLE_NATIONAL_TAX = "国税";

        public const string TAX_TITLE_LOCAL_TAX = "地方税";

        /// <summary>
        /// The accept number layout is contiguous: each index equals the previous index plus its
        /// length, giving seven characters in all. For "0415123", Substring(0,2) gives "04",
        /// Substring(2,2) gives "15" and Substring(4,3) gives "123". Changing one length means
        /// shifting every index after it.
        /// </summary>
        public const int ACCEPT_NO_MONTH_IDX = 0;

        public const int ACCEPT_NO_MONTH_LENGTH = 2;

        public const int ACCEPT_NO_DAY_IDX = 2;

        public const int ACCEPT_NO_DAY_LENGTH = 2;

        public const int ACCEPT_NO_IDX = 4;

        public const int ACCEPT_NO_LENGTH = 3;

        /// <summary>
        /// Index of the first and only element when a single attachment is held.
        /// </summary>
        public const int IDX_SINGLE_ATTACHEMENT = 0;

        /// <summary>
        /// The Japanese honorific that is placed after a name.
        /// </summary>
        public const string SAMA_LABEL = "様";

        /// <summary>
        /// SAMA_POSTIONG_NUM and SAMA_TO_OUTPUT both hold "0", so a value alone cannot tell them
        /// apart. SAMA_OUTPUT holds "2".
        /// </summary>
        public const string SAMA_POSTIONG_NUM = "0";

        public const string SAMA_TO_OUTPUT = "0";

        public const string SAMA_OUTPUT = "2";

        /// <summary>
        /// These indices follow the parameter order of ConfirmZ in IEBConnectAPI: the tcb block at
        /// 0, choicesNo at 1 and trAuthNumber at 2.
        /// </summary>
        public const int PARAM_IDX_CONFIRMZ_TCB_BLOCK = 0;

        public const int PARAM_IDX_CONFIRMZ_CHOICES_NO = 1;

        public const int PARAM_IDX_CONFIRMZ_TRN_NO = 2;

        /// <summary>
        /// These hold the same strings as CHOICES_NO_1 and CHOICES_NO_2 but are kept as separate
        /// constants for ConfirmZ.
        /// </summary>
        public const string CONFIRMZ_CHOICES_NO_1 = "1";

        public const string CONFIRMZ_CHOICES_NO_2 = "2";
    }
}
