/*
 * Compass directions as bit flags in which each diagonal is the OR of its neighbours, for example
 * north 8 | east 2 = northeast 10.
 */
using System.Timers;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls
{
    enum OnScreenJoystickCompassPoints
    {
        north = 8 /* 1000 */,
        northeast = 10 /* 1010 */,
        east = 2 /* 0010 */,
        southeast = 18 /* 10010 */,
        south = 16 /* 10000 */,
        southwest = 20 /* 10100 */,
        west = 4 /* 0100 */,
        northwest = 12 /* 1100 */
    }

}
