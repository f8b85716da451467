/*
 * Holds camera optics and overlap settings and derives survey spacing from them. getFOV gives the
 * ground footprint in meters at a height, DoCalcCamera turns that into the distance between photo
 * triggers and between lanes, and getFOVangle gives the lens angles in degrees.
 */
using System;

namespace torsaFen.MissionStorage
{
    public class PhotoCamera
    {
        public string CameraPresetName = "";
        public float focalLength = 5.0f;
        public float sensorWidth = 6.16f;
        public float sensorHeight = 4.62f;

        public int Overlap = 50;
        public int Sidelap = 60;

        /// <summary>
        /// Ground size is sensor size × height / focal length, with sensor and focal length in the
        /// same unit; the two 1000 factors cancel. E.g. at 100 m the defaults give 6.16 × 100 / 5 =
        /// 123.2 m wide and 92.4 m tall.
        /// </summary>
        public void getFOV(double flyalt, ref double fovh, ref double fovv)
        {
            //http://www.sensefly.com/drones/understanding-drone-sensor-technology.html

            double scale = (((1000.0 * flyalt) / (focalLength)));

            fovh = sensorWidth * (scale / 1000.0);
            fovv = sensorHeight * (scale / 1000.0);
        }

        public void DoCalcCamera(double Altitude, ref double TrigDist, ref double Spacing)
        {
            try
            {                
                float flyalt = (float)Altitude;

                double AOVH = 0;
                double AOVV = 0;

                //Get The FOV (horizontal and veritcal in meters)
                getFOV(flyalt, ref AOVH, ref AOVV);

                //Calculate The Trigger & Spacing Distance based off overlap and sidelap
                TrigDist = (int)(((1.0f - (Overlap / 100.0f)) * AOVH));
                Spacing = (int)(((1.0f - (Sidelap / 100.0f)) * AOVV));
            }
            catch
            {

            }
        }
        public void getFOVangle(ref double fovh, ref double fovv)
        {
            double focal = focalLength;
            double w = sensorWidth;
            double h = sensorHeight;

            // Full angle is 2 × atan(half sensor / focal); the defaults give about 63.3° and
            // 49.6°.
            fovh = (float)((Math.Atan(w / (2.0 * focal)) * 180.0 / Math.PI) * 2.0);
            fovv = (float)((Math.Atan(h / (2.0 * focal)) * 180.0 / Math.PI) * 2.0);
        }
    }
}
