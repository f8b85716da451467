// Stand-in for the aircraft itself: a PX4 VTOL fixed-wing plane moved by plain kinematics (no flight dynamics): arming,
// PX4 modes, the uploaded mission, hold, return and landing, VTOL transitions, the battery, the NextVision gimbal, the
// PhaseOne camera and a ULog file per flight.
using System;
using System.Collections.Generic;
using System.IO;
using MAVLink;

namespace VehicleSim
{
    public class Aircraft
    {
        // PX4 custom modes: main mode AUTO (4) and its sub modes; the other main modes have sub mode 0
        public const int Auto = 4, Takeoff = 2, Loiter = 3, Mission = 4, Return = 5, Land = 6;
        static readonly int[] Modes = { 0x100, 0x700, 0x500, 0x200, 0x300, 0x402, 0x403, 0x404, 0x405, 0x406 }; // main << 8 | sub
        // landed_state of EXTENDED_SYS_STATE
        public const byte OnGround = 1, InAir = 2, TakingOff = 3, Landing = 4;
        const byte MC = (byte)MAV_VTOL_STATE.VTOL_STATE_MC, FW = (byte)MAV_VTOL_STATE.VTOL_STATE_FW;
        const double Earth = 6378137, TurnRate = 0.6, HoverSpeed = 8, TakeoffAltitude = 50; // m, rad/s, m/s, m
        // cell voltage at each 1/16 of the capacity used (xml_definitions/batt_8S16000.csv divided by 8 cells)
        static readonly double[] CellVolts = { 4.20, 4.13, 4.07, 4.02, 3.97, 3.93, 3.89, 3.86, 3.83, 3.80, 3.78, 3.75, 3.72, 3.67, 3.60, 3.48, 3.30 };

        readonly Params param;
        readonly string logDir;
        ULogWriter log;
        double landedAt = -1, takeoffAt, commandSpeed, commandHeading, orbitAngle, orbitStart = -1, triggerDistance, sinceTrigger;
        int batteryWarning;
        readonly Dictionary<int, int> jumpsDone = new Dictionary<int, int>();

        public Action<MAV_SEVERITY, string> Say = (severity, text) => { };
        public double Time; // s since boot
        public double Lat, Lon, Alt, HomeLat, HomeLon, HomeAlt; // deg, m above sea level (the ground is flat at HomeAlt)
        public double Heading, Airspeed, Climb, Roll, Pitch; // rad, m/s, m/s, rad, rad
        public double TargetAirspeed, TargetAlt, NavBearing, TargetBearing, WpDist;
        public bool Armed, Landed = true;
        public byte LandedState = OnGround, Vtol = MC;
        byte vtolAfter;
        double transitionLeft;
        public int MainMode = Auto, SubMode = Loiter;
        public double HoldLat, HoldLon, HoldAlt, HoldRadius; // LOITER and DO_REPOSITION; radius > 0 clockwise
        // mission (type 0) and fence (type 1) as uploaded; Current = the item flown
        public List<mavlink_mission_item_int_t>[] Items = { new List<mavlink_mission_item_int_t>(), new List<mavlink_mission_item_int_t>() };
        public int Current;
        public double Consumed, PayloadConsumed, Amps, PayloadAmps; // mAh, A
        // NextVision gimbal: mode 0 stow, 4 observe, 8 pilot, 10 point at the ROI; angles in deg (pan relative to the nose)
        public bool GimbalPower = true, Roi;
        public int GimbalMode = 4, Recording, Sensor;
        public double Pan, Tilt = -45, PanRate, TiltRate, PilotAngle = -30, RoiLat, RoiLon, RoiAlt;
        // PhaseOne camera
        public bool PayloadPower = true;
        public int Captures, Missed;
        public double Focus = 100;

        public Aircraft(Params param, string logDir, double lat, double lon, double alt)
        {
            this.param = param;
            this.logDir = logDir;
            Lat = HomeLat = HoldLat = lat;
            Lon = HomeLon = HoldLon = lon;
            Alt = HomeAlt = alt;
            HoldAlt = alt + TakeoffAltitude;
            TargetAirspeed = param["FW_AIRSPD_TRIM"];
        }

