/*
 * Builds the saver for a file type by looking up a type name in MappingService under the FileSaver
 * category. It then creates an instance of that type by reflection, using the parameterless
 * constructor. Any failure becomes FatalApplicationException, whether from the lookup, from a name
 * that does not resolve, or from a type that is not a BaseFileSaver.
 */
using System;

using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers
{
	/// <summary>
	/// ファイルセーブファクトリクラスです。<br />
	/// 引数として受け取ったファイル種別に応じて適切なセーブクラスのインスタンスを返します。
	/// </summary>
    internal static class FileSaverFactory
    {
		/// <summary>
        /// ファイル種別に応じて、適切なファイルセーブクラスを生成します。
		/// </summary>
        /// <param name="fileType">ファイル種別</param>
		/// <returns>ファイルセーブクラスのインスタンス</returns>
        public static BaseFileSaver Create(string fileType)
        {
            BaseFileSaver fileSaver = null;
            // Type.GetType returns null for a name it cannot resolve, and Activator.CreateInstance
            // then throws. An unmapped or misspelled name therefore still ends in the catches
            // below.
            try
            {
                // ファイル種別に対応するセーブクラスのFQCNを取得する
                string fqcn = MappingService.GetProperty(MappingCategory.FileSaver, fileType);

                // 取得したFQCNから型オブジェクトを作る
                Type t = Type.GetType(fqcn);

                // 型オブジェクトに対応するインスタンスを作る（デフォルトコンストラクタを利用）
                fileSaver = (BaseFileSaver)Activator.CreateInstance(t);
            }
            catch (MappingServiceException e)
            {
                throw new FatalApplicationException(e);
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }

            // A new saver is created on every call, and nothing is cached.
            return fileSaver;
        }
    }
}
