using System.Windows.Forms;

namespace torsaFen
{
    public static class ControlPropertyHelper
    {
        // Sets a property of a control by name from any thread (through Invoke off the UI thread).
        public static void SetControlPropertyThreadSafe(Control control, string propertyName, object propertyValue)
        {
            if (control.InvokeRequired)
                control.Invoke((MethodInvoker)(() => SetControlPropertyThreadSafe(control, propertyName, propertyValue)));
            else
                control.GetType().GetProperty(propertyName).SetValue(control, propertyValue, null);
        }
    }
}
