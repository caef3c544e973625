/*
 * Supplies a TLS server-certificate callback that accepts a certificate only when the SSL policy
 * check reported no errors.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Telvonex.RadarTracker.Network
{
    internal class CertificateValidationService
    {
        public CertificateValidationService()
        {
        }

        public RemoteCertificateValidationCallback Callback
        {
            get
            {
                // Each read of this property creates a new delegate.
                return new RemoteCertificateValidationCallback(ValidateServerCertificate);
            }
        }

        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain,
        SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
