/*
 * Builds a URL from the device's address and a path, sends a GET or POST with the device's
 * credentials, and returns the response body read as UTF-8. The device's security flags choose
 * https over http and restrict credentials to digest authentication. Redirects are not followed
 * but raised as errors. Failures become authentication or connection exceptions.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Telvonex.RadarTracker.Network
{
    /// <summary>
    /// Calls a device's HTTP API.
    /// </summary>
    public class DeviceService : IRestApi
    {
        #region --- Interface ---

        public string CallPostMethod(Device device, string path, byte[] postData, string contentType = null)
        {
            // POST bodies default to JSON when no content type is given.
            return CallMethod(device, path, postData, contentType ?? "application/json");
        }

        public string CallGetMethod(Device device, string path)
        {
            // A null body is what makes CallMethod send a GET.
            return CallMethod(device, path, null, null);
        }

        #endregion

        /// <summary>
        /// Sends a GET request, or a POST request where there is data to post, and returns the response body.
        /// </summary>
        private string CallMethod(Device device, string path, byte[] postData, string contentType)
        {
            var scheme = device.SecurityFlags.HasFlag(SecurityFlags.forceHttps) ? "https" : "http";
            // The path is appended directly after the address, so it needs its own leading slash.
            var uri = new Uri(string.Format("{0}://{1}{2}", scheme, device.Address, path));
            var credential = new NetworkCredential(device.UserName, device.Password);

            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.AllowAutoRedirect = false;
            request.ServerCertificateValidationCallback = new CertificateValidationService().Callback;
            if (device.SecurityFlags.HasFlag(SecurityFlags.forceDigest))
            {
                // Registering the credential for Digest only keeps it from being offered to a
                // Basic authentication challenge.
                var credentialCache = new CredentialCache();
                credentialCache.Add(uri, "Digest", credential);
                request.Credentials = credentialCache;
            }
            else
            {
                request.Credentials = credential;
            }

            try
            {
                // Any non-null body, even an empty array, makes the request a POST.
                if (postData != null)
                {
                    request.Method = "POST";
                    request.ContentType = contentType;
                    request.ContentLength = postData.Length;
                    using (var requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(postData, 0, postData.Length);
                    }
                }

                // Without automatic redirection a 3xx answer is returned, not thrown.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // Any 3xx status becomes a RedirectionException naming the Location header, so
                    // a redirect page is never returned as a body.
                    if ((int)response.StatusCode >= 300 && (int)response.StatusCode < 400)
                    {
                        throw new RedirectionException(string.Format("{0} redirected to {1}", uri, response.Headers[HttpResponseHeader.Location]));
                    }

                    using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (WebException e)
            {
                var response = e.Response as HttpWebResponse;
                // Only a 401 answer counts as denied access. Every other failure, including one
                // with no response at all, becomes a ConnectionException.
                if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthenticationException(string.Format("Access to {0} denied", uri), e);
                }

                throw new ConnectionException(string.Format("Request to {0} failed", uri), e);
            }
        }
    }
}