        public ulong Micros => (ulong)(Time * 1e6);
        public double Remaining => Math.Max(0, 1 - Consumed / param["BAT_CAPACITY"]);
        public double Volts => param["BAT_N_CELLS"] * CellVolt(1 - Remaining) - Amps * 0.01;
        public bool Flying => !Landed && LandedState != TakingOff;

        static double CellVolt(double used)
        {
            double f = Math.Max(0, Math.Min(1, used)) * 16;
            int i = Math.Min(15, (int)f);
            return CellVolts[i] + (CellVolts[i + 1] - CellVolts[i]) * (f - i);
        }

        public static double Wrap(double angle)
        {
            while (angle > Math.PI) angle -= 2 * Math.PI;
            while (angle <= -Math.PI) angle += 2 * Math.PI;
            return angle;
        }

        public double Distance(double lat, double lon)
        {
            double north = (lat - Lat) * Math.PI / 180 * Earth, east = (lon - Lon) * Math.PI / 180 * Earth * Math.Cos(Lat * Math.PI / 180);
            return Math.Sqrt(north * north + east * east);
        }

        public double Bearing(double lat, double lon)
        {
            return Math.Atan2((lon - Lon) * Math.Cos(Lat * Math.PI / 180), lat - Lat);
        }

        // the point distance m away from (fromLat, fromLon) on the bearing (rad)
        public static void Offset(double fromLat, double fromLon, double bearing, double distance, out double lat, out double lon)
        {
            lat = fromLat + distance * Math.Cos(bearing) / Earth * 180 / Math.PI;
            lon = fromLon + distance * Math.Sin(bearing) / (Earth * Math.Cos(fromLat * Math.PI / 180)) * 180 / Math.PI;
        }

        public static float[] Quaternion(double roll, double pitch, double yaw)
        {
            double cr = Math.Cos(roll / 2), sr = Math.Sin(roll / 2), cp = Math.Cos(pitch / 2), sp = Math.Sin(pitch / 2);
            double cy = Math.Cos(yaw / 2), sy = Math.Sin(yaw / 2);
            return new[] { (float)(cr * cp * cy + sr * sp * sy), (float)(sr * cp * cy - cr * sp * sy), (float)(cr * sp * cy + sr * cp * sy), (float)(cr * cp * sy - sr * sp * cy) };
        }

        // dt simulated seconds, in steps of at most 0.1 s; the flight log gets one attitude per call
        public void Step(double dt)
        {
            for (double left = dt; left > 1e-6; left -= 0.1)
                Physics(Math.Min(0.1, left));
            log?.LogAttitude(Micros, Quaternion(Roll, Pitch, Heading));
        }

        void Physics(double dt)
        {
            Time += dt;
            if (transitionLeft > 0 && (transitionLeft -= dt) <= 0)
            {
                Vtol = vtolAfter;
                Say(MAV_SEVERITY.INFO, Vtol == FW ? "Transition to fixed-wing finished" : "Transition to multicopter finished");
            }
            commandSpeed = 0;
            commandHeading = Heading;
            TargetAlt = Alt;
            if (Armed)
                Navigate(dt);
            Move(dt);
            Battery(dt);
            Gimbal(dt);
            if (Armed && Landed && landedAt >= 0 && Time - landedAt > 2)
                Disarm("Disarmed by landing");
        }

        void Navigate(double dt)
        {
            if (MainMode != Auto)
            {
                commandSpeed = Flying && Vtol != MC ? TargetAirspeed : 0; // manual modes: straight on at this altitude
                return;
            }
            switch (SubMode)
            {
                case Mission:
                    FlyMission(dt);
                    break;
                case Loiter:
                    if (!Landed)
                        Orbit(HoldLat, HoldLon, HoldAlt, HoldRadius, dt);
                    break;
                case Return:
                    if (!Landed && (LandedState == Landing || FlyTo(HomeLat, HomeLon, HomeAlt + param["RTL_RETURN_ALT"])))
                        LandHere();
                    break;
                case Land:
                    LandHere();
                    break;
                case Takeoff:
                    if (Landed || LandedState == TakingOff)
                    {
                        if (TakeOff(HomeAlt + TakeoffAltitude))
                            SetMode(Auto, Loiter);
                    }
                    break;
            }
        }

