using Utilities;

namespace torsaFen
{
}
