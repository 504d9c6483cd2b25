/*
 * Keeps contexts keyed by session id in a Hashtable. It supports lookup, removal of finished
 * contexts and a list of unfinished ones, judging each context by BusinessContext.IsInBusiness.
 */
using System.Collections;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.Business.Control
{
  /// <summary>
  /// EBCommon.Business.BusinessContextオブジェクトを保持しているコレクション。
  /// </summary>
  internal class BusinessContextList
  {
    /// <summary>ハッシュテーブル</summary>
    private Hashtable contextList;

    public BusinessContextList()
    {
      contextList = new Hashtable();
    }

    /// <summary>
    /// 指定したキーに関連付けられた要素を取得します。
    /// </summary>
    /// <remarks>禁止</remarks>
    public BusinessContext this[string sessionId]
    {
      get
      {
        BusinessContext result = null;

        // A null key returns null on get and is ignored on set, since Hashtable rejects null keys.
        if (sessionId != null)
        {
          result = (BusinessContext)contextList[sessionId];
        }
        return result;
      }
      set
      {
        if (sessionId != null)
        {
          contextList[sessionId] = value;
        }
      }
    }

    /// <summary>
    /// 処理が完了したContextを削除します。
    /// </summary>
    public void Clear()
    {
      // Keys are gathered first because removing entries while enumerating the Hashtable's Values
      // would break the enumeration. Removal uses each context's own SessionId, the same key
      // AddToList stores it under. Contexts with an empty session id are kept.
      List<string> keyList = new List<string>();

      // contextListに保持している Context の Value を一覧で参照
      // （本オブジェクトで以下の処理実施中に先に参照しているContextの値が変わってしまわないように、
      //   いったん参照一覧を作成する)
      foreach (BusinessContext i in contextList.Values)
      {
        // Contextが利用中でなければ key を「削除対象 key 情報」リストに追加
        if (!i.IsInBusiness && !string.IsNullOrEmpty(i.SessionId))
        {
          keyList.Add(i.SessionId);
        }
      }

      // 「削除対象 key 情報」リストに含まれるContextを削除
      foreach (string key in keyList.ToArray())
      {
        contextList.Remove(key);
      }
    }

    /// <summary>
    /// 処理が未完了のContextを取得します。
    /// </summary>
    public List<string> GetInBusinessList()
    {
      List<string> inBusinessList = new List<string>();

      // contextListに保持している Context の Value を一覧で参照
      foreach (BusinessContext i in contextList.Values)
      {
        // 「処理未完」状態のContextキーを抽出し、「処理未完」Context情報リストに追加
        if (i.IsInBusiness)
        {
          // Session ids are read from the contexts themselves, so the list holds whatever
          // SessionId each unfinished context carries.
          inBusinessList.Add(i.SessionId);
        }
      }

      return inBusinessList;
    }
  }
}
