/*
 * Writes a bank attachment file from the single input stream in DataRecord[0], taking one of three
 * paths chosen by SetEditParameters. It either zips the whole stream into one archive entry,
 * extracts an archive, or copies records in batches through FileDataToByteArray. The record path
 * shares instance state between calls: readIdx and readRecordIndex track the position,
 * recordLength and dataLength bound it, and isLastRecord ends Save's loop. SetEditParameters must
 * run before any batch because it sets dataLength and rewinds the stream. The finally block in
 * Save closes the input stream whatever happens.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Zengin
{
	/// <summary>
	///   汎用ファイル「全銀 添付ファイル」保存クラス
	/// </summary>
	internal class ZenginAttachmentFileSaver : BaseFileSaver
	{
		/// <summary>
		///   全銀添付ファイル（受信用）レコード区切り文字（正規表現）
		/// </summary>
		private const string INS_SEPARATOR = "^[1-8]$";
		
		/// <summary>
		///   全銀添付ファイル（送信用）レコード区切り文字
		/// </summary>
		private const string DEL_SEPARATOR = "1";
		
		/// <summary>
		///   全銀添付ファイル（受信用）EOF文字
		/// </summary>
		private const string INS_EOF = "1";
		
		/// <summary>
		///   全銀添付ファイル（送信用）EOF文字（正規表現）
		/// </summary>
		private const string DEL_EOF = "^[1-2]$";
		
		/// <summary>
		///   可変長レコードのID値
		/// </summary>
		private const string RECORD_ID_VALIABLE = "0";
		
		/// <summary>
		///   レコード長検査用バイト数
		/// </summary>
		private const int REC_LENGTH_CHECK_BYTES = 2;
		
		/// <summary>
		///   レコード区切り文字のバイト数
		/// </summary>
		private const int RECORD_SEPARATOR_LENGTH = 2;
		
		/// <summary>
		///   最終番ファイルであるかを扱うフラグ
		/// </summary>
		private bool isLastRecord;
		
		/// <summary>
		///   レコード数を扱うフィールド
		/// </summary>
		private int recordCount;
		
		/// <summary>
		///   入出力済みのバイト数を扱うフィールド
		/// </summary>
		private int readIdx;
		
		/// <summary>
		///   ファイルデータサイズを扱うフィールド
		/// </summary>
		private long dataLength;
		
		/// <summary>
		///   レコード区切り文字の編集実行／不実行を扱うフラグ
		/// </summary>
		private bool separatorEditFlag;
		
		/// <summary>
		///   EOF文字の編集実行／不実行を扱うフラグ
		/// </summary>
		private bool eofEditFlag;
		
		/// <summary>
		///   レコード長を扱うフィールド
		/// </summary>
		private long recordLength;
		
		/// <summary>
		///   固定長／可変長判断用フラグ
		/// </summary>
		private bool isVariableRecord;
		
		/// <summary>
		///   送信／受信判断用フラグ
		/// </summary>
		private bool isSendFile;
		
		/// <summary>
		///   XML／非XML判断用フラグ
		/// </summary>
		private bool isXmlFile;
		
		/// <summary>
		///   原本ファイル内にEOF文字の有無を扱うフラグ
		/// </summary>
		private bool eofExists;
		
		/// <summary>
		///   ストリーム
		/// </summary>
		private Stream stream;
		
		/// <summary>
		///   現在レコードの読み込みバイト数
		/// </summary>
		private int readRecordIndex;
		
		/// <summary>
		///   保存
		/// </summary>
		public override void Save(IFileInfo fileInfo)
		{
			// Known exception types pass through the outer catches unchanged; anything else is
			// wrapped in FileIOException with the file type.
			try
			{
				this.isLastRecord = false;
				ZenginAttachmentFileInfo zenginFileInfo = (ZenginAttachmentFileInfo)fileInfo;
				this.stream = zenginFileInfo.FileData.DataRecord[0];

				// 出力ファイルを開く
				FileMode mode = FileMode.Create;
				if (fileInfo.FileMode == FileIOConstants.F_OUTPUT_MODE_APPEND)
				{
					mode = FileMode.Append;
				}

				try
				{
					// Existing files under the data directory have their attributes set to Normal,
					// which clears a read-only flag that would make the FileStream open fail.
					if (File.Exists(fileInfo.FilePath) && fileInfo.FilePath.StartsWith(FileEnvironments.DirData))
					{
						File.SetAttributes(fileInfo.FilePath, FileAttributes.Normal);
					}

					// Must run first: it sets the send, XML and variable-length flags, the record
					// length and dataLength, and rewinds the stream for the record path.
					this.SetEditParameters(zenginFileInfo);

					if (isXmlFile)
					{
						// 送信ファイルの場合、圧縮する
						if (isSendFile)
						{
							// The whole input is copied in 128 KiB chunks. When fewer bytes
							// remain, the buffer shrinks to length % 131072; for example, 300,000
							// bytes gives two full chunks, then 37,856.
							this.stream.Seek(0, SeekOrigin.Begin);
							byte[] data = new byte[128 * 1024];
							long length = this.stream.Length;
							using (MemoryStream ms = new MemoryStream())
							{
								// leaveOpen keeps ms usable after the archive is disposed.
								// Disposing writes the archive's closing directory, so ms is
								// copied to disk only after this using block ends.
								using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
								{
									ZipArchiveEntry zae = zip.CreateEntry(Path.GetFileName(fileInfo.FilePath));
									using (Stream outputStream = zae.Open())
									{
										while (this.stream.Position < length)
										{
											if (length == 0) break;
											if (length < (this.stream.Position + data.Length))
											{
												long l = length % data.Length;
												data = new byte[l];
											}
											this.stream.Read(data, 0, data.Length);
											outputStream.Write(data, 0, data.Length);
											outputStream.Flush();
										}
									}
								}
								// The zipped output is always written with FileMode.Create, so
								// append mode does not apply to it.
								using (FileStream fs = new FileStream(fileInfo.FilePath, FileMode.Create))
								{
									ms.WriteTo(fs);
									ms.Close();
								}
							}
						}
						else
						{
							//解凍して出力処理
							string fileName = null;
							// Opened with leaveOpen so the finally block can still close the input
							// stream.
							using (ZipArchive zip = new ZipArchive(this.stream, ZipArchiveMode.Read, true))
							{
								// Only the last entry's name survives this loop, so just that
								// entry is extracted, overwriting any existing output. An archive
								// with no entries leaves fileName null, GetEntry then throws, and
								// this surfaces as FileWriteException.
								foreach (ZipArchiveEntry entry in zip.Entries)
								{
									fileName = entry.FullName;
								}
								ZipArchiveEntry zap = zip.GetEntry(fileName);
								zap.ExtractToFile(fileInfo.FilePath, true);
							}
						}
					}
					else
					{                        
						using (FileStream updateFile = new FileStream(fileInfo.FilePath, mode))
						{
							// Each call returns one batch of whole records or chunks of a long
							// record, ending once it passes 128 KiB. The last call also adds any
							// EOF byte and sets isLastRecord.
							while (!this.isLastRecord)
							{
								if (this.recordCount != 0)
								{
									mode = FileMode.Append;
								}
								byte[] data = this.FileDataToByteArray(fileInfo);
								updateFile.Write(data, 0, data.Length);
								updateFile.Flush();
							}
						}

						// 検索用にレコード数をセットする
						zenginFileInfo.BlockData.SetResultValues(
							null, null, null, this.recordCount.ToString(), null, null);
					}
				}
				catch (FileFormatException e)
				{
					// 送信ファイルの場合は、エラーをスローする
					if (!isSendFile)
					{
						// For received files a format error is not fatal: the partial output is
						// deleted and the original stream is written unedited in its place, then a
						// placeholder record count is stored.
						try
						{
							File.Delete(fileInfo.FilePath);
							this.SaveOriginalFile(this.stream, fileInfo.FilePath);
						}
						catch (Exception oe)
						{
							throw new FileIOException(fileInfo.FileType, oe);
						}
					}
					// レコード数には適当な数字を入れておく
					zenginFileInfo.BlockData.SetResultValues(null, null, null, "99999999", null, null);

					// Send files also get the placeholder count, and then the format error is
					// rethrown.
					if (isSendFile)
					{
						throw e;
					}
				}
				catch (FileIOException ee)
				{
					throw ee;
				}
				catch (Exception oe)
				{
					throw new FileWriteException(fileInfo.FileType, oe);
				}
				finally
				{
					// Closes the input stream on every path, including after SaveOriginalFile has
					// read it.
					zenginFileInfo.FileData.DataRecord[0].Close();
				}
			}
			catch (FileFormatException e)
			{
				throw e;
			}
			catch (FileWriteException e)
			{
				throw e;
			}
			catch (FileIOException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new FileIOException(fileInfo.FileType, e);
			}
		}

		/// <summary>
		///   ファイルデータをバイト配列に変換する
		/// </summary>
		protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
		{
			byte[] buf = null;

            try
            {
				ArrayList byteList = new ArrayList();
				// CRLF, encoded as Shift_JIS, is compared byte for byte with the two bytes after
				// each record; 0x1A is the same EOF byte that SetEditParameters looks for.
				byte[] separator = CommonConstants.ENCODING_SHIFT_JIS.GetBytes("\r\n");
				byte[] eof = { 0x1A };                    
                // An empty stream skips straight to the end-of-data step, so the single batch
                // holds nothing or only an added EOF byte.
                if (0 < this.stream.Length)
                {
                    // dataLength excludes a trailing EOF byte, so that byte is never copied as
                    // record data.
                    while (this.readIdx < this.dataLength)
                    {
                        // At the start of a variable-length record, two bytes are read and then
                        // seeked back to get its length, so the prefix stays part of the record. A
                        // length of 2 or less is rejected.
                        if (this.isVariableRecord && this.readRecordIndex == 0)
                        {
                            // 先頭でレコード長を記憶する
                            if (this.readIdx + REC_LENGTH_CHECK_BYTES <= this.stream.Length)
                            {
                                byte[] recLength = new byte[REC_LENGTH_CHECK_BYTES];
                                this.stream.Read(recLength, 0, recLength.Length);
                                stream.Seek(-recLength.Length, SeekOrigin.Current);
                                this.recordLength = DataUtilities.BinaryToNumber(recLength);
                                if (this.recordLength <= recLength.Length)
                                {
                                    throw new FileFormatException(fileInfo.FileType);
                                }
                            }
                            else
                            {
                                throw new FileFormatException(fileInfo.FileType);
                            }
                        }

                        // レコード単位に処理を判断
                        if (this.readRecordIndex + 128 * 1024 < this.recordLength)
                        {
                            byte[] buffer = new byte[128 * 1024];
                            this.stream.Read(buffer, 0, buffer.Length);
                            this.readIdx += buffer.Length;
							byteList.AddRange(buffer);
                            this.readRecordIndex += buffer.Length;
                        }
                        else
                        {
                            int remainSize = (int)(this.recordLength - this.readRecordIndex);
                            // A record that would run past dataLength is a format error. For
                            // example, a fixed length of 100 over 250 bytes fails on the third
                            // record.
                            if (this.readIdx + remainSize <= this.dataLength)
                            {
                                byte[] buffer = new byte[remainSize];
                                this.stream.Read(buffer, 0, remainSize);
								byteList.AddRange(buffer);
                                this.recordCount++;
                                this.readIdx += remainSize;
                                this.readRecordIndex = 0;

								bool isSeparator = false;
                                // The two bytes after the record are checked only if they lie
                                // inside dataLength. A CRLF is consumed and kept, except on send
                                // with separatorEditFlag, where it is dropped. Anything else is
                                // seeked back so that it starts the next record.
                                if (this.readIdx + RECORD_SEPARATOR_LENGTH <= this.dataLength)
                                {
                                    // レコード区切り文字の存在を確認する
                                    byte[] sepBuffer = new byte[RECORD_SEPARATOR_LENGTH];
                                    this.stream.Read(sepBuffer, 0, RECORD_SEPARATOR_LENGTH);

                                    if (DataUtilities.CompareBytes(sepBuffer, separator))
                                    {
                                        if ((this.isSendFile && !this.separatorEditFlag)
                                            || !this.isSendFile)
                                        {
											byteList.AddRange(sepBuffer);
                                        }
                                        this.readIdx += RECORD_SEPARATOR_LENGTH;
										isSeparator = true;
                                    }
                                    else
                                    {
                                        this.stream.Seek(-RECORD_SEPARATOR_LENGTH, SeekOrigin.Current);
                                    }
                                }

								// 受信時にレコード区切り文字が無い場合は、ここでレコード区切り文字を補う
								if (!this.isSendFile && !isSeparator && this.separatorEditFlag)
								{
									if (RECORD_SEPARATOR_LENGTH <= buffer.Length)
									{
										byte[] sepBuffer = new byte[RECORD_SEPARATOR_LENGTH];
										Array.Copy(buffer, buffer.Length - sepBuffer.Length, sepBuffer, 0, sepBuffer.Length);

										if (DataUtilities.CompareBytes(sepBuffer, separator))
										{
											isSeparator = true;
										}
									}
									if (!isSeparator)
									{
										byteList.AddRange(separator);
									}
								}
                            }
                            else
                            {
                                throw new FileFormatException(fileInfo.FileType);
                            }
                        }

                        // The batch ends after the record or chunk that pushes it past 128 KiB, so
                        // Save writes the file in pieces.
                        if (128 * 1024 < byteList.Count)
                        {
                            break;
                        }
                    }
                }

				
				// Once all data is consumed, EOF handling depends on direction. On send, 0x1A is
				// written back only if the original had it and removal was not requested. On
				// receive, it is written if the original had it or adding was requested.
				if (this.dataLength <= this.readIdx)
				{
					if (this.isSendFile)
					{
						if (this.eofExists && !this.eofEditFlag)
						{
							byteList.AddRange(eof);
						}
					}
					else
					{
						if (this.eofExists || this.eofEditFlag)
						{
							byteList.AddRange(eof);
						}
					}
					this.isLastRecord = true;
				}

				buf = (byte[])byteList.ToArray(typeof(byte));
            }
			catch (FileFormatException ffe)
			{
				throw ffe;
			}
            catch (Exception e)
            {
                // FileFormatException passes through so Save can store received data unedited;
                // other errors become FileIOException.
                throw new FileIOException(fileInfo.FileType, e);
            }

			return buf;
		}

		/// <summary>
		///   オリジナルのファイルを保存する
		/// </summary>
		/// <param name="stream">保存するデータ</param>
		/// <param name="filePath">保存先ファイルパス</param>
		private void SaveOriginalFile(Stream stream, string filePath)
		{
			// Rewinds because the failed record copy left the stream partway through. Append mode
			// creates the file afresh, since Save deleted it just before.
			stream.Seek(0, SeekOrigin.Begin);
			byte[] data = new byte[128 * 1024];
			long length = stream.Length;
			using (FileStream fileStream = new FileStream(filePath, FileMode.Append))
			{
				while (stream.Position < length)
				{
					if (length == 0) break;
					if (length < (stream.Position + data.Length))
					{
						long l = length % data.Length;
						data = new byte[l];
					}
					stream.Read(data, 0, data.Length);
					fileStream.Write(data, 0, data.Length);
					fileStream.Flush();
				}
			}
		}

		/// <summary>
		///   編集用パラメタを設定する
		/// </summary>
		/// <param name="zenginFileInfo">ファイル情報</param>
		private void SetEditParameters(ZenginAttachmentFileInfo zenginFileInfo)
		{
			// The file type codes choose direction and format; one listed code sets both send and
			// XML.
			if ("02030002".Equals(zenginFileInfo.FileType)
				|| "02030003".Equals(zenginFileInfo.FileType))
			{
				this.isSendFile = true;
			}
			if ("01030007".Equals(zenginFileInfo.FileType)
				|| "02030003".Equals(zenginFileInfo.FileType))
			{
				this.isXmlFile = true;
			}

			// RecordID "0" marks variable-length records, whose lengths are read per record.
			// Otherwise RecordCount holds the fixed length, and 0 or less makes the whole stream
			// one record. A non-numeric value makes Int32.Parse throw, which Save reports as
			// FileWriteException.
			if (RECORD_ID_VALIABLE.Equals(zenginFileInfo.RecordID))
			{
				this.isVariableRecord = true;
			}
			else
			{
				// 固定長の場合は、レコード長を取得する
				this.recordLength = Int32.Parse(zenginFileInfo.RecordCount);

				// 改行無しの場合、レコード数にファイルサイズが入っている
				if (this.recordLength <= 0)
				{
					this.recordLength = this.stream.Length;
				}
			}

			// XML files skip this block, so their edit flags stay false and dataLength stays 0;
			// only the record path uses them.
			if (!this.isXmlFile)
			{
				// 編集用のフラグ初期化
				if (this.isSendFile)
				{
					// レコード区切り文字編集フラグ（「1付加」の場合）
					if (DEL_SEPARATOR.Equals(zenginFileInfo.SentRecordSeparator))
					{
						this.separatorEditFlag = true;
					}
					// EOF編集フラグ（「1削除／2削除」の場合）
					if (Regex.IsMatch(zenginFileInfo.SentRecordEof, DEL_EOF))
					{
						// Both "1" and "2" match, so either value removes the EOF byte on send.
						this.eofEditFlag = true;
					}
				}
				else
				{
					// レコード区切り文字編集フラグ（「なし」の場合は処理しない）
					if (Regex.IsMatch(zenginFileInfo.ReceivedRecordSeparator, INS_SEPARATOR))
					{
						// Any single digit from 1 to 8 enables adding CRLF on receive; other
						// values leave it off.
						this.separatorEditFlag = true;
					}
					// EOF編集フラグ（「1付加」の場合）
					if (INS_EOF.Equals(zenginFileInfo.ReceivedRecordEof))
					{
						this.eofEditFlag = true;
					}
				}
				// 原本ファイルのEOF有無
				byte[] eof = { 0x1A };
				// An empty stream leaves dataLength at 0, so FileDataToByteArray goes straight to
				// the end-of-data step.
				if (eof.Length <= this.stream.Length)
				{
					byte[] eofBuffer = new byte[eof.Length];
					// Only the last byte is checked. When it is 0x1A, dataLength stops before it,
					// so the byte is handled as EOF rather than as data.
					this.stream.Seek(-eof.Length, SeekOrigin.End);
					this.stream.Read(eofBuffer, 0, eofBuffer.Length);
					if (DataUtilities.CompareBytes(eofBuffer, eof))
					{
						this.eofExists = true;
						this.dataLength = this.stream.Length - eof.Length;
					}
					else
					{
						this.dataLength = this.stream.Length;
					}
					// Rewinds after the check, since FileDataToByteArray reads from the current
					// position with readIdx starting at 0.
					this.stream.Seek(0, SeekOrigin.Begin);
				}
			}
		}
	}
}
