/*
 * Exception with the code Inconsistent. Besides the cause-forwarding constructors, one takes only
 * a reason code and leaves the cause unset.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal class InconsistentException : BaseApplicationException
  {
    public const string EXCEPTION_CD = "Inconsistent";

    public InconsistentException()
      : base()
    {
    }

    public InconsistentException(Exception innerException)
      : base(innerException)
    {
    }

    /// <summary>
    /// Implicitly calls the parameterless base constructor before storing the reason.
    /// </summary>
    public InconsistentException(string reasonCd)
    {
      this.reasonCd = reasonCd;
    }

    public override string ExceptionCd
    {
      get
      {
        return EXCEPTION_CD;
      }
    }
  }
}
