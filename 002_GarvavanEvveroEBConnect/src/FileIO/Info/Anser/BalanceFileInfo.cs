/*
 * A settable property bag describing one file: its type code, path, output mode, a BalanceFileData
 * object, and formatting values. The formatting values are a delimiter code, quoting, item-name,
 * attribute and length flags, and an ItemEditPattern. Every member is a plain get/set pair with no
 * checks, so values are stored exactly as given. Until assigned, the short fields read 0 and the
 * reference fields read null. It implements IAnserFormattableFileInfo, and the shown members are
 * what that interface exposes to code that reads or writes the file.
 */
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;

namespace Garvavan.Evvero.EBConnect.FileIO.Info.Anser
{
    /// <summary>
    /// 【情報取得】残高照会結果ファイル（CONSREFA）の処理を定義する、
    /// FileInfoクラスです。
    /// </summary>
    internal class BalanceFileInfo : IAnserFormattableFileInfo
    {

        //======================================================
        // Private Instance Fields
        //======================================================

        /// <summary>
        /// ファイル形式を表します。
        /// </summary>
        private string fileType;

        /// <summary>
        /// ファイルパスを表します。
        /// </summary>
        private string filePath;

        /// <summary>
        ///  ファイルの出力モードを表します。
        /// </summary>
        private short outputMode;



        /// <summary>
        /// フォーマットパターン（区切文字）を表します。
        /// </summary>
        private short delimiter;

        /// <summary>
        /// フォーマットパターン（括り文字）をを表します。
        /// </summary>
        private short doubleQuotRequired;

        /// <summary>
        /// フォーマットパターン（項目名者）を取得します。
        /// </summary>
        private short itemNameRequired;

        /// <summary>
        /// フォーマットパターン（属性情報）を取得します。
        /// </summary>
        private short itemAttributeRequired;

        /// <summary>
        /// フォーマットパターン（項目長）を取得します。
        /// </summary>
        private short itemLengthRequired;

        /// <summary>
        /// フォーマットパターン（項目編修仕様書パターン）を取得します。
        /// </summary>
        private ItemEditPattern itemEditPattern;


            //------------------------------
            // ファイルデータ
            //------------------------------
        /// <summary>
        /// ファイルデータ
        /// </summary>
        private BalanceFileData fileData;



        //======================================================
        // Public Instance Properties
        //======================================================

        #region データファイル形式の共通 情報

        /// <summary>
        /// ファイル形式を取得します。
        /// </summary>
        public string FileType
        {
            // In FileController, the FileType of an IFileInfo selects the saver or loader.
            // FileIOConstants defines codes such as F_TYPE_BALANCE_INQUIRY_RESULT.
            set { fileType = value; }
            get { return fileType; }
        }

        /// <summary>
        /// ファイルのパスを取得または設定します。
        /// </summary>
        public string FilePath
        {
           set { filePath = value; }
            get { return filePath;}
        }

        /// <summary>
        /// ファイルの出力モードを取得または設定します。
        /// </summary>
        public short FileMode
        {
            // Backed by the outputMode field. FileIOConstants.F_OUTPUT_MODE_APPEND is 1, while a
            // new instance holds 0.
            set { outputMode = value; }
            get { return outputMode; }
        }

        /// <summary>
        /// ファイルデータインターフェイスを取得または設定します。
        ///</summary> 
        public BalanceFileData  FileData
        {
            // Typed as BalanceFileData rather than IFileData, so only that data class can be
            // attached here.
            set { fileData = value; }
            get { return fileData; }
        }


        #endregion

        #region フォーマット情報パターン

        /// <summary>
        /// フォーマット情報パターン（区切文字）を取得または設定します。
        /// </summary>
        public short Delimiter
        {
            // Stored as a short code, not as the delimiter character itself, and no range is
            // checked.
            set { delimiter = value; }
            get { return delimiter; }
        }

        /// <summary>
        /// フォーマット情報パターン（括り文字）を取得または設定します。
        /// </summary>
        public short DoubleQuotRequired
        {
            set { doubleQuotRequired = value; }
            get { return doubleQuotRequired; }
        }

        /// <summary>
        /// フォーマット情報パターン（項目名称）を取得または設定します。
        /// </summary>
        public short ItemNameRequired
        {
            // Like the other flags here, a short with no enforced meaning beyond what its reader
            // gives it.
            set { itemNameRequired = value; }
            get { return itemNameRequired; }
        }

        /// <summary>
        /// フォーマット情報パターン（属性情報）を取得または設定します。
        /// </summary>
        public short ItemAttributeRequired
        {
            set { itemAttributeRequired = value; }
            get { return itemAttributeRequired; }
        }

        /// <summary>
        /// フォーマット情報パターン（項目長）を取得または設定します。
        /// </summary>
        public short ItemLengthRequired
        {
            set { itemLengthRequired = value; }
            get { return itemLengthRequired; }
        }

        /// <summary>
        /// フォーマット情報パターン（項目編集仕様）を取得または設定します。
        /// </summary>
        public ItemEditPattern ItemEditPattern
        {
            // The only reference-typed formatting setting; it stays null until assigned.
            set { itemEditPattern = value; }
            get { return itemEditPattern; }
        }

        #endregion
    }
}
