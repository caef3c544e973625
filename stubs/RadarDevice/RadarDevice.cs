// Stand-in for the radar device, which can't be had here: it answers the radar image calibration API
// that RadarImageService calls (uploadradarimage.fcgi and radarimage.fcgi), with Basic authentication,
// and keeps its state in memory. Run it as: mono RadarDevice.exe PORT USER PASSWORD
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Telvonex.RadarDevice
{
    public class RadarDevice
    {
        private const int Reset = 0;
        private const int ImageUploaded = 1;
        private const int Calibrated = 4;

        private readonly HttpListener listener = new HttpListener();
        private readonly string authorization;
        private Thread thread;

        private int calibrationState = Reset;
        private double? radarX;
        private double? radarY;
        private double imageMetricSize;

        public RadarDevice(int port, string userName, string password)
        {
            authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public byte[] Image { get; private set; }

        public static void Main(string[] args)
        {
            var device = new RadarDevice(int.Parse(args[0]), args[1], args[2]);
            device.Start();
            Console.WriteLine("Radar device stand-in listening on http://127.0.0.1:{0}/", args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
            thread.Join();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                using (var response = context.Response)
                {
                    // One request a connection: Mono's listener may shut a kept-alive connection under the client's next POST.
                    response.KeepAlive = false;

                    // The body is read before any answer, so that a client that waits for "100 Continue" has sent it.
                    var body = new MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    if (context.Request.Headers["Authorization"] != authorization)
                    {
                        response.StatusCode = 401;
                        response.AddHeader("WWW-Authenticate", "Basic realm=\"RadarDevice\"");
                        continue;
                    }

                    string answer;
                    switch (context.Request.Url.AbsolutePath)
                    {
                        case "/local/telvonex-rmd/uploadradarimage.fcgi":
                            answer = Upload(context.Request.ContentType, body.ToArray());
                            break;
                        case "/local/telvonex-rmd/radarimage.fcgi":
                            answer = Call(JObject.Parse(Encoding.UTF8.GetString(body.ToArray())));
                            break;
                        default:
                            response.StatusCode = 404;
                            continue;
                    }

                    var bytes = Encoding.UTF8.GetBytes(answer);
                    response.ContentType = "application/json";
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        /// <summary>
        /// Keeps the file part of a multipart/form-data body.
        /// </summary>
        private string Upload(string contentType, byte[] body)
        {
            var boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + "boundary=".Length);
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(body);
            var partStart = text.IndexOf(boundary);
            var fileStart = partStart < 0 ? -1 : text.IndexOf("\r\n\r\n", partStart);
            var fileEnd = fileStart < 0 ? -1 : text.IndexOf("\r\n" + boundary, fileStart);
            if (fileEnd < 0)
            {
                return Error(1, "No file in the upload");
            }

            fileStart += 4;
            Image = new byte[fileEnd - fileStart];
            Array.Copy(body, fileStart, Image, 0, Image.Length);
            calibrationState = ImageUploaded;
            return "{}";
        }

        private string Call(JObject request)
        {
            var parameters = request["params"];
            switch ((string)request["method"])
            {
                case "getCalibrationState":
                    return Data(calibrationState);
                case "setManualRadarPosition":
                    radarX = (double)parameters["x_pos"];
                    radarY = (double)parameters["y_pos"];
                    return "{}";
                case "setManualCalibrationPoint":
                    if (Image == null || radarX == null)
                    {
                        return Error(2, "An image and a radar position are needed first");
                    }

                    var dx = (double)parameters["x_pos"] - radarX.Value;
                    var dy = (double)parameters["y_pos"] - radarY.Value;
                    imageMetricSize = (double)parameters["range"] / Math.Sqrt(dx * dx + dy * dy);
                    calibrationState = Calibrated;
                    return "{}";
                case "getImageMetricSize":
                    return calibrationState == Calibrated ? Data(imageMetricSize) : Error(3, "The image is not calibrated");
                default:
                    return Error(4, "Unknown method");
            }
        }

        private static string Data(object value)
        {
            return new JObject(new JProperty("data", new JObject(new JProperty("value", value)))).ToString();
        }

        private static string Error(int code, string message)
        {
            return new JObject(new JProperty("error", new JObject(new JProperty("code", code), new JProperty("message", message)))).ToString();
        }
    }
}
