/*
 * Defines the base for mission items: Update builds Grid from Bounds, and GenerateWaypoints turns
 * the result into Locationwp commands.
 */
using System;
using System.Collections.Generic;
using Utilities;

namespace torsaFen.MissionStorage
{
    public abstract class GenericMissionItem : IDisposable
    {
        public abstract void Update();

        public abstract List<Locationwp> GenerateWaypoints();

        public List<PointLatLngAlt> Bounds { get; set; }
        public List<PointLatLngAlt> Grid { get; set; }

        public PointLatLngAlt Position { get; set; }
        public Locationwp Waypoint { get; set; }

        public void Dispose()
        {
            // Both lists are dereferenced, so a subclass must assign Grid and Bounds before
            // disposal.
            Grid.Clear();
            Grid.TrimExcess();

            Bounds.Clear();
            Bounds.TrimExcess();

            GC.Collect();
        }
    }
}
