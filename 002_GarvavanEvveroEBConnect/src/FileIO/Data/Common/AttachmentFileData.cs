/*
 * Wraps a caller-supplied array of attachment streams. Record returns a copy of the array, and
 * null stays null. The streams themselves are shared, so reading through one moves its position
 * for every holder.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
	class AttachmentFileData : IFileData
	{
		private Stream[] record;
		public AttachmentFileData(Stream[] record)
		{
			this.record = record;
		}

		/// <summary>
		/// 添付ファイルリスト情報プロパティ
		/// </summary>
		public Stream[] Record
		{
			get
			{
				Stream[] ret = null;
				if( null != this.record )	{
					ret = new Stream[ this.record.Length ];
					record.CopyTo(ret, 0);
				}
				return ret;
			}
		}
	}
}