        void FlyMission(double dt)
        {
            List<mavlink_mission_item_int_t> items = Items[0];
            for (int guard = 0; Current < items.Count && guard < 100; guard++)
            {
                mavlink_mission_item_int_t item = items[Current];
                double lat = item.x / 1e7, lon = item.y / 1e7, alt = item.frame == (byte)MAV_FRAME.GLOBAL ? item.z : HomeAlt + item.z;
                if (item.x == 0 && item.y == 0)
                {
                    lat = Lat;
                    lon = Lon;
                }
                switch ((MAV_CMD)item.command)
                {
                    case MAV_CMD.TAKEOFF:
                    case MAV_CMD.VTOL_TAKEOFF:
                        if (!TakeOff(alt))
                            return;
                        break;
                    case MAV_CMD.WAYPOINT:
                    case MAV_CMD.LOITER_TO_ALT:
                        if (!FlyTo(lat, lon, alt))
                            return;
                        break;
                    case MAV_CMD.LOITER_UNLIM:
                        Orbit(lat, lon, alt, item.param3, dt);
                        return;
                    case MAV_CMD.LOITER_TURNS:
                        if (Orbit(lat, lon, alt, item.param3, dt) < item.param1)
                            return;
                        break;
                    case MAV_CMD.LOITER_TIME:
                        Orbit(lat, lon, alt, item.param3, dt);
                        if (orbitStart < 0 || Time - orbitStart < item.param1)
                            return;
                        break;
                    case MAV_CMD.LAND:
                    case MAV_CMD.VTOL_LAND:
                        if (LandedState != Landing && !FlyTo(lat, lon, Alt) || !LandHere())
                            return;
                        break;
                    case MAV_CMD.RETURN_TO_LAUNCH:
                        Current++;
                        SetMode(Auto, Return);
                        return;
                    case MAV_CMD.DO_JUMP:
                        int done;
                        jumpsDone.TryGetValue(Current, out done);
                        if (item.param2 < 0 || done < item.param2)
                        {
                            jumpsDone[Current] = done + 1;
                            Next((int)item.param1);
                            continue;
                        }
                        break;
                    default:
                        Command((MAV_CMD)item.command, new[] { item.param1, item.param2, item.param3, item.param4, (float)lat, (float)lon, item.z });
                        break;
                }
                Next(Current + 1);
                if (Current == items.Count)
                {
                    Say(MAV_SEVERITY.INFO, Landed ? "Mission finished" : "Mission finished, loitering");
                    HoldHere();
                }
            }
            if (Current >= items.Count && !Landed)
                Orbit(HoldLat, HoldLon, HoldAlt, HoldRadius, dt);
        }

        void Next(int seq)
        {
            Current = Math.Max(0, Math.Min(seq, Items[0].Count));
            orbitStart = -1;
            orbitAngle = 0;
        }

        public bool SetCurrent(int seq)
        {
            if (seq >= Items[0].Count)
                return false;
            Next(seq);
            jumpsDone.Clear();
            return true;
        }

        void HoldHere()
        {
            HoldLat = Lat;
            HoldLon = Lon;
            HoldAlt = Landed ? HomeAlt + TakeoffAltitude : Alt;
            HoldRadius = param["NAV_LOITER_RAD"];
        }

        // vertical take-off to alt as a multicopter, then the transition to fixed-wing; true once at alt
        bool TakeOff(double alt)
        {
            if (Landed)
            {
                Landed = false;
                LandedState = TakingOff;
                landedAt = -1;
                takeoffAt = Time;
                param["LND_FLIGHT_COUNT"]++;
                Say(MAV_SEVERITY.INFO, "Takeoff detected");
            }
            if (LandedState != TakingOff)
                return true;
            TargetAlt = alt;
            if (Alt < alt - 1)
                return false;
            LandedState = InAir;
            Transition(FW);
            return true;
        }

        // heads for the point; true when there (a fixed-wing accepts it within its turn radius + 10 m)
        bool FlyTo(double lat, double lon, double alt)
        {
            if (!Flying)
            {
                TakeOff(Math.Max(alt, HomeAlt + 20));
                return false;
            }
            WpDist = Distance(lat, lon);
            commandHeading = NavBearing = TargetBearing = Bearing(lat, lon);
            TargetAlt = alt;
            commandSpeed = Vtol == MC ? Math.Min(HoverSpeed, WpDist / 2) : TargetAirspeed;
            return WpDist < (Vtol == MC ? 3 : Airspeed / TurnRate + 10);
        }

