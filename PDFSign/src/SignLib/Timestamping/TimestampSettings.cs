using System;

namespace SignLib.Timestamping
{
	/// <summary>
	/// RFC 3161 Timestamping authority accuracy.
	/// </summary>
	public class TimestampAccuracy
	{
		/// <summary>
		/// Accuracy value related to a second. If null, then second is not specified.
		/// </summary>
		public string Seconds { get; internal set; }

		/// <summary>
		/// Accuracy value related to a milisecond. If null, then millisecond is not specified.
		/// </summary>
		public string Milliseconds { get; internal set; }

		/// <summary>
		/// Accuracy value related to a microsecond. If null, then microsecond is not specified.
		/// </summary>
		public string Microseconds { get; internal set; }
	};

	/// <summary>
	/// RFC 3161 Timestamping authority settings.
	/// </summary>
	public class TimestampSettings
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TimestampSettings"/> class.
		/// </summary>
		public TimestampSettings()
		{
			// Nonce is on by default so each request carries a random value that the RFC 3161
			// response must echo, tying the response to this request. Certificate, credentials and
			// policy stay null, so the authority applies its own policy.
			this.UseNonce = true;
			// SHA-256 is the default digest for the timestamp request; callers may switch to any
			// other HashAlgorithm value through the setter.
			this.HashAlgorithm = HashAlgorithm.SHA256;
		}

		#endregion

		#region Propeties

		/// <summary>
		/// Gets or sets the authentication certificate, that is used in the request.
		/// </summary>
		/// <remarks>
		/// Value should not be null if <see cref="ServerUrl"/> property specifies timestamping service that requires client to authenticate itself. Certificate should be installed into current user storage (<c>StoreLocation == StoreLocation.CurrentUser</c>).
		/// </remarks>
		public System.Security.Cryptography.X509Certificates.X509Certificate2 AuthenticationCertificate { get; set; }

		/// <summary>
		/// Gets or sets a URL of timestamping authority, which returns a response as a TimeStampResp structure, as specified by RFC 3161, using HTTP POST.
		/// </summary>
		public Uri ServerUrl { get; set; }

		/// <summary>
		/// Gets or sets the object identifier of the policy, under which timestamp should be issued.
		/// </summary>
		/// <remarks>
		/// If the value is null, the timestamping authority in some default policy.
		/// </remarks>
		public System.Security.Cryptography.Oid PolicyOid { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether nonce must be specified in a request.
		/// </summary>
		/// <value>
		/// If <b>nonce</b> must be specified in a request, <b>true</b>; otherwise, <b>false</b>.
		/// </value>
		public bool UseNonce { get; set; }

		/// <summary>
		/// Gets or sets the name of a user, used for authentication at a timestamping service.
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// Gets or sets the password of user, that is used for authentication at a timestamping service.
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets the hash algorithm, that is used for timestamping.
		/// </summary>
		public HashAlgorithm HashAlgorithm { get; set; }

		#endregion
	};
}
