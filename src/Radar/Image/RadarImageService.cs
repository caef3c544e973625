/*
 * Talks to a radar device's calibration endpoints by HTTP POST through IRestApi. Each public
 * method runs its blocking request inside a long-running task. The task serializes a request
 * object to UTF-8 JSON, or builds a multipart body for an image upload, and posts it to one of two
 * device paths. It then deserializes the JSON reply and calls ThrowOnError before returning any
 * data, so errors reach callers as faults of the returned task, not from the method call.
 */
using Telvonex.RadarTracker.Network;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Telvonex.RadarTracker.Radar.Image
{
    public class RadarImageService : IRadarImageService
    {
        /// <summary>
        /// Set once by the constructor and used by every request method.
        /// </summary>
        private IRestApi restApi;

        /// <summary>
        /// Delimits the parts of the multipart upload body and must match the boundary named in the
        /// upload's Content-Type header.
        /// </summary>
        private readonly string multipartBoundary = "---------------------------eastindia";
        /// <summary>
        /// Calibration queries and manual positioning all post to this path; only the image upload
        /// uses the other one.
        /// </summary>
        private readonly string radarImageCgi = "/local/telvonex-rmd/radarimage.fcgi";
        private readonly string imageUploadCgi = "/local/telvonex-rmd/uploadradarimage.fcgi";

        /// <summary>
        /// Maps file extensions to MIME types ignoring case, so ".JPG" resolves like ".jpg". An
        /// extension not in the list makes the lookup throw KeyNotFoundException.
        /// </summary>
        private static IDictionary<string, string> mimeMappings = 
            new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
            {
                {".jpe", "image/jpeg"},
                {".jpeg", "image/jpeg"},
                {".jpg", "image/jpeg"},
                {".png", "image/png"},
                {".bmp", "image/bmp"},
            };

        

        #region IRest
   

        public RadarImageService()
        {
            // DeviceService serves as the IRestApi implementation here.
            this.restApi = new DeviceService();
        }

        public Task<CalibrationState> GetCalibrationStateAsync(Device device)
        {
            // LongRunning hints the scheduler to give the blocking POST its own thread instead of
            // occupying a pool thread.
            var task = Task.Factory.StartNew(
                () =>
                    {
                        var baseRequest = new BaseRequest("getCalibrationState");
                        var postData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(baseRequest));

                        var responseJson = this.restApi.CallPostMethod(device, radarImageCgi, postData);

                        var response = JsonConvert.DeserializeObject<GetCalibrationStateResponse>(responseJson);
                        // Checked before Data is read, so an error reported by the device surfaces
                        // as the task's exception.
                        response.ThrowOnError();

                        return response.Data.Value;
                    }, 
                TaskCreationOptions.LongRunning);

            return task;
        }

        public Task<double> GetImageMetricSizeAsync(Device device)
        {
            var task = Task.Factory.StartNew(
                () =>
                    {
                        var baseRequest = new BaseRequest("getImageMetricSize");
                        var postData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(baseRequest));

                        var responseJson = this.restApi.CallPostMethod(device, radarImageCgi, postData);

                        var response = JsonConvert.DeserializeObject<GetImageMetricSizeResponse>(responseJson);
                        response.ThrowOnError();

                        return response.Data.Value;
                    },
                TaskCreationOptions.LongRunning);

            return task;
        }

        public Task UploadRadarImageAsync(Device device, string imageLocation)
        {
            var task = Task.Factory.StartNew(
                () =>
                    {
                        // The image file is read and encoded inside the task, so a missing file or
                        // an unsupported extension faults the task.
                        var contentType = "multipart/form-data; boundary=" + this.multipartBoundary;
                        var postData = this.GetImagePostData(imageLocation);

                        var responseJson = this.restApi.CallPostMethod(device, this.imageUploadCgi, postData, contentType);

                        var response = JsonConvert.DeserializeObject<BaseResponse>(responseJson);
                        response.ThrowOnError();
                    }, 
                TaskCreationOptions.LongRunning);

            return task;
        }

        public Task SetManualRadarPositionAsync(Device device, NormalizedPoint point)
        {
            var task = Task.Factory.StartNew(
                () =>
                    {
                        // The request carries the normalized point, and its JSON form is posted to
                        // the same path as the calibration queries.
                        var setManualRadarPositionRequest = new SetManualRadarPositionRequest(point);
                        var postData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(setManualRadarPositionRequest));

                        var responseJson = this.restApi.CallPostMethod(device, this.radarImageCgi, postData);
                        var response = JsonConvert.DeserializeObject<BaseResponse>(responseJson);

                        response.ThrowOnError();
                    },
                TaskCreationOptions.LongRunning
                );

            return task;
        }

        public Task SetManualCalibrationPointAsync(Device device, NormalizedPoint point, Tracking.PolarCoordinate coordinate)
        {
            var task = Task.Factory.StartNew(
                () =>
                    {
                        // Sends the normalized image point and the polar coordinate together in
                        // one request.
                        var setManualCalibrationPointRequest = new SetManualCalibrationPointRequest(point, coordinate);
                        var postData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(setManualCalibrationPointRequest));

                        var responseJson = this.restApi.CallPostMethod(device, this.radarImageCgi, postData);
                        var response = JsonConvert.DeserializeObject<BaseResponse>(responseJson);

                        response.ThrowOnError();
                    },
                TaskCreationOptions.LongRunning);

            return task;
        }

        #region Private.

        /// <summary>
        /// Builds a single-part multipart/form-data body in this order: the opening boundary line,
        /// a form field named "file" with the file's name, a Content-Type from the extension, a
        /// blank line, the raw file bytes, and the closing boundary ending in "--". The MIME lookup
        /// runs first, so an unsupported extension throws before any bytes are written.
        /// </summary>
        private byte[] GetImagePostData(string imageLocation)
        {
            using (MemoryStream outStream = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(outStream);

                var contentType = mimeMappings[Path.GetExtension(imageLocation)];

                // Delimiter.
                writer.Write(Encoding.UTF8.GetBytes("--" + multipartBoundary + "\r\n"));

                // Content disposition - filename.
                writer.Write(Encoding.UTF8.GetBytes(string.Format("Content-Disposition: form-data; name=\"file\"; filename=\"{0}\"\r\n", Path.GetFileName(imageLocation))));

                // Content type.
                writer.Write(Encoding.UTF8.GetBytes(string.Format("Content-Type: {0}\r\n\r\n", contentType)));

                // File content.
                writer.Write(File.ReadAllBytes(imageLocation));

                // Last boundary.
                writer.Write(Encoding.UTF8.GetBytes("\r\n--" + multipartBoundary + "--\r\n"));

                return outStream.GetBuffer();
            }
        }
        #endregion Private.
        #endregion IRest
    }
}
