/*
 * Builds a game-list CFG file of name=path lines in a Windows Forms dialog. ELF files chosen in a
 * file dialog or dropped on the grid go through addElfFile, which takes a display name from
 * getDisplayName and builds a device path from the file-name prefix and the customPathElf setting.
 * CFG files go through AddConfFile, which either keeps their entries or sends them back through
 * addElfFile. The grid's three columns (name, path and the hidden bare file name) are the shared
 * state, and rows are matched by file name or path, so adding a file that is already listed
 * replaces its row or leaves it alone instead of adding a second one. highlightDuplicateNames
 * colours rows that share a name, and btnSave_Click writes the grid out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PSXVCD.Properties;

namespace PSXVCD
{
    /// <summary>
    /// Form that holds the game list being edited; all entries live in the inputFiles grid, and
    /// Settings.Default supplies the ELF folder used in every generated path.
    /// </summary>
    public class CfgFileGenerator : Form
    {
        /// <summary>
        /// Owns components that need disposal, such as the context menu, and is disposed in
        /// Dispose.
        /// </summary>
        private IContainer components;
        private GroupBox inputGroup;
        private Button btnInputFilesAddElf;
        private Button btnSave;
        /// <summary>
        /// Grid of entries; its columns are added in the constructor, not in InitializeComponent,
        /// so every lookup by column name relies on the constructor having run.
        /// </summary>
        private DataGridView inputFiles;
        private Button btnInputFilesAddConfFile;
        private FolderBrowserDialog outputFolderBrowser;
        private OpenFileDialog inputFileDialog;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem deleteRowToolStripMenuItem;
        private Button btnSort;
        private SaveFileDialog outputFileDialog;
        private Button btnCustomPath;
        private Button btnHighlightDuplicates;

        public CfgFileGenerator()
        {
            // InitializeComponent must run first because it creates inputFiles; the columns are
            // then added by the keys name, path and file that every other method uses.
            InitializeComponent();
            inputFiles.AllowDrop = true;
            inputFiles.Columns.Add("name", "Name");
            inputFiles.Columns.Add("path", "Path");
            inputFiles.Columns.Add("file", "File");
            // The hidden file column keeps the bare ELF file name, so btnCustomPath_Click can
            // rebuild each path later through addElfFile.
            inputFiles.Columns["file"].Visible = false;
            inputFiles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
        }

        /// <summary>
        /// Multiselect is set in InitializeComponent, so FileNames may hold several files; each one
        /// with an .elf extension in any case becomes a row through addElfFile without overwrite,
        /// so a file whose name already ends a path in the grid is skipped.
        /// </summary>
        private void btnInputFilesAddElf_Click(object sender, EventArgs e)
        {
            inputFileDialog.InitialDirectory = Settings.Default.destinationFolder;
            // Clearing FileName stops a previous selection from being preselected; the dialog is
            // shared with btnInputFilesAddConfFile_Click, which only changes the filter.
            inputFileDialog.FileName = "";
            inputFileDialog.Filter = "ELF file|*.elf";
            if (inputFileDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string file in inputFileDialog.FileNames)
                {
                    String ext = getExtension(file);
                    switch (ext)
                    {
                        case ".elf":
                            addElfFile(file);
                            break;
                    }
                }
                // Columns are resized once, after the whole batch, so the new names and paths fit.
                for (int i = 0; i < inputFiles.Columns.Count; i++)
                {
                    inputFiles.AutoResizeColumn(i);
                }
            }
        }

        /// <summary>
        /// Reuses inputFileDialog as the last use left it, so its InitialDirectory and FileName
        /// carry over; each chosen .cfg file is merged by AddConfFile, which may prompt once per
        /// file.
        /// </summary>
        private void btnInputFilesAddConfFile_Click(object sender, EventArgs e)
        {
            inputFileDialog.Filter = "cfg file|*.cfg";
            if (inputFileDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string file in inputFileDialog.FileNames)
                {
                    if (getExtension(file) == ".cfg")
                    {
                        AddConfFile(file);
                    }
                }
            }
        }

        private void inputFiles_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect; any other data leaves the effect at None, so
            // the drop is refused and inputFiles_DragDrop is not raised.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        private void inputFiles_DragDrop(object sender, DragEventArgs e)
        {
            // Dropped items are dispatched on their lowercased extension; anything whose extension
            // is neither .elf nor .cfg is ignored.
            foreach (string file in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                switch (getExtension(file))
                {
                    case ".elf":
                        addElfFile(file);
                        break;
                    case ".cfg":
                        AddConfFile(file);
                        break;
                }
            }
        }

        /// <summary>
        /// Compares each row's trimmed name with every other row's name, so the cost grows with the
        /// square of the row count. Every row is recoloured on each call, so a row that is no
        /// longer a duplicate turns white again. For example, two rows named Game both turn pale
        /// violet red and the result is true.
        /// </summary>
        public bool highlightDuplicateNames()
        {
            bool duplicate = false;
            
                // Stopping one short of Rows.Count leaves out the trailing new-row placeholder,
                // which the inner query also filters with IsNewRow.
                for(int currentRow = 0; currentRow < this.inputFiles.Rows.Count - 1; currentRow++)
                {
                    var row = this.inputFiles.Rows[currentRow];

                    var value = Convert.ToString(row.Cells["name"].Value).Trim();
                    var rows = this.inputFiles.Rows.Cast<DataGridViewRow>()
                                .Where(r => !r.IsNewRow)
                                .Where(r => Convert.ToString(r.Cells["name"].Value).Equals(value))
                                .Where(r => r.Index != currentRow)
                                .Count();

                    if (rows > 0)
                    {
                        row.DefaultCellStyle.BackColor = Color.PaleVioletRed;
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        duplicate = true;
                    }
                    else
                    {
                        row.DefaultCellStyle.BackColor = Color.White;
                        row.DefaultCellStyle.ForeColor = Color.Black;
                    }
                }
                return duplicate;
        }

        /// <summary>
        /// Only the file name of the argument is used, so callers may pass a bare name. The prefix
        /// picks the device, and customPathElf is added with its outer slashes trimmed. For XX.Game
        /// (USA).elf and a setting of /APPS/, the row becomes Game, mass:/APPS/XX.Game (USA).elf,
        /// XX.Game (USA).elf.
        /// </summary>
        private void addElfFile(String file, bool overwrite = false)
        {
			string filename = Path.GetFileName(file);
            string name = "";
            string path = "";
            if (filename.StartsWith("XX."))
            {
                name = getDisplayName(filename);
                path = "mass:/" + Settings.Default.customPathElf.Trim("/".ToCharArray()) + "/" + filename;
            }
            else if (filename.StartsWith("SB."))
            {
                name = getDisplayName(filename);
                path = "smb:/" + Settings.Default.customPathElf.Trim("/".ToCharArray()) + "/" + filename;
            }
            else
            {
                name = getDisplayName(filename);
                path = "pfs0:/" + Settings.Default.customPathElf.Trim("/".ToCharArray()) + "/" + filename;
            }
            name = name.Trim();
            path = path.Trim();
            bool foundFile = false;
            int foundRow = 0;
            // A row matches when the file name at the end of its path equals this file name; if
            // several rows match, the last one wins, and without overwrite a match means nothing
            // is added.
            foreach (DataGridViewRow row in inputFiles.Rows)
            {
                if (row.Cells["path"].Value != null && 
                    Path.GetFileName(row.Cells["path"].Value.ToString()) == filename)
                {
                    foundFile = true;
                    foundRow = row.Index;
                }
            }
            String[] values = {name, path, filename}; //name, path, file
            if (foundFile)
            {
                if (overwrite)
                {
                    inputFiles.Rows[foundRow].SetValues(values);
                }
            }
            else
            {
                inputFiles.Rows.Add(values);
            }
        }

        /// <summary>
        /// Merges a CFG list of name=path lines in two passes over the same lines: the first counts
        /// entries whose path does not end in the current customPathElf folder plus the file name,
        /// and the second adds or updates rows.
        /// </summary>
        private void AddConfFile(String file)
        {
            IEnumerable<string> lines = System.IO.File.ReadLines(file);

            // SortedList keeps each differing directory once, with backslashes turned to forward
            // slashes, and lists them in key order in the prompt.
            var diffPaths = new SortedList();
            int diffFiles = 0;

            bool overwrite = true;

            foreach (string line in lines)
            {
                // RemoveEmptyEntries means a line without '=', or with more than two non-empty
                // parts, is skipped, while a doubled '=' still gives two parts.
                string[] split = line.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (split.Length == 2)
                {
                    split[0].Trim();
                    string fullpath = split[1].Trim();
                    string dir = Path.GetDirectoryName(fullpath).Replace("\\", "/");
                    string filename = Path.GetFileName(fullpath);
                    if (filename.StartsWith("XX."))
                    {
                        // With customPathElf set to APPS, mass:/APPS/XX.Game.elf matches and is
                        // not counted, while mass:/OTHER/XX.Game.elf is counted.
                        if (!fullpath.EndsWith(Settings.Default.customPathElf.Trim().Trim("/".ToCharArray()) + "/" + filename))
                        {
                            if (!diffPaths.ContainsKey(dir))
                            {
                                diffPaths.Add(dir, dir);
                            }
                            diffFiles++;
                        }
                    }
                    else if (filename.StartsWith("SB."))
                    {
                        if (!fullpath.EndsWith(Settings.Default.customPathElf.Trim().Trim("/".ToCharArray()) + "/" + filename))
                        {
                            if (!diffPaths.ContainsKey(dir))
                            {
                                diffPaths.Add(dir, dir);
                            }
                            diffFiles++;
                        }
                    }
                    else
                    {
                        if (!fullpath.EndsWith(Settings.Default.customPathElf.Trim().Trim("/".ToCharArray()) + "/" + filename))
                        {
                            if (!diffPaths.ContainsKey(dir))
                            {
                                diffPaths.Add(dir, dir);
                            }
                            diffFiles++;
                        }
                    }
                }
            }
            if (diffFiles > 0)
            {
                string foundPaths = "";
                int listedPaths = 0;
                foreach (DictionaryEntry diffDir in diffPaths)
                {
                    listedPaths++;
                    // Five directories are listed; on reaching a sixth, the rest are summed, so 7
                    // directories give five lines and then "+ 2 more path(s)".
                    if (listedPaths > 5)
                    {
                        foundPaths = foundPaths + "+ " + (diffPaths.Count - 5) + " more path(s)" + Environment.NewLine;
                        break;
                    }
                    foundPaths = foundPaths + diffDir.Value.ToString() + Environment.NewLine;
                }
                DialogResult result = MessageBox.Show(diffFiles + " game(s) in this CFG game list do not match your " +
                        "current path settings. The following paths were found: " + Environment.NewLine +
                        Environment.NewLine + foundPaths + Environment.NewLine +
                        "Do you want to update the above paths to match your current settings?" + Environment.NewLine +
                        Environment.NewLine + "mass:/" + Settings.Default.customPathElf + Environment.NewLine + 
                        "pfs0:/" + Settings.Default.customPathElf + Environment.NewLine +
                        "smb:/" + Settings.Default.customPathElf, "Different Game Paths Detected", 
                        MessageBoxButtons.YesNoCancel);
                // Cancel abandons the whole file before any row is touched, and No keeps the CFG
                // paths as written. Yes, or having no mismatches at all, leaves overwrite true, so
                // every entry is rebuilt from the current settings.
                if(result == DialogResult.Cancel)
                {
                    return;
                }
                else if(result == DialogResult.No)
                {
                    overwrite = false;
                }
            }
            foreach (string line in lines)
            {
                string[] split = line.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (split.Length == 2)
                {
                    string name = split[0].Trim();
                    string path = split[1].Trim();
                    string filename = Path.GetFileName(path);
                    // Only the file name is passed on, so the CFG's name is replaced by one from
                    // getDisplayName, the path is built from the settings, and an existing row
                    // with that file name is updated.
                    if (overwrite)
                    {
                        addElfFile(filename, true);
                    }
                    else
                    {
                        // Here rows match on the exact path string, and the CFG's name and path
                        // are kept as written; the last matching row is updated, or a new row is
                        // added.
                        bool foundFile = false;
                        int foundRow = 0;
                        foreach (DataGridViewRow row in inputFiles.Rows)
                        {
                            if (row.Cells["path"].Value != null &&
                                row.Cells["path"].Value.ToString() == path)
                            {
                                foundFile = true;
                                foundRow = row.Index;
                            }
                        }
                        String[] values = { name, path, filename }; //name, path, file
                        if (foundFile)
                        {
                            inputFiles.Rows[foundRow].SetValues(values);
                        }
                        else
                        {
                            inputFiles.Rows.Add(values);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops a .elf extension in any case, cuts at the first '(' and then at the first '[',
        /// removes a leading XX. or SB., and strips a code made of capital letters, an underscore
        /// and digit groups. For example, SB.SLUS_123.45.Game [x].elf becomes SB.SLUS_123.45.Game,
        /// then SLUS_123.45.Game, then Game.
        /// </summary>
        private string getDisplayName(String file)
        {
            string result = file;
            if (result.ToUpper().EndsWith(".ELF"))
            {
                result = Path.GetFileNameWithoutExtension(result);
            }
            if (result.Contains("("))
            {
                result = result.Substring(0, result.IndexOf("("));
            }
            if (result.Contains("["))
            {
                result = result.Substring(0, result.IndexOf("["));
            }
            if (result.StartsWith("XX."))
            {
                result = result.Substring(3);
            }
            if (result.StartsWith("SB."))
            {
                result = result.Substring(3);
            }
            Regex rgx = new Regex(@"([A-Z]+_\d+.\d+.)(?!:\w)+");
            result = rgx.Replace(result, "");

            return result.Trim();
        }

        /// <summary>
        /// Lowercasing lets .ELF or .Elf match the lowercase cases used by callers; a name without
        /// an extension gives an empty string.
        /// </summary>
        private string getExtension(String file)
        {
            return Path.GetExtension(file).ToLower();
        }

        private bool folderWritable(string path)
        {
            if ((File.GetAttributes(path) & FileAttributes.ReadOnly) != 0)
                return false;

            AuthorizationRuleCollection rules = File.GetAccessControl(path).GetAccessRules(true, true, typeof(SecurityIdentifier));

            IdentityReferenceCollection groups = WindowsIdentity.GetCurrent().Groups;
            string sidCurrentUser = WindowsIdentity.GetCurrent().User.Value;

            if (rules.OfType<FileSystemAccessRule>().Any(r => (groups.Contains(r.IdentityReference) || r.IdentityReference.Value == sidCurrentUser) &&
                r.AccessControlType == AccessControlType.Deny && (r.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData))
            {
                return false;
            }

            return rules.OfType<FileSystemAccessRule>().Any(r => (groups.Contains(r.IdentityReference) || r.IdentityReference.Value == sidCurrentUser) &&
                r.AccessControlType == AccessControlType.Allow && (r.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData);
        }

        private void toggleControls(bool enabled = true)
        {
            this.Enabled = enabled;
            inputGroup.Enabled = true;
            btnSave.Enabled = true;
            inputFiles.Enabled = true;
        }


        /// <summary>
        /// Rows with a null name or path, such as the trailing new row, are left out; each line
        /// written is the trimmed name, '=', and the trimmed path, the format AddConfFile reads
        /// back.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if(inputFiles.Rows.Count == 0)
            {
                MessageBox.Show("No rows", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Duplicate rows are recoloured before the question, and answering No returns before
            // the save dialog opens.
            if(highlightDuplicateNames() && MessageBox.Show("Duplicate names found. Continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }

            if (outputFileDialog.ShowDialog() == DialogResult.OK)
            {
                // StreamWriter replaces any existing file of the chosen name, and the using block
                // flushes and closes it before Done is shown.
                using (StreamWriter file = new StreamWriter(outputFileDialog.FileName))
                {
                    foreach (DataGridViewRow row in inputFiles.Rows)
                    {
                        if (row.Cells["name"].Value != null && row.Cells["path"].Value != null)
                        {
                            string line = row.Cells["name"].Value.ToString().Trim() + "=" + row.Cells["path"].Value.ToString().Trim();
                            file.WriteLine(line);
                        }
                    }
                }
                MessageBox.Show("Done", "Generate CFG File", MessageBoxButtons.OK);
            }
        }

        private void deleteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in inputFiles.SelectedRows)
            {
                // The trailing new row is skipped because the grid does not allow removing it.
                if (!row.IsNewRow)
                {
                    inputFiles.Rows.Remove(row);
                }
            }
        }

        private void btnSort_Click(object sender, EventArgs e)
        {
            // Sorts rows in place by name; the hidden file value moves with each row, so later
            // path rebuilds still find it.
            inputFiles.Sort(inputFiles.Columns["name"], ListSortDirection.Ascending);
        }

        private void btnCustomPath_Click(object sender, EventArgs e)
        {
            CustomPaths customPathForm = new CustomPaths();
            customPathForm.ShowDialog();
            // More than one row means at least one real entry besides the new row, so only then is
            // the user asked; with only the new row, the loop below finds no file value and does
            // nothing.
            if(inputFiles.Rows.Count > 1)
            {
                DialogResult result = MessageBox.Show("Update existing records?" + Environment.NewLine + Environment.NewLine + 
                    "Clicking yes will update all records to match your current path settings." + Environment.NewLine +
                    "Clicking no will apply this path to newly added ELF files.", "Different Game Paths Detected", 
                    MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    return;
                }
            }
            foreach (DataGridViewRow row in inputFiles.Rows)
            {
                if (row.Cells["file"].Value != null && !string.IsNullOrEmpty(row.Cells["file"].Value.ToString()))
                {
                    // Each row is re-added with overwrite from its bare file name, so its path
                    // follows the current setting and its name is regenerated by getDisplayName,
                    // replacing any name edited by hand.
                    addElfFile(row.Cells["file"].Value.ToString().Trim(), true);
                }
            }
        }

        private void inputFiles_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Runs as soon as the current cell first becomes dirty, so duplicate colouring follows
            // edits without pressing the button.
            highlightDuplicateNames();
        }

        private void btnHighlightDuplicates_Click(object sender, EventArgs e)
        {
            this.highlightDuplicateNames();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the context menu created on it, before the
            // base form cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, lays them out inside the Game List group, and wires each button,
        /// the grid's drag and dirty-state events, and the Delete Row item to the handlers above.
        /// inputFileDialog allows several files, and outputFileDialog proposes conf_elmz with a cfg
        /// extension.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.inputGroup = new GroupBox();
            this.btnHighlightDuplicates = new Button();
            this.btnCustomPath = new Button();
            this.btnSort = new Button();
            this.btnInputFilesAddConfFile = new Button();
            this.inputFiles = new DataGridView();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.deleteRowToolStripMenuItem = new ToolStripMenuItem();
            this.btnInputFilesAddElf = new Button();
            this.btnSave = new Button();
            this.outputFolderBrowser = new FolderBrowserDialog();
            this.inputFileDialog = new OpenFileDialog();
            this.outputFileDialog = new SaveFileDialog();
            this.inputGroup.SuspendLayout();
            ((ISupportInitialize)(this.inputFiles)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // inputGroup
            // 
            this.inputGroup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.inputGroup.Controls.Add(this.btnHighlightDuplicates);
            this.inputGroup.Controls.Add(this.btnCustomPath);
            this.inputGroup.Controls.Add(this.btnSort);
            this.inputGroup.Controls.Add(this.btnInputFilesAddConfFile);
            this.inputGroup.Controls.Add(this.inputFiles);
            this.inputGroup.Controls.Add(this.btnInputFilesAddElf);
            this.inputGroup.Location = new Point(12, 12);
            this.inputGroup.Name = "inputGroup";
            this.inputGroup.Size = new Size(931, 524);
            this.inputGroup.TabIndex = 11;
            this.inputGroup.TabStop = false;
            this.inputGroup.Text = "Game List";
            // 
            // btnHighlightDuplicates
            // 
            this.btnHighlightDuplicates.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnHighlightDuplicates.Location = new Point(258, 483);
            this.btnHighlightDuplicates.Name = "btnHighlightDuplicates";
            this.btnHighlightDuplicates.Size = new Size(115, 22);
            this.btnHighlightDuplicates.TabIndex = 10;
            this.btnHighlightDuplicates.Text = "Show Duplicates";
            this.btnHighlightDuplicates.UseVisualStyleBackColor = true;
            this.btnHighlightDuplicates.Click += new EventHandler(this.btnHighlightDuplicates_Click);
            // 
            // btnCustomPath
            // 
            this.btnCustomPath.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCustomPath.Location = new Point(799, 483);
            this.btnCustomPath.Name = "btnCustomPath";
            this.btnCustomPath.Size = new Size(115, 22);
            this.btnCustomPath.TabIndex = 9;
            this.btnCustomPath.Text = "Custom ELF Path";
            this.btnCustomPath.UseVisualStyleBackColor = true;
            this.btnCustomPath.Click += new EventHandler(this.btnCustomPath_Click);
            // 
            // btnSort
            // 
            this.btnSort.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSort.Location = new Point(379, 483);
            this.btnSort.Name = "btnSort";
            this.btnSort.Size = new Size(115, 22);
            this.btnSort.TabIndex = 8;
            this.btnSort.Text = "Sort By Name";
            this.btnSort.UseVisualStyleBackColor = true;
            this.btnSort.Click += new EventHandler(this.btnSort_Click);
            // 
            // btnInputFilesAddConfFile
            // 
            this.btnInputFilesAddConfFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnInputFilesAddConfFile.Location = new Point(16, 483);
            this.btnInputFilesAddConfFile.Name = "btnInputFilesAddConfFile";
            this.btnInputFilesAddConfFile.Size = new Size(115, 22);
            this.btnInputFilesAddConfFile.TabIndex = 7;
            this.btnInputFilesAddConfFile.Text = "Load CFG File";
            this.btnInputFilesAddConfFile.UseVisualStyleBackColor = true;
            this.btnInputFilesAddConfFile.Click += new EventHandler(this.btnInputFilesAddConfFile_Click);
            // 
            // inputFiles
            // 
            this.inputFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.inputFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.inputFiles.ContextMenuStrip = this.contextMenuStrip;
            this.inputFiles.Location = new Point(16, 20);
            this.inputFiles.Name = "inputFiles";
            this.inputFiles.Size = new Size(898, 457);
            this.inputFiles.TabIndex = 6;
            this.inputFiles.CurrentCellDirtyStateChanged += new EventHandler(this.inputFiles_CurrentCellDirtyStateChanged);
            this.inputFiles.DragDrop += new DragEventHandler(this.inputFiles_DragDrop);
            this.inputFiles.DragEnter += new DragEventHandler(this.inputFiles_DragEnter);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.deleteRowToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new Size(134, 26);
            // 
            // deleteRowToolStripMenuItem
            // 
            this.deleteRowToolStripMenuItem.Name = "deleteRowToolStripMenuItem";
            this.deleteRowToolStripMenuItem.Size = new Size(133, 22);
            this.deleteRowToolStripMenuItem.Text = "Delete Row";
            this.deleteRowToolStripMenuItem.Click += new EventHandler(this.deleteRowToolStripMenuItem_Click);
            // 
            // btnInputFilesAddElf
            // 
            this.btnInputFilesAddElf.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnInputFilesAddElf.Location = new Point(137, 483);
            this.btnInputFilesAddElf.Name = "btnInputFilesAddElf";
            this.btnInputFilesAddElf.Size = new Size(115, 22);
            this.btnInputFilesAddElf.TabIndex = 5;
            this.btnInputFilesAddElf.Text = "Add ELF Files";
            this.btnInputFilesAddElf.UseVisualStyleBackColor = true;
            this.btnInputFilesAddElf.Click += new EventHandler(this.btnInputFilesAddElf_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Location = new Point(811, 542);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(132, 37);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Generate File";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // inputFileDialog
            // 
            this.inputFileDialog.Multiselect = true;
            this.inputFileDialog.SupportMultiDottedExtensions = true;
            // 
            // outputFileDialog
            // 
            this.outputFileDialog.DefaultExt = "cfg";
            this.outputFileDialog.FileName = "conf_elmz";
            this.outputFileDialog.RestoreDirectory = true;
            this.outputFileDialog.SupportMultiDottedExtensions = true;
            // 
            // CfgFileGenerator
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(955, 591);
            this.Controls.Add(this.inputGroup);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "CfgFileGenerator";
            this.Text = "Generate CFG File";
            this.inputGroup.ResumeLayout(false);
            ((ISupportInitialize)(this.inputFiles)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
