/*
 * Shows the ELF updater window, then runs the CFG generator as the main form.
 */
using System;
using System.Windows.Forms;

namespace PSXVCD
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            new ElfUpdater().Show();
            Application.Run(new CfgFileGenerator());
        }
    }
}
