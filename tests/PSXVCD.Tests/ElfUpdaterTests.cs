using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using Xunit;

namespace PSXVCD.Tests
{
    public class ElfUpdaterTests : IDisposable
    {
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        readonly string bundled = Path.Combine(Path.GetDirectoryName(typeof(ElfUpdater).Assembly.Location), "tools", "popstarter", "POPSTARTER.ELF");
        readonly ElfUpdater form = new ElfUpdater();

        public ElfUpdaterTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
            Directory.Delete(dir, true);
        }

        DataGridView Grid
        {
            get { return Gui.Field<DataGridView>(form, "inputFiles"); }
        }

        string Elf(string name, string content)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void StartOpensBothWindowsWithTheirGrids()
        {
            // Closes the fixture's window so that only the windows opened by Main are counted.
            form.Close();
            var shown = new List<string>();
            // Main blocks in Application.Run, so a Windows Forms timer on the same thread inspects
            // and closes the windows, which ends Run.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                // Copied first, because closing a form removes it from OpenForms during the loop.
                foreach (Form window in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (window.Visible && Gui.Field<DataGridView>(window, "inputFiles").Visible)
                    {
                        shown.Add(window.Text);
                    }
                    window.Close();
                }
            };
            timer.Start();
            typeof(ElfUpdater).Assembly.EntryPoint.Invoke(null, null);
            timer.Dispose();
            // Sorted because the order of OpenForms is not part of the check.
            Assert.Equal(new[] { "Generate CFG File", "Update ELF Files" }, shown.OrderBy(t => t));
        }

        [Fact]
        public void FirstRowIsTheBundledElfWithItsVersionAndChecksum()
        {
            using (var md5 = MD5.Create())
            {
                // Lowercase hex with no dashes, e.g. "AB-01" becomes "ab01".
                string checksum = BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(bundled))).Replace("-", "").ToLower();
                Assert.Equal(new object[] { "POPStarter v1.0", checksum }, new[] { Grid.Rows[0].Cells["version"].Value, Grid.Rows[0].Cells["checksum"].Value });
            }
            Assert.Equal(Color.LightGreen, Grid.Rows[0].DefaultCellStyle.BackColor);

            // Moved aside inside try/finally so later tests still find it if an assertion fails.
            File.Move(bundled, bundled + ".bak");
            try
            {
                using (var withoutBundled = new ElfUpdater())
                {
                    var row = Gui.Field<DataGridView>(withoutBundled, "inputFiles").Rows[0];
                    Assert.Equal(new object[] { "missing", "missing" }, new[] { row.Cells["version"].Value, row.Cells["checksum"].Value });
                }
            }
            finally
            {
                File.Move(bundled + ".bak", bundled);
            }
        }

        [Fact]
        public void DroppedElfFilesAreMarkedAgainstTheBundledOne()
        {
            string outdated = Elf("XX.Old.elf", "POPStarter v0.9");
            string current = Path.Combine(dir, "CURRENT.ELF");
            File.Copy(bundled, current);

            // notes.txt has outdated content but is not an ELF, so it adds no row.
            Gui.Drop(form, outdated, current, Elf("notes.txt", "POPStarter v0.9"));

            Assert.Equal(new[] { outdated, current }, Grid.Rows.Cast<DataGridViewRow>().Skip(1).Select(r => r.Cells["path"].Value));
            Assert.Equal(new[] { Color.PaleVioletRed, Color.LightGreen }, Grid.Rows.Cast<DataGridViewRow>().Skip(1).Select(r => r.DefaultCellStyle.BackColor));
            // Only the outdated file counts; the identical copy is already current.
            Assert.Equal("Update 1 Files", Gui.Field<Button>(form, "btnUpdate").Text);

            Gui.Drop(form, outdated);
            // Dropping a listed file again adds no row: the bundled row plus two files.
            Assert.Equal(3, Grid.Rows.Count);
        }

        [Fact]
        public void UpdateCopiesTheBundledElfOverOutdatedFiles()
        {
            string outdated = Elf("XX.Old.elf", "POPStarter v0.9");
            Gui.Drop(form, outdated);

            var dialogs = Gui.Answer(() => Gui.Press(form, "btnUpdate"), ("Yes", null), ("OK", null));

            Assert.Equal(new[] { "Are you sure?", "Finished" }, dialogs);
            Assert.Equal(File.ReadAllBytes(bundled), File.ReadAllBytes(outdated));
            // After copying, the updated row must match the bundled row's version and checksum.
            Assert.Equal(new[] { Grid.Rows[0].Cells["version"].Value, Grid.Rows[0].Cells["checksum"].Value }, new[] { Grid.Rows[1].Cells["version"].Value, Grid.Rows[1].Cells["checksum"].Value });
            Assert.Equal(Color.LightGreen, Grid.Rows[1].DefaultCellStyle.BackColor);
        }

        [Fact]
        public void UpdateWithOnlyTheBundledRowSaysNoRows()
        {
            byte[] before = File.ReadAllBytes(bundled);

            // With only the bundled row there is nothing to update, and the bundled file must stay
            // unchanged.
            var dialogs = Gui.Answer(() => Gui.Press(form, "btnUpdate"), ("OK", null));

            Assert.Equal(new[] { "Error" }, dialogs);
            Assert.Equal(before, File.ReadAllBytes(bundled));
        }
    }
}
