// Stand-in for the GMap.NET library (GMap.NET.MapProviders): the tile sources, kept as plain values that share one projection.
namespace GMap.NET.MapProviders
{
    public abstract class GMapProvider
    {
        public PureProjection Projection { get { return PureProjection.WebMercator; } }
    }

    public class GoogleHybridMapProvider : GMapProvider
    {
        public static readonly GoogleHybridMapProvider Instance = new GoogleHybridMapProvider();
    }

    public class GoogleTerrainMapProvider : GMapProvider
    {
        public static readonly GoogleTerrainMapProvider Instance = new GoogleTerrainMapProvider();
    }

    public class OpenStreetMapProvider : GMapProvider
    {
        public static readonly OpenStreetMapProvider Instance = new OpenStreetMapProvider();
    }
}
