using Newtonsoft.Json;

namespace Telvonex.RadarTracker.Radar.Image
{
    public class BaseResponse
    {
        [JsonProperty("error")]
        public ResponseError Error { get; set; }

        /// <summary>
        /// Throws a <see cref="RadarImageException"/> when the device answered with an error.
        /// </summary>
        public void ThrowOnError()
        {
            if (Error != null)
            {
                throw new RadarImageException(Error);
            }
        }
    }
}
