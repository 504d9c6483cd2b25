/*
 * Keeps an ordered ArrayList of BaseApplicationException objects and exposes it as a non-generic
 * ICollection. Every exception that enters through the constructor or Add passes through
 * CastAsAppException, so an exception of any other type is wrapped in a FatalApplicationException
 * before it is stored, and the list holds only BaseApplicationException instances. Null arguments
 * are ignored rather than stored. Current reads the most recently added entry, while the indexer,
 * Count, CopyTo, enumeration and synchronization members delegate straight to the inner list.
 */
using System;
using System.Collections.Generic;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;
using System.Collections;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// ベースアプリケーション構成からスローされる例外をリストアップしたクラスです。
    /// </summary>
    internal class ApplicationExceptionList : ICollection
    {
        /// <summary>API内部コードで発生したベースアプリケーション構成からスローされる例外のリスト</summary>
        private readonly ArrayList exList;

        /// <summary>
        /// ベースアプリケーション構成からスローされる例外の一覧オブジェクトを初期化を実行します。
        /// </summary>
        public ApplicationExceptionList()
        {
            exList = new ArrayList();
        }

        /// <summary>
        /// 例外オブジェクトから初期化を実行します。
        /// </summary>
        /// <param name="ex">例外オブジェクト</param>
        /// <remarks>
        /// <para>提供されるオブジェクトは本リストに追加されデータソースの集合にセットされます。</para>
        /// </remarks>
        /// <see cref="M:Garvavan.Evvero.EBConnect.ApplicationExceptionList.Add(System.Exception)"/>
        public ApplicationExceptionList(Exception ex)
        {
            exList = new ArrayList();
            // A null argument leaves the list empty, so Count is 0 and Current returns null.
            if (ex != null)
            {
                BaseApplicationException baeObj = CastAsAppException(ex);
                exList.Add(baeObj);
            }
        }

        /// <summary>
        /// 現在のベースアプリケーション構成からスローされる例外を参照を取得します。
        /// </summary>
        public BaseApplicationException Current
        {
            get
            {
                BaseApplicationException baeObj = null;
                // On an empty list this returns null instead of throwing; otherwise it returns the
                // last entry. For example, after Add(a) then Add(b), Current is b, and after
                // Remove(b) it is a again.
                if (0 < exList.Count)
                {
                    baeObj = (BaseApplicationException) exList[exList.Count - 1];
                }
                return baeObj;
            }
        }

        /// <summary>
        /// 格納されているベースアプリケーション構成からスローされる例外の数を返します。
        /// </summary>
        public int Count
        {
            get
            {
                return exList.Count;
            }
        }

        /// <summary>
        /// 対象インデックスのベースアプリケーション構成からスローされる例外を取得します。
        /// </summary>
        /// <param name="i">0から始まる数値インデックス</param>
        /// <returns>ベースアプリケーション構成からスローされる例外</returns>
        public BaseApplicationException this[int i]
        {
            get
            {
                // ArrayList does the range check and throws ArgumentOutOfRangeException when i is
                // below 0 or at least Count. The cast cannot fail, because both paths that add
                // entries convert them to BaseApplicationException first.
                return (BaseApplicationException) exList[i];
            }
        }

        /// <summary>
        /// 非スレッドセーフ制御、またはスレッドセーフ制御によるアクセスであるかを判定します。
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                // Reports the inner list's flag, which is false for a list made with new
                // ArrayList(), so callers that share the list across threads must lock SyncRoot
                // themselves.
                return exList.IsSynchronized;
            }
        }

        /// <summary>
        /// 集合への同期アクセスを取得します。
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return exList.SyncRoot;
            }
        }

        /// <summary>
        /// リストに値を挿入します。
        /// </summary>
        /// <param name="ex">例外オブジェクト</param>
        public void Add(Exception ex)
        {
            if (ex != null)
            {
                BaseApplicationException baeObj = CastAsAppException(ex);
                exList.Add(baeObj);
            }
        }

        /// <summary>
        /// 一覧から指定の例外を除外します。
        /// </summary>
        /// <param name="bae">ベースアプリケーション構成からスローされる例外</param>
        public void Remove(BaseApplicationException bae)
        {
            // ArrayList.Remove deletes the first matching entry and does nothing when none
            // matches. A non-application exception is stored as its new FatalApplicationException
            // wrapper, so the wrapper read back from this list is what must be passed here.
            exList.Remove(bae);
        }

        /// <summary>
        /// ベースアプリケーション構成からスローされる例外の一覧をクリアします。
        /// </summary>
        public void Clear()
        {
            exList.Clear();
        }

        /// <summary>
        /// <see cref="Garvavan.Evvero.EBConnect.BaseApplicationException"/>の型にキャストします。
        /// </summary>
        /// <param name="ex">例外オブジェクト</param>
        /// <returns>ベースアプリケーション構成からスローされる例外</returns>
        private BaseApplicationException CastAsAppException(Exception ex)
        {
            BaseApplicationException baeObj = ex as BaseApplicationException;
            // The as cast yields null for any other exception type, and such input is handed to
            // the FatalApplicationException(Exception) constructor. An exception that is already
            // of the base type is stored as the same object.
            if (baeObj == null)
            {
                baeObj = new FatalApplicationException(ex);
            }
            return baeObj;
        }

        /// <summary>
        /// 集合が包容する全ての要素をシステム配列にコピーします。
        /// </summary>
        /// <param name="array">システム配列</param>
        /// <param name="index">0から始まるインデックス</param>
        public void CopyTo(Array array, int index)
        {
            exList.CopyTo(array, index);
        }

        /// <summary>
        /// 集合の要素数を反復処理する列挙子を返します。
        /// </summary>
        /// <returns>列挙子</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Yields the stored BaseApplicationException objects typed as object. Like any
            // ArrayList enumerator, it throws InvalidOperationException if Add, Remove or Clear
            // runs during the iteration.
            return exList.GetEnumerator();
        }
    }
}
