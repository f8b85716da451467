/*
 * Represents a single-position mission item that stores only Position; its Update does nothing and
 * GenerateWaypoints returns null.
 */
using System.Collections.Generic;
using Utilities;

namespace torsaFen.MissionStorage
{
    public class SimpleMissionItem : GenericMissionItem
    {
        public SimpleMissionItem() : base()
        {
        }

        public SimpleMissionItem(PointLatLngAlt p)
        {
            Position = p;
        }

        public override void Update()
        {
        }

        public override List<Locationwp> GenerateWaypoints()
        {
            return null;
        }
    }
}
