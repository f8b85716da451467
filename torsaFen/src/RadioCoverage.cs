namespace torsaFen
{
    public struct RadioCoverage
    {
        public float Lat;
        public float Lng;
        /// <summary>
        /// Packet loss (%)
        /// </summary>
        public ushort Signal;
    }
}
