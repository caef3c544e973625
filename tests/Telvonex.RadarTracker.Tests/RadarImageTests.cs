/*
 * Runs RadarImageService and DeviceService against a RadarDevice stub started on a free loopback
 * port for each test and stopped in Dispose. The Device record points at that stub with the same
 * credentials. One test walks the calibration flow from reset to a metric size. The others expect
 * device errors, bad credentials, a closed port, a redirect and a self-signed HTTPS certificate
 * each to map to their own exception type. The last two use listeners of their own instead of the
 * stub.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Telvonex.RadarTracker.Network;
using Telvonex.RadarTracker.Radar.Image;
using Telvonex.RadarTracker.Tracking;
using Xunit;

namespace Telvonex.RadarTracker.Tests
{
    /// <summary>
    /// RadarImageService and its DeviceService against the radar device stand-in on 127.0.0.1.
    /// </summary>
    public class RadarImageTests : IDisposable
    {
        private readonly RadarDevice.RadarDevice radarDevice;
        private readonly Device device;
        private readonly RadarImageService service = new RadarImageService();

        public RadarImageTests()
        {
            var port = FreePort();
            radarDevice = new RadarDevice.RadarDevice(port, "root", "secret");
            radarDevice.Start();
            device = new Device { Address = "127.0.0.1:" + port, UserName = "root", Password = "secret" };
        }

        public void Dispose()
        {
            radarDevice.Stop();
        }

        private static int FreePort()
        {
            // Binding to port 0 makes the OS pick a free port. The port is read back and the
            // listener stopped so that the caller can bind it.
            var tcpListener = new TcpListener(IPAddress.Loopback, 0);
            tcpListener.Start();
            var port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
            tcpListener.Stop();
            return port;
        }

        [Fact]
        public async Task CalibratesAnUploadedImageFromTheRadarPositionAndOnePoint()
        {
            // A unique name in the temp folder keeps parallel or repeated runs from sharing the
            // file.
            var imageFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            var image = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 13, 10, 45, 45 };
            File.WriteAllBytes(imageFile, image);
            Assert.Equal(CalibrationState.Reset, await service.GetCalibrationStateAsync(device));

            await service.UploadRadarImageAsync(device, imageFile);
            File.Delete(imageFile);
            // The stub keeps only the file part of the multipart body, so equality shows that the
            // bytes were uploaded unchanged.
            Assert.Equal(image, radarDevice.Image);
            Assert.Equal(CalibrationState.Image_Uploaded, await service.GetCalibrationStateAsync(device));

            // The radar at (0.5, 1.0) and the point at (0.8, 0.6) are 0.5 image units apart (dx
            // 0.3, dy -0.4). The stub divides the 100 m range by 0.5 and gives 200 m for the image
            // size. The stub does not use the 20° angle.
            await service.SetManualRadarPositionAsync(device, new NormalizedPoint(0.5, 1.0));
            await service.SetManualCalibrationPointAsync(device, new NormalizedPoint(0.8, 0.6), new PolarCoordinate(20, 100));

            Assert.Equal(CalibrationState.Calibrated, await service.GetCalibrationStateAsync(device));
            Assert.Equal(200, await service.GetImageMetricSizeAsync(device), 6);
        }

        [Fact]
        public async Task DeviceErrorAnswerThrowsRadarImageExceptionWithCodeAndMessage()
        {
            // Before calibration the stub answers error code 3. The exception message puts the
            // device message first and the code in brackets after it.
            var e = await Assert.ThrowsAsync<RadarImageException>(() => service.GetImageMetricSizeAsync(device));

            Assert.Equal("The image is not calibrated (Code: 3)", e.Message);
        }

        [Fact]
        public async Task WrongPasswordThrowsAuthenticationException()
        {
            // The stub compares the whole Basic Authorization header and answers 401 on a
            // mismatch.
            device.Password = "wrong";

            await Assert.ThrowsAsync<AuthenticationException>(() => service.GetCalibrationStateAsync(device));
        }

        [Fact]
        public async Task UnreachableDeviceThrowsConnectionException()
        {
            // A newly freed port has no listener, so the connection is refused.
            device.Address = "127.0.0.1:" + FreePort();

            await Assert.ThrowsAsync<ConnectionException>(() => service.GetCalibrationStateAsync(device));
        }

        [Fact]
        public void RedirectThrowsRedirectionException()
        {
            var address = "127.0.0.1:" + FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://" + address + "/");
            listener.Start();
            // Answers one request with a redirect to https on the same address. The expected
            // RedirectionException shows that the redirect is not followed.
            listener.BeginGetContext(result =>
            {
                var response = listener.EndGetContext(result).Response;
                response.Redirect("https://" + address + "/");
                response.Close();
            }, null);

            Assert.Throws<RedirectionException>(() => new DeviceService().CallGetMethod(new Device { Address = address }, "/"));
            listener.Close();
        }

        [Fact]
        public void SelfSignedCertificateOverHttpsThrowsConnectionException()
        {
            // device.pfx is loaded from the test output folder with an empty password.
            var certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.pfx"), "");
            var tcpListener = new TcpListener(IPAddress.Loopback, 0);
            tcpListener.Start();
            var address = "127.0.0.1:" + ((IPEndPoint)tcpListener.LocalEndpoint).Port;
            Task.Run(() =>
            {
                using (var client = tcpListener.AcceptTcpClient())
                using (var sslStream = new SslStream(client.GetStream()))
                {
                    // The server completes the TLS handshake, reads one request and answers 200
                    // with "{}". A ConnectionException can then only come from the client
                    // rejecting the certificate.
                    sslStream.AuthenticateAsServer(certificate);
                    sslStream.Read(new byte[4096], 0, 4096);
                    var answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\n{}");
                    sslStream.Write(answer, 0, answer.Length);
                }
            });

            // forceHttps makes the client connect over TLS to the plain address.
            Assert.Throws<ConnectionException>(() => new DeviceService().CallGetMethod(new Device { Address = address, SecurityFlags = SecurityFlags.forceHttps }, "/"));
            tcpListener.Stop();
        }
    }
}
