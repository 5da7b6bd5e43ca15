/*
 * Drives the CFG generator form end to end through Gui. Each test gets its own temporary folder
 * and a freshly shown form with the custom ELF path set to APPS. Tests build input files in that
 * folder, then drop them, press controls and answer dialogs. Assertions check the grid's name and
 * path columns, the saved setting, row colours and the written file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PSXVCD.Tests
{
    public class CfgFileGeneratorTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own uniquely named folder,
        /// which Dispose deletes recursively.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        readonly CfgFileGenerator form;

        public CfgFileGeneratorTests()
        {
            // This is set before the form is built, so every expected path below starts under
            // /APPS/.
            Gui.Settings["customPathElf"] = "APPS";
            form = new CfgFileGenerator();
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

        IEnumerable<object> Column(string name)
        {
            // Skips the grid's trailing new-row placeholder, so only entered rows are compared.
            return Grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[name].Value);
        }

        string MakeFile(string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void ElfFilesGetANameAndTheirDevicePath()
        {
            // The expected values show the prefix choosing the device: XX gives mass:, SB gives
            // smb: and no prefix gives pfs0:. The name drops the prefix, the ID and any bracketed
            // tag.
            string usb = MakeFile("XX.SLUS_123.45.Game (USA).elf");
            Gui.Answer(() => Gui.Press(form, "btnInputFilesAddElf"), ("Open", usb));
            // Dropping usb again and a .txt file adds no rows; only three remain.
            Gui.Drop(form, MakeFile("SB.SCES_500.01.Other [Beta].elf"), MakeFile("Third.ELF"), usb, MakeFile("notes.txt"));

            Assert.Equal(new[] { "Game", "Other", "Third" }, Column("name"));
            Assert.Equal(new[] { "mass:/APPS/XX.SLUS_123.45.Game (USA).elf", "smb:/APPS/SB.SCES_500.01.Other [Beta].elf", "pfs0:/APPS/Third.ELF" }, Column("path"));
        }

        [Fact]
        public void CfgFileLoadsAndAsksWhenItsPathsDiffer()
        {
            // The one valid path already lies under APPS, so no prompt opens, and the empty
            // Broken= line adds no row.
            Assert.Empty(Gui.Answer(() => Gui.Drop(form, MakeFile("match.cfg", "Game=mass:/APPS/XX.Game.elf", "Broken="))));
            Assert.Equal(new[] { "mass:/APPS/XX.Game.elf" }, Column("path"));

            string other = MakeFile("other.cfg", "My Game=pfs0:/OLD/Two.elf");
            // Cancel on the mismatch prompt leaves the grid unchanged.
            Assert.Equal(new[] { "Different Game Paths Detected" }, Gui.Answer(() => Gui.Drop(form, other), ("Cancel", null)));
            Assert.Single(Column("path"));

            // No keeps the file's own name and path.
            Gui.Answer(() => Gui.Drop(form, other), ("No", null));
            Assert.Equal(new[] { "Game", "My Game" }, Column("name"));
            Assert.Equal(new[] { "mass:/APPS/XX.Game.elf", "pfs0:/OLD/Two.elf" }, Column("path"));

            // Yes rebuilds the path under APPS and takes the name from the ELF file, leaving two
            // rows rather than three.
            Gui.Answer(() => Gui.Drop(form, other), ("Yes", null));
            Assert.Equal(new[] { "Game", "Two" }, Column("name"));
            Assert.Equal(new[] { "mass:/APPS/XX.Game.elf", "pfs0:/APPS/Two.elf" }, Column("path"));
        }

        [Fact]
        public void CustomElfPathIsSavedAndRebuildsThePaths()
        {
            Gui.Drop(form, MakeFile("XX.Game.elf"));

            // After Cancel the typed text must not be stored.
            Gui.Answer(() => Gui.Press(form, "btnCustomPath"), ("Cancel", "IGNORED"), ("No", null));
            Assert.Equal("APPS", Gui.Settings["customPathElf"]);

            // Reload rereads the stored setting, so this proves it was saved; the path shows the
            // slashes collapse to mass:/GAMES/.
            var dialogs = Gui.Answer(() => Gui.Press(form, "btnCustomPath"), ("OK", "/GAMES/"), ("Yes", null));
            Assert.Equal(new[] { "Custom ELF Path", "Different Game Paths Detected" }, dialogs);
            Gui.Settings.Reload();
            Assert.Equal("/GAMES/", Gui.Settings["customPathElf"]);
            Assert.Equal(new[] { "mass:/GAMES/XX.Game.elf" }, Column("path"));
        }

        [Fact]
        public void DuplicateNamesTurnRedAndWarnBeforeWriting()
        {
            Gui.Drop(form, MakeFile("XX.Game.elf"), MakeFile("SB.Game.elf"), MakeFile("Other.elf"));

            Gui.Press(form, "btnHighlightDuplicates");
            // Both Game rows turn PaleVioletRed; the unique row stays White.
            Assert.Equal(new[] { Color.PaleVioletRed, Color.PaleVioletRed, Color.White }, Grid.Rows.Cast<DataGridViewRow>().Take(3).Select(r => r.DefaultCellStyle.BackColor));

            string output = Path.Combine(dir, "conf_elmz.cfg");
            // Answering No to the warning stops before the save dialog opens, so no file is
            // written.
            Assert.Equal(new[] { "Warning" }, Gui.Answer(() => Gui.Press(form, "btnSave"), ("No", null), ("Save", output)));
            Assert.False(File.Exists(output));
        }

        [Fact]
        public void SortByNameAndDeleteTheSelectedRows()
        {
            Gui.Drop(form, MakeFile("Zed.elf"), MakeFile("Alpha.elf"), MakeFile("Mid.elf"));

            Gui.Press(form, "btnSort");
            Assert.Equal(new[] { "Alpha", "Mid", "Zed" }, Column("name"));

            Grid.ClearSelection();
            // After sorting, rows 0 and 2 are Alpha and Zed.
            Grid.Rows[0].Selected = true;
            Grid.Rows[2].Selected = true;
            Gui.Press(form, "deleteRowToolStripMenuItem");
            Assert.Equal(new[] { "Mid" }, Column("name"));
        }

        [Fact]
        public void GenerateFileWritesOneLinePerRow()
        {
            Gui.Drop(form, MakeFile("XX.Game.elf"), MakeFile("Other.elf"));
            string output = Path.Combine(dir, "games.cfg");

            // Each row becomes one name=path line, in grid order.
            Assert.Equal(new[] { "Save As", "Generate CFG File" }, Gui.Answer(() => Gui.Press(form, "btnSave"), ("Save", output), ("OK", null)));
            Assert.Equal(new[] { "Game=mass:/APPS/XX.Game.elf", "Other=pfs0:/APPS/Other.elf" }, File.ReadAllLines(output));
        }
    }
}
