/*
 * Static entry point for saving and loading typed files. Each call asks a factory for the saver or
 * loader that matches fileInfo.FileType and delegates the work to it. FileIOException subclasses
 * and FatalApplicationException reach the caller unchanged. Any other exception, including one
 * from the factory lookup itself, is wrapped in FatalApplicationException.
 */
using System;
using System.IO;
using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Savers;
using Garvavan.Evvero.EBConnect.FileIO.Loaders;
using Garvavan.Evvero.EBConnect.FileIO.Data;

namespace Garvavan.Evvero.EBConnect.FileIO
{
	/// <summary>
	/// FileController の概要の説明です。
	/// </summary>
	internal static class FileController
	{
		/// <summary>
		/// ファイルの保存
		/// </summary>
		/// <param name="fileInfo">ファイル情報</param>
		public static void Save(IFileInfo fileInfo)
		{
			try
			{
				// The saver is chosen by the type code alone, so FileType must be set, and match
				// the concrete IFileInfo class, before Save is called.
				BaseFileSaver fileSaver = FileSaverFactory.Create(fileInfo.FileType);
				fileSaver.Save(fileInfo);
			}
			catch(FileWriteException we)
			{
				throw we;
			}
			catch(FileFormatException fe)
			{
				throw fe;
			}
			catch(FileCryptException ce)
			{
				throw ce;
			}
			catch(FileIOException ie)
			{
				throw ie;
			}
			catch(FatalApplicationException ae)
			{
				throw ae;
			}
			catch(Exception oe)
			{
				throw new FatalApplicationException(oe);
			}
		}

		/// <summary>
		/// ファイルの読込
		/// </summary>
		/// <param name="fileInfo">ファイル情報</param>
		public static IFileData Load(IFileInfo fileInfo)
		{
			// This stays null only if the loader itself returns null; every failure path throws
			// instead.
			IFileData fileData = null;
			try
			{
				// 1.1 ファイルローダファクトリを用いてファイルローダインスタンスを作成する。
				BaseFileLoader fileLoader = FileLoaderFactory.Create(fileInfo.FileType);

				// 1.2 データファイル情報を作成する。
				// 1.3 データファイルからCSV文字列を生成する。
				fileData = fileLoader.Load(fileInfo);
			}
			catch(FileCryptException e)
			{
				throw e;
			}
			catch(FileReadException e)
			{
				throw e;
			}
			catch(FileNotExistException e)
			{
				throw e;
			}
			catch(FileFormatException e)
			{
				throw e;
			}
			catch(FileIOException e)
			{
				throw e;
			}
			catch(FatalApplicationException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new FatalApplicationException(e);
			}

			return fileData;
		}
	}
}