        // circles the point (radius > 0 clockwise, 0 = NAV_LOITER_RAD; a multicopter hovers over it); returns the turns flown
        double Orbit(double lat, double lon, double alt, double radius, double dt)
        {
            if (radius == 0 || double.IsNaN(radius))
                radius = param["NAV_LOITER_RAD"];
            double r = Math.Abs(radius);
            if (Vtol == MC || !Flying)
                FlyTo(lat, lon, alt);
            else
            {
                WpDist = Distance(lat, lon);
                TargetBearing = Bearing(lat, lon);
                double e = Math.Max(-1, Math.Min(1, (WpDist - r) / r)); // 1 far out, 0 on the circle, -1 at the centre
                commandHeading = NavBearing = TargetBearing - Math.Sign(radius) * Math.PI / 2 * (1 - e);
                commandSpeed = TargetAirspeed;
                TargetAlt = alt;
            }
            if (Flying && WpDist < (Vtol == MC ? 5 : 1.5 * r))
            {
                if (orbitStart < 0)
                    orbitStart = Time;
                orbitAngle += TargetAirspeed * dt / r;
            }
            return orbitAngle / (2 * Math.PI);
        }

        // lands where it is: transition to multicopter, vertical descent; true once on the ground
        bool LandHere()
        {
            if (Landed)
                return true;
            if (LandedState != Landing)
            {
                LandedState = Landing;
                if (Vtol != MC && vtolAfter != MC)
                    Transition(MC);
                Say(MAV_SEVERITY.INFO, "Landing at current position");
            }
            TargetAlt = HomeAlt - 10; // Move stops at the ground
            return false;
        }

        void Transition(byte to)
        {
            vtolAfter = to;
            Vtol = to == FW ? (byte)MAV_VTOL_STATE.VTOL_STATE_TRANSITION_TO_FW : (byte)MAV_VTOL_STATE.VTOL_STATE_TRANSITION_TO_MC;
            // The transition ends after a fixed 4 s whatever the airspeed, while PX4 ends a front
            // transition only once the airspeed reaches its transition threshold.
            transitionLeft = 4;
        }

        void Move(double dt)
        {
            bool hover = Vtol == MC;
            if (Vtol != FW && vtolAfter == FW)
                commandSpeed = Math.Max(commandSpeed, TargetAirspeed); // speeding up for the wing
            double accel = 4 * dt, turn = Wrap(commandHeading - Heading);
            Airspeed += Math.Max(-accel, Math.Min(accel, commandSpeed - Airspeed));
            double rate = hover ? turn / dt : Math.Max(-TurnRate, Math.Min(TurnRate, turn / dt));
            Heading = (Heading + rate * dt + 2 * Math.PI) % (2 * Math.PI);
            Roll = hover ? 0 : Math.Atan(Airspeed * rate / 9.81);
            double up = hover ? 3 : 5, down = LandedState == Landing ? (Alt - HomeAlt < 10 ? 0.7 : 2) : hover ? 2 : 4;
            Climb = Landed ? 0 : Math.Max(-down, Math.Min(up, (TargetAlt - Alt) / 2));
            if (Landed)
                Airspeed = 0;
            Alt += Climb * dt;
            Pitch = Math.Atan2(Climb, Math.Max(Airspeed, 5)) * (hover ? 0.2 : 1);
            Offset(Lat, Lon, Heading, Airspeed * dt, out Lat, out Lon);
            if (!Landed && Alt <= HomeAlt && LandedState != TakingOff)
                Touchdown();
            if (triggerDistance > 0 && Flying && (sinceTrigger += Airspeed * dt) >= triggerDistance)
            {
                sinceTrigger = 0;
                Capture();
            }
        }

        void Touchdown()
        {
            Alt = HomeAlt;
            Landed = true;
            LandedState = OnGround;
            Airspeed = Climb = Roll = Pitch = 0;
            landedAt = Time;
            long flown = ((long)param["LND_FLIGHT_T_HI"] << 32 | (uint)(int)param["LND_FLIGHT_T_LO"]) + (long)((Time - takeoffAt) * 1e6);
            param["LND_FLIGHT_T_HI"] = (int)(flown >> 32);
            param["LND_FLIGHT_T_LO"] = (int)flown;
            Say(MAV_SEVERITY.INFO, "Landing detected");
        }

