/*
 * Builds a file loader for a file type. It looks up a type name in MappingService under
 * MappingCategory.FileLoader, resolves it with Type.GetType and creates a new instance through the
 * default constructor, so each call returns a fresh loader.
 */
using System;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.FileIO.Loaders;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders
{
	/// <summary>
	/// ファイルローダのインスタンスを生成するファクトリクラスです。
	/// </summary>
	internal static class FileLoaderFactory
    {
		/// <summary>
		/// ファイルローダのインスタンスを生成します。
		/// </summary>
		/// <param name="fileType">ファイル種別</param>
		/// <returns>ファイルローダのインスタンス</returns>
		public static BaseFileLoader Create(string fileType)
        {
			BaseFileLoader fileLoader = null;
            try
            {
                string fileLoaderType = MappingService.GetProperty(MappingCategory.FileLoader, fileType);
                // An unresolvable name gives null here and CreateInstance then throws. That case,
                // a failed lookup, or a type that is not a BaseFileLoader all end as
                // FatalApplicationException.
                Type type = Type.GetType(fileLoaderType);
                fileLoader = (BaseFileLoader)Activator.CreateInstance(type);
            }
            catch (MappingServiceException ex)
            {
                throw new FatalApplicationException(ex);
            }
            catch (System.Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            return fileLoader;
        }
    }
}
