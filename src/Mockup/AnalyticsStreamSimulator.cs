/*
 * Produces a simulated stream of analytics frames as serialized metadata text. Each GetNextFrame
 * call advances the shared object list by the time since the previous frame. It may add or remove
 * one object, randomly changes velocities, moves every object and drops those that leave
 * ObjectArea, then serializes a snapshot. Chances of events are rates per second scaled by that
 * elapsed time, so the simulation runs at the same pace however often it is called. Positions live
 * in a -1..1 space with Y up, while ObjectArea uses 0..1 image space with Y down.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Telvonex.RadarTracker.Metadata;
using Telvonex.RadarTracker.Metadata.Analytics;

namespace Telvonex.RadarTracker.Mockup
{
    public class AnalyticsStreamSimulator
    {
        #region Fields

        private Random rand = new Random();
        private IMetadataService metadataService;
        private List<FrameObject> objectList;
        /// <summary>
        /// Ids start at 10 and go up by one for each created object, so removed ids do not come
        /// back.
        /// </summary>
        private int nextObjectId = 10;
        /// <summary>
        /// Holds zero ticks until the first frame, and GetNextFrame tests for that to detect the
        /// first call.
        /// </summary>
        private DateTime lastFrameTime;

        private int minNumObjects;
        private int maxNumObjects;
        private double maxVelocity;

        #endregion Fields

        #region Constructors

        public AnalyticsStreamSimulator(int minNumObjects, int maxNumObjects, double maxVelocity = 0.2)
        {
            this.metadataService = new MetadataService();
            this.objectList = new List<FrameObject>();
            this.ObjectArea = new RectangleF(0, 0, 1, 1);

            this.minNumObjects = minNumObjects;
            this.maxNumObjects = maxNumObjects;
            this.maxVelocity = maxVelocity;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Region in 0..1 image coordinates, Y down, where new objects are placed and outside which
        /// objects are removed.
        /// </summary>
        public RectangleF ObjectArea { get; set; }

        #endregion Properties

        #region Public Methods

        // GetNextFrame
        public string GetNextFrame()
        {
            // Check if this is the first frame
            if (lastFrameTime.Ticks == 0)
                lastFrameTime = DateTime.Now;

            // Make sure we have the minimum number of objects
            if (objectList.Count < minNumObjects || (objectList.Count < maxNumObjects && DidHappen(1.0)))
            {
                // At most one object is added per call, so reaching minNumObjects takes several
                // frames. On the first call the elapsed time is zero, so in practice only the
                // minimum check adds an object.
                objectList.Add(CreateNewObject());
            }

            // Handle object deletion
            if (objectList.Count > minNumObjects && DidHappen(0.1))
            {
                objectList.RemoveAt(rand.Next(0, objectList.Count - 1));
            }

            // Handle object acceleration
            foreach (var obj in objectList)
            {
                if (DidHappen(0.25))
                {
                    // Each component moves by a random amount in [-maxVelocity, maxVelocity) and
                    // is then clamped: with maxVelocity 0.2, a velocity of 0.15 plus 0.1 gives
                    // 0.25, which is clamped to 0.2.
                    obj.VelocityX += (2 * rand.NextDouble() - 1) * maxVelocity;
                    obj.VelocityY += (2 * rand.NextDouble() - 1) * maxVelocity;
                    obj.VelocityX = RoundValue(Clamp(obj.VelocityX, -maxVelocity, maxVelocity));
                    obj.VelocityY = RoundValue(Clamp(obj.VelocityY, -maxVelocity, maxVelocity));
                }
            }

            // Move objects
            var timeSinceLastFrame = DateTime.Now - lastFrameTime;
            foreach (var obj in objectList)
            {
                var cog = obj.Appearance.Shape.CenterOfGravity;
                // Moves the position by velocity times elapsed time: a velocity of 0.1 over 0.5 s
                // moves 0.05 units.
                cog.X = RoundValue(cog.X + obj.VelocityX * timeSinceLastFrame.TotalSeconds);
                cog.Y = RoundValue(cog.Y + obj.VelocityY * timeSinceLastFrame.TotalSeconds);
            }

            // Remove objects that move outside boundaries
            objectList.RemoveAll(obj => IsOutsideBoundaries(obj));

            // ToList gives the frame its own list instance, though the FrameObject instances are
            // shared with the simulator.
            var frame = new MetadataStream
            {
                VideoAnalytics = new VideoAnalytics
                {
                    Frame = new Metadata.Analytics.Frame
                    {
                        UtcTime = DateTime.Now,
                        ObjectList = objectList.ToList(),
                    }
                }
            };
            // The next frame measures its elapsed time from this same timestamp.
            lastFrameTime = frame.VideoAnalytics.Frame.UtcTime;

            // Serialze frame
            using (var ms = new MemoryStream())
            {
                metadataService.Write(ms, frame);
                // The stream must be rewound after writing, or the reader starts at the end and
                // returns an empty string.
                ms.Position = 0;
                using (var sr = new StreamReader(ms))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Creates an object with the next id at a random point of ObjectArea, with each velocity
        /// component in [-maxVelocity/2, maxVelocity/2), for example [-0.1, 0.1) when maxVelocity
        /// is 0.2.
        /// </summary>
        private FrameObject CreateNewObject()
        {
            var r = new Random();
            var obj = new FrameObject();

            obj.CreationTime = DateTime.Now;
            obj.ObjectId = nextObjectId++;

            obj.Appearance = new Metadata.Analytics.Appearance();
            obj.Appearance.Shape = new Metadata.Analytics.Shape();
            obj.Appearance.Shape.CenterOfGravity = new CenterOfGravity();
            // Maps image space to normalized space: with the default area and a random value of
            // 0.25, X becomes -0.5 and Y becomes 0.5.
            obj.Appearance.Shape.CenterOfGravity.X = (this.ObjectArea.Left + this.ObjectArea.Width * r.NextDouble()) * 2 - 1;
            obj.Appearance.Shape.CenterOfGravity.Y = -(this.ObjectArea.Top + this.ObjectArea.Height * r.NextDouble()) * 2 + 1;

            obj.VelocityX = r.NextDouble() * maxVelocity - maxVelocity / 2;
            obj.VelocityY = r.NextDouble() * maxVelocity - maxVelocity / 2;

            return obj;
        }

        /// <summary>
        /// Turns a rate per second into a chance for the elapsed interval. A rate of 0.1 over 0.5 s
        /// succeeds about 5% of the time, and once rate times seconds reaches 1 it always succeeds.
        /// </summary>
        private bool DidHappen(double probablityPerSecond)
        {
            var timeSinceLastFrame = DateTime.Now - lastFrameTime;
            return rand.NextDouble() <= probablityPerSecond * timeSinceLastFrame.TotalSeconds;
        }

        /// <summary>
        /// Reverses the spawn mapping, so a center of (0.5, 0.5) becomes the image point (0.75,
        /// 0.25); a point lying exactly on the area edge counts as inside.
        /// </summary>
        private bool IsOutsideBoundaries(FrameObject obj)
        {
            var cog = obj.Appearance.Shape.CenterOfGravity;
            var posInImageCoordinges = new PointF((float)(cog.X + 1) / 2, (float)(1 - cog.Y) / 2);

            return 
                posInImageCoordinges.X < ObjectArea.Left ||
                posInImageCoordinges.X > ObjectArea.Right ||
                posInImageCoordinges.Y < ObjectArea.Top ||
                posInImageCoordinges.Y > ObjectArea.Bottom;
        }

        private double Clamp (double value, double floor, double ceiling)
        {
            if (value < floor)
                return floor;
            else if (value > ceiling)
                return ceiling;
            else
                return value;
        }

        /// <summary>
        /// Rounds to five decimals with midpoints away from zero, so 0.1234567 becomes 0.12346.
        /// </summary>
        private double RoundValue(double value)
        {
            return Math.Round(value, 5, MidpointRounding.AwayFromZero);
        }
        #endregion Public Methods
    }
}
