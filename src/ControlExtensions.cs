using System.Windows.Forms;

namespace PSXVCD
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Enables or disables the control it is called on, as toggleControls does with its form.
        /// </summary>
        public static void Enable(this Control control, bool enabled)
        {
            control.Enabled = enabled;
        }
    }
}
