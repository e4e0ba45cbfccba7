using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Core.SSLValidation
{
	/// <summary>
	/// Server certificate check for HTTPS: a certificate the platform accepts passes; one the
	/// platform rejects passes only when its SHA-1 thumbprint was pinned for the host it came
	/// from (or for any host, with host "*").
	/// </summary>
	public class SSLCertificatesMappings
	{
		public const string AnyHost = "*";

		private static readonly SSLCertificatesMappings instance = new SSLCertificatesMappings();
		private readonly Dictionary<string, HashSet<string>> pinned = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

		public static SSLCertificatesMappings Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Trusts the certificate with this thumbprint (hex, any case) for the host.
		/// </summary>
		public void AddMapping(string host, string thumbprint)
		{
			lock (pinned)
			{
				HashSet<string> set;
				if (!pinned.TryGetValue(host, out set))
					pinned[host] = set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				set.Add(thumbprint.Replace(" ", "").Replace(":", ""));
			}
		}

		public bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			if (sslPolicyErrors == SslPolicyErrors.None)
				return true;
			if (certificate == null)
				return false;
			string thumbprint = certificate.GetCertHashString();
			string host = HostOf(sender);
			lock (pinned)
				return IsPinned(host, thumbprint) || IsPinned(AnyHost, thumbprint);
		}

		private bool IsPinned(string host, string thumbprint)
		{
			HashSet<string> set;
			return host != null && pinned.TryGetValue(host, out set) && set.Contains(thumbprint);
		}

		private static string HostOf(object sender)
		{
			WebRequest request = sender as WebRequest;
			return request != null ? request.RequestUri.Host : null;
		}
	}
}
