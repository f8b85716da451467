// LogDownload.cs imports this namespace; nothing in it is used.
namespace torsaFen.Comms
{
}
