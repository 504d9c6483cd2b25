/*
 * Defines nine application exception types that differ only in the code their ExceptionCd property
 * returns. Each type has a parameterless constructor and one that passes a wrapped exception to
 * BaseApplicationException. BaseExHandler uses this code as the first segment of its result-code
 * mapping keys, so each constant must match keys held in the ExResultCd mapping.
 */
using System;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	internal class IllegalMethodPermissionException : BaseApplicationException
	{
		/// <summary>
		/// With method name ActivateToken and no reason or detail code, BaseExHandler looks up
		/// "IllegalMethodPermission_ActivateToken" first and then "IllegalMethodPermission" alone.
		/// </summary>
		public const string EXCEPTION_CD = "IllegalMethodPermission";

		public IllegalMethodPermissionException()
		{
		}

		/// <summary>
		/// Hands the wrapped exception to the base constructor; every other type here repeats this
		/// pair of constructors unchanged.
		/// </summary>
		public IllegalMethodPermissionException(Exception innerException) : base(innerException)
		{
		}

		/// <summary>
		/// Returns the class constant, so instances of one type differ in their mapping keys only
		/// through their reason and detail codes.
		/// </summary>
		public override string ExceptionCd
		{
			get {
				return EXCEPTION_CD;
			}
		}
	}

	internal class CertKeyGenerateException : BaseApplicationException
	{
		public const string EXCEPTION_CD = "CertKeyGenerate";

		public CertKeyGenerateException()
		{
		}

		public CertKeyGenerateException(Exception innerException) : base(innerException)
		{
		}

		public override string ExceptionCd
		{
			get {
				return EXCEPTION_CD;
			}
		}
	}

	internal class ClientCertImportException : BaseApplicationException
	{
		public const string EXCEPTION_CD = "ClientCertImport";

		public ClientCertImportException()
		{
		}

		public ClientCertImportException(Exception innerException) : base(innerException)
		{
		}

		public override string ExceptionCd
		{
			get {
				return EXCEPTION_CD;
			}
		}
	}

	internal class ClientCertConfigUpdateException : BaseApplicationException
	{
		public const string EXCEPTION_CD = "ClientCertConfigUpdate";

		public ClientCertConfigUpdateException()
		{
		}

		public ClientCertConfigUpdateException(Exception innerException) : base(innerException)
		{
		}

		public override string ExceptionCd
		{
			get {
				return EXCEPTION_CD;
			}
		}
	}

	internal class UpdatedCertNotExistException : BaseApplicationException
	{
		public const string EXCEPTION_CD = "UpdatedCertNotExist";

		public UpdatedCertNotExistException()
		{
		}

		public UpdatedCertNotExistException(Exception innerException) : base(innerException)
		{
		}

		public override string ExceptionCd
		{
			get {
				return EXCEPTION_CD;
			}
		}
	}

	internal class AfterObtainingCertException : BaseApplicationException
	{
		public const string EXCEPTION_CD = "AfterObtainingCert";

		public AfterObtainingCertException()
		{
		}

		public AfterObtainingCertException(Exception innerException) : base(innerException)
		{
		}

		public override string ExceptionCd
		{
			get {
				return EXCEPTION_CD;
			}
		}
	}

	internal class BadBizResultException : BaseApplicationException
	{
		public const string EXCEPTION_CD = "BadBizResult";

		public BadBizResultException()
		{
		}

		public BadBizResultException(Exception innerException) : base(innerException)
		{
		}

		public override string ExceptionCd
		{
			get {
				return EXCEPTION_CD;
			}
		}
	}

	internal class ThreadNotAbortedException : BaseApplicationException
	{
		public const string EXCEPTION_CD = "ThreadNotAborted";

		public ThreadNotAbortedException()
		{
		}

		public ThreadNotAbortedException(Exception innerException) : base(innerException)
		{
		}

		public override string ExceptionCd
		{
			get {
				return EXCEPTION_CD;
			}
		}
	}

	/// <summary>
	/// ThreadNotAborted and ThreadAborted differ only in this string; renaming either constant
	/// changes which mapping entries match.
	/// </summary>
	internal class ThreadAbortedException : BaseApplicationException
	{
		public const string EXCEPTION_CD = "ThreadAborted";

		public ThreadAbortedException()
		{
		}

		public ThreadAbortedException(Exception innerException) : base(innerException)
		{
		}

		public override string ExceptionCd
		{
			get {
				return EXCEPTION_CD;
			}
		}
	}
}
