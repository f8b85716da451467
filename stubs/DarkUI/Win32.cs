// Stand-in for the DarkUI library (DarkUI.Win32): the scroll message filter the program installs.
using System.Windows.Forms;

namespace DarkUI.Win32
{
    // WinForms already sends the mouse wheel to the control that wants it here, so the filter lets every message pass.
    public class ControlScrollFilter : IMessageFilter
    {
        public bool PreFilterMessage(ref Message m) { return false; }
    }
}
