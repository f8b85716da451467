using System.Windows.Forms;

namespace torsaFen
{
    public static class ControlPropertyHelper
    {
        // Sets a property of a control by name from any thread (through Invoke off the UI thread). A control without a
        // window yet (a hidden one, on Mono) is reached through the first parent that has one, as .NET's InvokeRequired
        // does: setting it from a worker thread would create its window on that thread, and later Invokes would wait forever.
        public static void SetControlPropertyThreadSafe(Control control, string propertyName, object propertyValue)
        {
            Control owner = control;
            // The walk stops at the topmost control even if no ancestor has a handle.
            // InvokeRequired is then false and the value is set on the calling thread.
            while (!owner.IsHandleCreated && owner.Parent != null)
                owner = owner.Parent;
            if (owner.InvokeRequired)
                owner.Invoke((MethodInvoker)(() => SetControlPropertyThreadSafe(control, propertyName, propertyValue)));
            else
                control.GetType().GetProperty(propertyName).SetValue(control, propertyValue, null);
        }
    }
}
