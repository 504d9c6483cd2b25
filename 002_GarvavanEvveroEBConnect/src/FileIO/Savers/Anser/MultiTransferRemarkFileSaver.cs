/*
 * Writes a remark file whose whole content is the data's Remark text followed by one record
 * delimiter, encoded with the CommonConstants encoding; the info's delimiter, enclosure and header
 * settings are not read.
 */
using System;
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Anser
{
    /// <summary>
    /// 振込先資金移動通知先適用区分ファイルを保存するクラス
    /// </summary>
    internal class MultiTransferRemarkFileSaver : BaseFileSaver
    {
        /// <summary>
        /// ファイル更新データをバイトデータに変換する。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
        {
            byte[] fileBinary = null;

            try
            {
                MultiTransferRemarkFileInfo fInfo = (MultiTransferRemarkFileInfo)fileInfo;

                // フォーマット
                MultiTransferRemarkFileData fData = (MultiTransferRemarkFileData)fInfo.FileData;

                // A null Remark concatenates as an empty string, so the output is then just the
                // record delimiter.
                String inputData = fData.Remark;

                // FD/SRV
                inputData += FileIOConstants.F_EDIT_REC_DELIMITER;

                // 文字コードを変換する
                fileBinary = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(inputData);

            }
            catch (Exception e)
            {
                // A failed cast or encoding error is rethrown as FileIOException with the file
                // type.
                throw new FileIOException(fileInfo.FileType, e);
            }

            return fileBinary;
        }
    }
}
