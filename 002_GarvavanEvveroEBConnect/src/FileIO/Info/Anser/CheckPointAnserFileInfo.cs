/*
 * A settable bag that implements IFileInfo, holding a type code, path, output mode, a
 * CheckPointAnserFileData object, five short formatting values and a CryptMethod. It has no
 * ItemEditPattern. Because it is an IFileInfo, it can be handed to FileController.Save or Load,
 * where FileType chooses the saver or loader. Every member is a plain get/set pair with no
 * validation. Short fields start at 0 and the data reference starts at null.
 */
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;


namespace Garvavan.Evvero.EBConnect.FileIO.Info.Anser
{
	/// <summary>
    /// 【情報取得】送信ファイル（DATAFILE）の処理を定義する
	/// CheckPointAnserFileInfoクラスです。
	/// </summary>
	internal class CheckPointAnserFileInfo:IFileInfo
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
        /// ファイルの出力モードを表します。
		/// </summary>
		private short outputMode;        
	

		//------------------------------
		// ファイルデータ
		//------------------------------

		/// <summary>
		/// 送信ファイル(データファイル)ファイル形式のファイルデータを表します。
		/// </summary>
		private CheckPointAnserFileData fileData;

	
		//------------------------------
		// フォーマット情報
		//------------------------------

		/// <summary>
		///	フォーマット情報パターン（区切文字）を表します。
		/// </summary>
		private short delimiter;
        
		/// <summary>
		///	フォーマット情報パターン（括り文字）を表します。
		/// </summary>
		private short doubleQuotRequired;
        
		/// <summary>
		/// フォーマット情報パターン（項目名称）を表します。
		/// </summary>
		private short itemNameRequired;
        
		/// <summary>
		/// フォーマット情報パターン（属性情報）を表します。
		/// </summary>
		private short itemAttributeRequired;
        
		/// <summary>
		/// フォーマット情報パターン（項目長）を表します。
		/// </summary>
		private short itemLengthRequired;


		//------------------------------
		// 他
		//------------------------------

		/// <summary>
		///	暗号化方法を表します。
		/// </summary>
		private CryptMethod cryptMethod;


        //======================================================
        // Public Instance Properties
        //======================================================

        #region データファイル形式の共通情報

        /// <summary>
        /// ファイル形式を取得または設定します。
        /// </summary>
	    public string FileType
	    {
            // This code is what FileController dispatches on, so it must be set before the object
            // is passed there.
            set { fileType = value; }
		    get { return this.fileType;}
	    }

        /// <summary>
        /// ファイルのパスを取得または設定します。
        /// </summary>
        public string FilePath
	    { 
        	set{ filePath = value; }
		    get{ return this.filePath; }
	    }
	
        /// <summary>
        /// ファイルの出力モードを取得または設定します。
        /// </summary>
	    public short FileMode
	    {
            // Backed by outputMode. FileIOConstants.F_OUTPUT_MODE_APPEND is 1, and a new instance
            // holds 0.
            set { outputMode = value; }
		    get { return this.outputMode; }
	    }


        /// <summary>
        /// ファイルデータインターフェイスを取得または設定します。
        ///</summary> 
	    public CheckPointAnserFileData  FileData
	    {
            // Typed as CheckPointAnserFileData rather than IFileData, so only that class can be
            // attached; null until set.
            set { fileData = value; }
		    get { return this.fileData; }
	    }
	

        #endregion

        #region フォーマット情報パターン
	 
	    /// <summary>
	    /// フォーマット情報パターン（区切文字）を取得または設定します。
	    /// </summary>
	    public short Delimiter
	    {
		    // A short code, not a character, and nothing here checks its range.
		    set{ this.delimiter = value; }
		    get{ return this.delimiter; }
	    }

	    /// <summary>
	    /// フォーマット情報パターン（括り文字）を取得または設定します。
	    /// </summary>
	    public short DoubleQuotRequired
	    {
	    	set{ this.doubleQuotRequired = value; }
		    get{ return this.doubleQuotRequired; }
	    }

	    /// <summary>
	    /// フォーマット情報パターン（項目名称）を取得または設定します。
	    /// </summary>
	    public short ItemNameRequired
	    {
		    // Item name, attribute and length each have their own short flag, and each can be set
		    // independently.
		    set{ this.itemNameRequired = value; }
		    get{ return this.itemNameRequired; }
	    }

	    /// <summary>
	    /// フォーマット情報パターン（属性情報）を取得または設定します。
	    /// </summary>
	    public short ItemAttributeRequired
	    {
		    set{ this.itemAttributeRequired = value; }
		    get{ return this.itemAttributeRequired; }
	    }

	    /// <summary>
	    /// フォーマット情報パターン（項目長）を取得または設定します。
	    ///</summary>
	    public short ItemLengthRequired
	    {
		    set{ this.itemLengthRequired = value; }
		    get{ return this.itemLengthRequired; }
	    }
	
        #endregion

	
        #region その他



        /// <summary>
        /// 暗号化方法を取得または設定します。
        /// </summary>
	    public CryptMethod CryptMethod
	    {
		    // Stored as given; this class does not act on it itself.
		    set{ this.cryptMethod = value; }
		    get{ return this.cryptMethod; }
	    }


	    #endregion
}
}