        void Battery(double dt)
        {
            Amps = !Armed ? 0.4 : Landed ? 2 : Vtol == FW ? 14 + 3 * Math.Max(0, Climb) : 45;
            PayloadAmps = (PayloadPower ? 1.2 : 0) + (GimbalPower ? 0.8 : 0);
            Consumed += Amps * dt / 3.6;
            PayloadConsumed += PayloadAmps * dt / 3.6;
            int level = Remaining < param["BAT_CRIT_THR"] ? 2 : Remaining < param["BAT_LOW_THR"] ? 1 : 0;
            if (level > batteryWarning)
                Say(level == 2 ? MAV_SEVERITY.CRITICAL : MAV_SEVERITY.WARNING, level == 2 ? "Critical battery level!" : "Low battery level!");
            batteryWarning = level;
        }

        void Gimbal(double dt)
        {
            if (Roi)
            {
                Pan = Wrap(Bearing(RoiLat, RoiLon) - Heading) * 180 / Math.PI;
                Tilt = -Math.Atan2(Alt - RoiAlt, Math.Max(1, Distance(RoiLat, RoiLon))) * 180 / Math.PI;
            }
            else if (GimbalMode == 8 || GimbalMode == 0)
            {
                Pan = 0;
                Tilt = GimbalMode == 8 ? PilotAngle : 0;
            }
            else
            {
                Pan = Wrap((Pan + PanRate * 60 * dt) * Math.PI / 180) * 180 / Math.PI;
                Tilt = Math.Max(-90, Math.Min(20, Tilt + TiltRate * 60 * dt));
            }
        }

        public bool SetMode(int main, int sub)
        {
            if (Array.IndexOf(Modes, main << 8 | sub) < 0)
                return false;
            if (main == Auto && sub == Mission && Items[0].Count == 0)
            {
                Say(MAV_SEVERITY.CRITICAL, "Mission rejected: no mission");
                return false;
            }
            if (main == Auto && sub == Loiter && !(MainMode == Auto && SubMode == Loiter))
                HoldHere();
            if (LandedState == Landing && !(main == Auto && (sub == Land || sub == Return)))
                LandedState = InAir; // landing aborted
            MainMode = main;
            SubMode = sub;
            orbitStart = -1;
            orbitAngle = 0;
            return true;
        }

        /// <summary>
        /// Arming is always accepted here, with no preflight or sensor checks, unlike PX4, which
        /// denies the arm command when its preflight checks fail.
        /// </summary>
        MAV_RESULT Arm()
        {
            if (!Armed)
            {
                Armed = true;
                landedAt = -1;
                if (Landed)
                {
                    HomeLat = Lat;
                    HomeLon = Lon;
                }
                Directory.CreateDirectory(logDir);
                log = new ULogWriter(Path.Combine(logDir, DateTime.UtcNow.ToString("yyyy-MM-dd_HH-mm-ss") + ".ulg"), Micros);
                Say(MAV_SEVERITY.INFO, "Armed by external command");
            }
            return MAV_RESULT.ACCEPTED;
        }

        MAV_RESULT Disarm(string why)
        {
            if (!Armed)
                return MAV_RESULT.ACCEPTED;
            if (!Landed)
            {
                Say(MAV_SEVERITY.CRITICAL, "Disarming denied: not landed");
                return MAV_RESULT.DENIED;
            }
            Armed = false;
            log.Dispose();
            log = null;
            if (Current >= Items[0].Count)
                Next(0); // a finished mission starts again from its first item
            Say(MAV_SEVERITY.INFO, why);
            return MAV_RESULT.ACCEPTED;
        }

        void Capture()
        {
            if (!PayloadPower)
            {
                Missed++;
                return;
            }
            log?.LogCapture(Micros, (uint)Captures, Lat, Lon, (float)Alt, (float)(Alt - HomeAlt), Quaternion(Roll, Pitch, Heading));
            Captures++;
        }

