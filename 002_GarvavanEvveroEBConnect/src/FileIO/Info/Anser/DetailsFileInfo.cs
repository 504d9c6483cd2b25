/*
 * A settable property bag for one file: its type code, path, output mode, a DetailsFileData
 * object, and formatting values. The formatting values are a delimiter code, quoting, item-name,
 * attribute and length flags, and an ItemEditPattern. It implements IAnserFormattableFileInfo and
 * has the same members as BalanceFileInfo apart from the data type. Every member is a plain
 * get/set pair without checks, so short fields read 0 and references read null until assigned.
 */
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;


namespace Garvavan.Evvero.EBConnect.FileIO.Info.Anser
{
	/// <summary>
    /// 【情報取得】入出金明細照会結果ファイル（BANKDEAL）の処理を定義する、
	/// FileInfoクラスです。
	/// </summary>
	internal class DetailsFileInfo:IAnserFormattableFileInfo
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
        /// ファイル出力モードを表します。 
		/// </summary>
		private short outputMode;
        
  

		//------------------------------
		// ファイルデータ
		//------------------------------

		/// <summary>
		/// ファイルデータを表します。
		/// </summary>
		private DetailsFileData fileData;



		//------------------------------
		// フォーマット情報
		//------------------------------

		/// <summary>
		/// フォーマット情報パターン（区切文字）を表します。
		/// </summary>
		private short delimiter;
        
		/// <summary>
		/// フォーマット情報パターン（括り文字）を表します。
		/// </summary>
		private short doubleQuotRequired;
        
		/// <summary>
		///  フォーマット情報パターン（項目名称）を表します。
		/// </summary>
		private short itemNameRequired;
        
		/// <summary>
		/// フォーマット情報パターン（属性情報）を表します。
		///</summary>
		private short itemAttributeRequired;
        
		/// <summary>
		/// フォーマット情報パターン（項目長）を表します。
		/// </summary>
		private short itemLengthRequired;
        
		/// <summary>
        /// フォーマット情報パターン（項目編修仕様書パターン）を表します。
		/// </summary>
		private ItemEditPattern itemEditPattern;

	
        //======================================================
        // Public Instance Properties
        //======================================================

        #region データファイル形式の共通情報

        /// <summary>
        /// ファイル形式を取得または設定します。
        /// </summary>
	    public string FileType
	    {
            // In FileController, the FileType of an IFileInfo picks the saver or loader.
            // FileIOConstants defines codes such as F_TYPE_BANKDEAL_RESULT.
            set { fileType = value; }
            get { return fileType; }
	    }

	    /// <summary>
        /// ファイルのパスを取得または設定します。
	    /// </summary>
	    public string FilePath
	    {
	    	set{ filePath = value; }
            get { return filePath; }
	    }
	
	    /// <summary>
        /// ファイルの出力モードを取得または設定します。
	    /// </summary>
	    public short FileMode
	    {
            // Backed by outputMode. FileIOConstants.F_OUTPUT_MODE_APPEND is 1, and a fresh
            // instance holds 0.
            set { outputMode = value; }
            get { return outputMode; }
	    }


        /// <summary>
        /// ファイルデータインターフェイスを取得または設定します。
        /// </summary> 
	    public DetailsFileData  FileData
	    {
            // Typed as DetailsFileData, so only that data class can be attached here.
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
            // A short code, not the delimiter character itself; no range is checked.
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
            // Item name, attribute and length are separate short flags and can be set
            // independently of each other.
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
            // The only reference-typed formatting setting; null until assigned.
            set { itemEditPattern = value; }
            get { return itemEditPattern; }
        }

        #endregion

}
}
