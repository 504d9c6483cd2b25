/*
 * Wraps a service request or response telegram, requires it to expose a non-null com property, and
 * reads nested property values from it by dotted path through reflection.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
  using System;
  using System.Reflection;
  using Garvavan.Evvero.EBConnect.WebReferences;

  internal class EBTelegramWrapper
  {
    private const string SYNTAX_CODE = ".";

    private const string TGM_FIELD_COM = "com";

    private Com com;

    private object telegram;

    public EBTelegramWrapper(object telegram)
    {
      if (telegram == null)
      {
        throw new ArgumentNullException();
      }

      // The property name is matched case-sensitively, and a com value of another type throws
      // InvalidCastException here.
      com = (Com)GetFiledValue(TGM_FIELD_COM, telegram);
      if (com == null)
      {
        throw new ArgumentException();
      }

      this.telegram = telegram;
    }

    public object Telegram
    {
      get
      {
        return this.telegram;
      }
    }

    public Com Com
    {
      get
      {
        return this.com;
      }
    }

    /// <summary>
    /// Walks a dotted path, for example "com.x" reads com and then its x property, stopping at the
    /// first null. Returns null for a null or unresolvable path, and also when the result equals
    /// the telegram itself.
    /// </summary>
    public object GetFiledValue(string fieldName)
    {
      object value = null;
      object tmpTarget = telegram;

      if (fieldName != null)
      {
        string[] names = fieldName.Split(SYNTAX_CODE.ToCharArray());

        // フィールド名完全修飾名のフィールドごとにPropertyInfoを取得する
        foreach (string name in names)
        {
          tmpTarget = GetFiledValue(name, tmpTarget);
          if (tmpTarget == null) { break; }
        }
      }

      if (tmpTarget != null && !tmpTarget.Equals(telegram))
      {
        value = tmpTarget;
      }

      return value;
    }

    /// <summary>
    /// Returns null when the target is null, when the public property is absent, or when reading it
    /// throws, because any exception here is caught and ignored.
    /// </summary>
    private object GetFiledValue(string fieldName, object target)
    {
      object value = null;

      if (target != null)
      {
        Type telegramType = target.GetType();
        try
        {
          PropertyInfo pi = telegramType.GetProperty(fieldName);
          if (pi != null)
          {
            value = pi.GetValue(target, null);
          }
        }
        catch (Exception e)
        {
        }
      }

      return value;
    }
  }
}