        // NextVision command id with its values (NV_COMMAND_SET, also DO_DIGICAM_CONTROL p1/p2)
        void GimbalCommand(int id, float value, float value2)
        {
            switch (id)
            {
                case 0: GimbalMode = (int)value; Roi = false; break; // system mode
                case 2: Recording = (int)value; break;
                case 3: Sensor = (int)value; break; // 0 day, 1 IR
                case 4: PanRate = value; TiltRate = value2; break; // joystick rates, -1..1 of full rate
                case 26: GimbalMode = 8; PilotAngle = value; Roi = false; break; // pilot mode at a tilt
            }
        }

        // COMMAND_LONG (and the non-navigation mission items): p = param1..param7
        public MAV_RESULT Command(MAV_CMD command, float[] p)
        {
            switch (command)
            {
                case MAV_CMD.COMPONENT_ARM_DISARM:
                    // Only param1 is read: any value other than 1 disarms, and param2 is ignored,
                    // so there is no forced disarm and disarming in the air is always denied here,
                    // unlike PX4, which disarms in flight when param2 carries its force value.
                    return p[0] == 1 ? Arm() : Disarm("Disarmed by external command");
                case MAV_CMD.DO_SET_MODE:
                    return SetMode((int)p[1], (int)p[2]) ? MAV_RESULT.ACCEPTED : MAV_RESULT.DENIED;
                case MAV_CMD.DO_REPOSITION: // p3 loiter radius, p5/p6 position, p7 altitude AMSL; NaN keeps the value
                    SetMode(Auto, Loiter);
                    if (!float.IsNaN(p[4]) && !float.IsNaN(p[5]))
                    {
                        HoldLat = p[4];
                        HoldLon = p[5];
                    }
                    if (!float.IsNaN(p[6]))
                        HoldAlt = p[6];
                    if (!float.IsNaN(p[2]) && p[2] != 0)
                        HoldRadius = p[2];
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.DO_CHANGE_SPEED:
                    TargetAirspeed = p[1] > 0 ? Math.Max(param["FW_AIRSPD_MIN"], Math.Min(param["FW_AIRSPD_MAX"], p[1])) : param["FW_AIRSPD_TRIM"];
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.DO_SET_ROI_LOCATION:
                    Roi = true;
                    GimbalMode = 10;
                    RoiLat = p[4];
                    RoiLon = p[5];
                    RoiAlt = p[6];
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.DO_SET_ROI_NONE:
                    Roi = false;
                    GimbalMode = 4;
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.DO_VTOL_TRANSITION:
                    if (!Flying)
                        return MAV_RESULT.DENIED;
                    byte to = p[0] == (float)MAV_VTOL_STATE.VTOL_STATE_FW ? FW : MC;
                    if (to != Vtol && to != vtolAfter)
                        Transition(to);
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.DO_DIGICAM_CONTROL: // p5 1: take a picture; else p1/p2 a NextVision command
                    if (p[4] == 1)
                        Capture();
                    else
                        GimbalCommand((int)p[0], p[1], 0);
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.DO_SET_CAM_TRIGG_DIST:
                    triggerDistance = p[0];
                    sinceTrigger = 0;
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.SET_CAMERA_FOCUS: // p1 3: focus distance p2 in m
                    Focus = Math.Max(1, Math.Min(1000, p[1]));
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.PAYLOAD_POWER:
                    PayloadPower = p[0] == 1;
                    Say(MAV_SEVERITY.INFO, PayloadPower ? "Payload power on" : "Payload power off");
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.PAYLOAD_FORMAT_STORAGE:
                    if (p[1] != 87342)
                        return MAV_RESULT.DENIED;
                    Captures = Missed = 0;
                    Say(MAV_SEVERITY.INFO, "Payload storage formatted");
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.AUTOPILOT_REBOOT: // vendor: the gimbal's power switch
                    GimbalPower = p[0] == 1;
                    Say(MAV_SEVERITY.INFO, GimbalPower ? "Gimbal power on" : "Gimbal power off");
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.NV_COMMAND_SET:
                    GimbalCommand((int)p[0], p[1], p[2]);
                    return MAV_RESULT.ACCEPTED;
                case MAV_CMD.NV_CENTER:
                    Roi = false;
                    Pan = PanRate = TiltRate = 0;
                    Tilt = GimbalMode == 8 ? PilotAngle : 0;
                    return MAV_RESULT.ACCEPTED;
                default:
                    return MAV_RESULT.UNSUPPORTED;
            }
        }
    }
}
