/*
 * Defines the library's exception types and a list that gathers caught exceptions. Each exception
 * type reports a fixed code string through its ExceptionCd override. Most derive from
 * BaseApplicationException, while EnvironmentSettingsException, BootFailureException and
 * ServiceFailureException derive from BaseException. ApplicationExceptionList turns any exception
 * that is not a BaseApplicationException into a FatalApplicationException before storing it, so
 * every entry can be read as BaseApplicationException, and Current returns the latest one.
 */
using System;
using System.Collections;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// EBConnectライブラリの回復不可能な例外
    /// </summary>
    internal class FatalApplicationException : BaseApplicationException
    {
        /// <summary>
        /// Code returned by ExceptionCd. FatalApplicationException is also the type
        /// ApplicationExceptionList uses to wrap other exceptions.
        /// </summary>
        public const string EXCEPTION_CD = "FatalApplication";

        public FatalApplicationException()
        {
        }

        public FatalApplicationException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// Stores the reason and detail codes in fields inherited from the base class; the other
        /// constructors leave them unset.
        /// </summary>
        public FatalApplicationException(String reasonCd, String detailCd, Exception innerException)
            : base(innerException)
        {
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
        }

        public override String ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }
    }

    /// <summary>
    /// ダブルアクティベートが発生した際の例外
    /// </summary>
    internal class DuplicateActivationException : BaseApplicationException
    {
        /// <summary>
        /// Fixed code reported through ExceptionCd for this type.
        /// </summary>
        public const string EXCEPTION_CD = "DuplicateActivation";

        public DuplicateActivationException()
        {
        }

        public DuplicateActivationException(Exception innerException)
            : base(innerException)
        {
        }

        public override String ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }
    }

    /// <summary>
    /// アプリケーション設定でエラーが発生した際の例外
    /// </summary>
    internal class AppSettingsFailureException : BaseApplicationException
    {
        /// <summary>
        /// Fixed code reported through ExceptionCd for this type.
        /// </summary>
        public const string EXCEPTION_CD = "AppSettingsFailure";

        public AppSettingsFailureException()
        {
        }

        public AppSettingsFailureException(Exception innerException)
            : base(innerException)
        {
        }

        public override String ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }
    }

    /// <summary>
    /// 環境設定でエラーが発生した際の例外（外字）
    /// </summary>
    internal class EnvironmentSettingsException : BaseException
    {
        /// <summary>
        /// Fixed code for EnvironmentSettingsException; this type derives from BaseException.
        /// </summary>
        public const string EXCEPTION_CD = "EnvironmentSettings";

        public EnvironmentSettingsException()
        {
        }

        public EnvironmentSettingsException(Exception innerException)
            : base(innerException)
        {
        }

        public override String ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }
    }

    /// <summary>
    /// 対応外OSの場合にスローされる例外（外字）
    /// </summary>
    internal class NotSupportedOSVersionException : BaseApplicationException
    {
        /// <summary>
        /// Fixed code reported through ExceptionCd for this type.
        /// </summary>
        public const string EXCEPTION_CD = "NotSupportedOSVersion";

        public NotSupportedOSVersionException()
        {
        }

        public NotSupportedOSVersionException(Exception innerException)
            : base(innerException)
        {
        }

        public override String ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }
    }

    /// <summary>
    /// 停止済のオブジェクトを操作しようとした場合に発生する例外
    /// </summary>
    internal class ObjectClosedException : BaseApplicationException
    {
        /// <summary>
        /// Fixed code reported through ExceptionCd for this type.
        /// </summary>
        public const string EXCEPTION_CD = "ObjectClosed";

        public ObjectClosedException()
        {
        }

        public ObjectClosedException(Exception innerException)
            : base(innerException)
        {
        }

        public override String ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }
    }


    /// <summary>
    /// 業務アプリケーションブート・ファシリティクラスにおいて、
    /// 業務アプリケーションの起動に失敗した場合にスローされる例外
    /// </summary>
    internal class BootFailureException : BaseException
    {
        /// <summary>
        /// Fixed code for BootFailureException; this type derives from BaseException.
        /// </summary>
        public const string EXCEPTION_CD = "BootFailure";

        public BootFailureException()
        {
        }

        public BootFailureException(Exception innerException)
            : base(innerException)
        {
        }

        public override String ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }
    }

    /// <summary>
    /// EB-業務間の通信が失敗した場合（非同期送信の場合、送信要求が失敗した場合）にスローされる例外（外字）
    /// </summary>
    internal class ServiceFailureException : BaseException
    {
        /// <summary>
        /// Fixed code for ServiceFailureException; this type derives from BaseException.
        /// </summary>
        public const string EXCEPTION_CD = "ServiceFailure";

        public ServiceFailureException()
        {
        }

        public ServiceFailureException(Exception innerException)
            : base(innerException)
        {
        }

        public override String ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }
    }


    /// <summary>
    /// EBConnectライブラリで例外が発生した場合のログ出力の内容を保持したクラス
    /// </summary>
    internal class ApplicationExceptionList : ICollection
    {
        /// <summary>
        /// 例外一覧
        /// </summary>
        private readonly ArrayList exList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ApplicationExceptionList()
        {
            // Starts empty; Count is 0 and Current is null until Add is called.
            exList = new ArrayList();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ex">例外オブジェクト</param>
        public ApplicationExceptionList(Exception ex)
        {
            exList = new ArrayList();

            // A null exception is ignored, which gives the same empty list as the parameterless
            // constructor.
            if (ex != null)
            {
                // 外部リソースが検知した場合
                BaseApplicationException bae = CastAsAppException(ex);

                exList.Add(bae);
            }
        }

        /// <summary>
        /// 外部リソースで発生した例外を処理する
        /// </summary>
        /// <param name="ex">外部リソースで発生した例外</param>
        public void Add(Exception ex)
        {
            // Null is ignored. Anything else is stored after CastAsAppException, so the list holds
            // only BaseApplicationException instances, and duplicates are kept.
            if (ex != null)
            {
                // 外部リソースが検知した場合
                BaseApplicationException bae = CastAsAppException(ex);

                exList.Add(bae);
            }
        }

        /// <summary>
        /// 現在の回は発生した例外
        /// </summary>
        public BaseApplicationException Current
        {
            get
            {
                BaseApplicationException bae = null;

                // Returns the last added entry, or null when the list is empty instead of
                // throwing.
                if (0 < exList.Count)
                {
                    bae = (BaseApplicationException)exList[exList.Count - 1];
                }

                return bae;
            }
        }

        /// <summary>
        /// 例外削除
        /// </summary>
        /// <param name="bae">BaseApplicationExceptionクラス</param>
        public void Remove(BaseApplicationException bae)
        {
            // ArrayList.Remove drops the first matching entry and does nothing if the entry is
            // absent.
            exList.Remove(bae);
        }

        /// <summary>
        /// 例外一覧のエントリ数
        /// </summary>
        public int Count
        {
            get
            {
                return exList.Count;
            }
        }

        /// <summary>
        /// インデクサ
        /// </summary>
        /// <param name="i">インデックス</param>
        /// <returns>BaseApplicationException</returns>
        public BaseApplicationException this[int i]
        {
            get
            {
                // Index 0 is the oldest entry; an index outside 0 to Count-1 throws
                // ArgumentOutOfRangeException.
                return (BaseApplicationException)exList[i];
            }
        }

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            exList.Clear();
        }

        /// <summary>
        /// 同期されているかどうか
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                // The inner ArrayList is not a synchronized wrapper, so this reports false;
                // callers that share the list must lock SyncRoot themselves.
                return exList.IsSynchronized;
            }
        }

        /// <summary>
        /// 列挙のスレッド・セーフ
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return exList.SyncRoot;
            }
        }

        /// <summary>
        /// 外部リソースで発生した例外をアプリケーション
        /// ライブラリで定義しているBaseApplicationExceptionクラスに変換する
        /// </summary>
        /// <param name="ex">外部リソースで発生した例外</param>
        /// <returns>BaseApplicationExceptionクラス</returns>
        private BaseApplicationException CastAsAppException(Exception ex)
        {
            // An exception already of this type passes through unchanged; any other type becomes
            // the inner exception of a new FatalApplicationException. Example: an IOException is
            // stored as a FatalApplicationException whose ExceptionCd is FatalApplication.
            BaseApplicationException bae = ex as BaseApplicationException;

            if (bae == null)
            {
                bae = new FatalApplicationException(ex);
            }
            return bae;
        }

        /// <summary>
        /// 例外一覧をコピー
        /// </summary>
        /// <param name="array">出力先配列</param>
        /// <param name="index">開始位置</param>
        public void CopyTo(Array array, int index)
        {
            // Copies the stored entries in insertion order, starting at index in the target array.
            exList.CopyTo(array, index);
        }

        /// <summary>
        /// 例外一覧から列挙子を作成
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Returns the ArrayList's own enumerator, so changing the list during enumeration
            // makes it throw InvalidOperationException.
            return exList.GetEnumerator();
        }
    }
}
