namespace torsaFen
{
    /// <summary>
    /// One RadioLinkTracer route sample, stored as floats to save memory.
    /// </summary>
    public struct RadioCoverage
    {
        public float Lat;
        public float Lng;
        /// <summary>
        /// Link (%): 100 in sight of the ground station, 0 with terrain in between
        /// </summary>
        public ushort Signal;
    }
}
