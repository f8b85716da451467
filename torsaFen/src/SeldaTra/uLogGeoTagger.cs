/*
 * Collects camera capture records from a ULog stream through the StoreData override and pairs each
 * one with the first vehicle attitude record that follows it. The pairing is positional:
 * captures[i] and sensors[i] belong together as long as every capture is followed by an attitude
 * record before the next capture arrives.
 */
using System.Collections.Generic;
using ULogDecoder;


namespace torsaFen.SeldaTra
{
    public class uLogGeoTagger : ULog
    {
        public List<ULog_camera_capture> captures = new List<ULog_camera_capture>();
        public List<ULog_vehicle_attitude_s> sensors = new List<ULog_vehicle_attitude_s>();
        private bool tagNextSensorData;
        public uLogGeoTagger()
        {
            captures = new List<ULog_camera_capture>();
            captures.Clear();
            sensors = new List<ULog_vehicle_attitude_s>();
            sensors.Clear();
        }
        /// <summary>
        /// Empties both lists so the instance can gather data from another log.
        /// </summary>
        public void Cleanup()
        {
            if (captures != null)
            {
                captures.Clear();
            }
            if (sensors != null)
            {
                sensors.Clear();
            }
        }

        /// <summary>
        /// Two captures with no attitude record between them raise the flag only once, so just one
        /// attitude is added and the two lists differ in length. Attitude records that arrive while
        /// the flag is clear are dropped.
        /// </summary>
        public override void StoreData(object data)
        {
            if (data == null)
            {
                return;
            }
            if (data is ULog_camera_capture)
            {
                ULog_camera_capture c = (ULog_camera_capture)data;
                captures.Add(c);
                tagNextSensorData = true;
            }
            if (data is ULog_vehicle_attitude_s )
            {
                if (tagNextSensorData)
                {
                    ULog_vehicle_attitude_s att = (ULog_vehicle_attitude_s)data;
                    sensors.Add(att);
                    tagNextSensorData = false;
                }
            }
        }
    }
}
