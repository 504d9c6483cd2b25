/*
 * Validates the CheckPointZ client API call in three ordered steps, each run only if the previous
 * one passed, so the reported code names the first failing parameter. parameters[0] selects the
 * kind and must be "0" or "1". Kind "1" also requires a center code of exactly seven bytes, passed
 * separately as a byte array. parameters[2] must be a path that
 * FileUtilities.ExistsFileAndDirectory reports as FileDirResult.ParentDirectory.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// The names array must have at least three entries, one for each checked position 0 to 2.
    /// </summary>
    internal class CheckPointZParamChecker : BaseParamChecker
    {
        #region 固定値
        /// <summary>センターコードの長さ（最小値）</summary>
        private const int PARAM_CENTERCODE_MINLEN = 7;
        /// <summary>センターコードの長さ（最大値）</summary>
        private const int PARAM_CENTERCODE_MAXLEN = 7;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名</param>
        public CheckPointZParamChecker(string[] paramNames) : base(paramNames)
        {
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// クライアント API パラメータチェック（ CheckPointZ ）
        /// </summary>
        /// <param name="parameters">パラメータ（クライアント API より引数）</param>
        /// <param name="centerCode">センターコード</param>
        /// <param name="resultCd">処理結果コード格納用</param>
        /// <param name="resultMsg">処理結果メッセージ格納用</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        public bool Check(Parameters parameters, byte[] centerCode,
                          out string resultCd, out string resultMsg)
        {
            // 初期化
            bool isNormal = true;
            resultCd = "00000000";
            resultMsg = null;

            // パラメータを格納
            string kind = parameters[0];

            // 第１引数「確認種別」入力パラメータチェック
            if (!"0".Equals(kind) && !"1".Equals(kind))
            {
                // 引数エラーコード・メッセージを作成
                resultCd = this.GetResultCode(0);
                resultMsg = this.GetResultMessage(ClientApiMethod.CheckPointZ, 0, paramNames[0]);

                // Clearing the flag here skips both later steps, so a bad kind hides any center
                // code or path error.
                isNormal = false;
            }

            // 第１パラメータが正常な場合
            if (isNormal)
            {
                // 第１引数が「１：証券会社の取引可能状態」の場合
                if ("1".Equals(kind))
                {
                    // バイト配列の長さを取得
                    int length = 0;
                    // This is reached only for kind "1"; with kind "0" the center code is never
                    // looked at, so null or any length passes. A null array keeps length 0 and so
                    // fails the seven-byte bound below.
                    if (null != centerCode)
                    {
                        length = centerCode.Length;
                    }

                    // 第２引数「センターコード」の長さが許容範囲外の場合
                    if ((length < PARAM_CENTERCODE_MINLEN) || (PARAM_CENTERCODE_MAXLEN < length))
                    {
                        // 引数エラーコード・メッセージを作成
                        resultCd = this.GetResultCode(1);
                        // Position 1 gives code 14002001 and the second name from paramNames.
                        resultMsg = this.GetResultMessage(ClientApiMethod.CheckPointZ, 1, paramNames[1]);

                        isNormal = false;
                    }
                }
            }

            // 第２パラメータが正常な場合
            if (isNormal)
            {
                // 問合せ結果出力先ファイルパスを格納
                string outputFilePath = parameters[2];

                // 指定ディレクトリの存在を調べる
                FileDirResult result = FileUtilities.ExistsFileAndDirectory(outputFilePath);

                // ディレクトリの存在が確認できなかった場合
                if (FileDirResult.ParentDirectory != result)
                {
                    // 引数エラーコード・メッセージを作成
                    resultCd = this.GetResultCode(2);
                    // The output path is read only here, after the kind and center code pass; a
                    // failure gives code 14003001.
                    resultMsg = this.GetResultMessage(ClientApiMethod.CheckPointZ, 2, paramNames[2]);

                    isNormal = false;
                }
            }

            // 処理結果を返します。
            return isNormal;
        }
        #endregion
    }
}
