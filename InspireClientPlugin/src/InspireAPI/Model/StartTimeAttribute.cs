/*
 * Wraps a single unsigned 64-bit start time value, zero by default.
 */
namespace InspireClientPlugin.InspireAPI.Model
{
    public struct StartTimeAttribute
    {
        public ulong value;
    }
}
