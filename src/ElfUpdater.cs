/*
 * Lets the user compare ELF files against a reference POPSTARTER.ELF kept in tools\popstarter
 * beside the running assembly, then overwrite the outdated ones with it. The constructor reads the
 * reference's version and MD5 hash once and shows it as grid row 0, which stays frozen, read-only
 * and green. Files added by the button or by drag and drop go through addElfFile, which compares
 * them with those stored values, colours their rows and updates the count on the update button.
 * btnUpdate_Click then walks the rows, copies the reference over each row whose checksum differs
 * and reports how many copies threw.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.Reflection;

namespace PSXVCD
{
    public class ElfUpdater : Form
    {
        /// <summary>
        /// Supplies the version string and MD5 hash that every file, the reference included, is
        /// compared by.
        /// </summary>
        Debugger debugger = new Debugger();
        /// <summary>
        /// Reference path, version and checksum, set once in the constructor and used as the target
        /// of every comparison and copy.
        /// </summary>
        string latestElfFile, latestElfVersion, latestElfChecksum;
        /// <summary>
        /// Number of distinct listed rows found outdated when added; it only feeds the update
        /// button label.
        /// </summary>
        int updatableFiles = 0;

        private IContainer components;
        private GroupBox inputGroup;
        private Button btnInputFilesAddElf;
        private Button btnUpdate;
        private DataGridView inputFiles;
        private FolderBrowserDialog outputFolderBrowser;
        private OpenFileDialog inputFileDialog;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem deleteRowToolStripMenuItem;
        private SaveFileDialog outputFileDialog;

        public ElfUpdater()
        {
            InitializeComponent();

            // The reference is looked up relative to the executing assembly's folder, not the
            // working directory, so launching from elsewhere still finds it.
            latestElfFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location.ToString()) + "\\tools\\popstarter\\POPSTARTER.ELF";
            latestElfVersion = debugger.GetPopStarterVersion(latestElfFile);
            latestElfChecksum = debugger.GetMd5Hash(latestElfFile);

            // Turning off the blank new-row placeholder before anything is added makes Rows[0] the
            // reference file and lets a Rows.Count of 1 mean that no files are listed.
            inputFiles.AllowUserToAddRows = false;
            inputFiles.Columns.Add("path", "Path");
            inputFiles.Columns.Add("version", "Version");
            inputFiles.Columns.Add("checksum", "Checksum");
            // Holds the bare file name and stays hidden, so only path, version and checksum are
            // shown.
            inputFiles.Columns.Add("file", "File");
            inputFiles.Columns["file"].Visible = false;

            foreach (DataGridViewColumn c in inputFiles.Columns)
            {
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            inputFiles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // The reference goes through the same method as user files; it matches itself, so it
            // is never counted and the counter starts at 0.
            addElfFile(latestElfFile);
            inputFiles.Rows[0].Frozen = true;
            inputFiles.Rows[0].ReadOnly = true;
            inputFiles.Rows[0].DefaultCellStyle.BackColor = Color.LightGreen;
            inputFiles.Rows[0].Selected = false;

            inputFiles.ReadOnly = true;
            // Needed for the DragEnter and DragDrop handlers to fire.
            inputFiles.AllowDrop = true;
            inputFiles.AllowUserToDeleteRows = false;
            inputFiles.AllowUserToOrderColumns = false;
            inputFiles.AllowUserToResizeColumns = true;
            inputFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

        }


        private void btnInputFilesAddElf_Click(object sender, EventArgs e)
        {
            inputFileDialog.InitialDirectory = Properties.Settings.Default.destinationFolder;
            inputFileDialog.FileName = "";
            inputFileDialog.Filter = "ELF file|*.elf";
            if (inputFileDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string item in inputFileDialog.FileNames)
                {
                    // The lower-cased extension lets a name ending in .ELF pass too; files with
                    // any other extension are skipped without a message.
                    string extension = getExtension(item);
                    if (extension == ".elf")
                    {
                        addElfFile(item);
                    }
                }
            }

        }

        private void inputFiles_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect; anything else keeps the default None effect, so
            // the drop is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void inputFiles_DragDrop(object sender, DragEventArgs e)
        {
            foreach (string item in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                string extension = getExtension(item);
                if (extension == ".elf")
                {
                    addElfFile(item);
                }
            }
        }

        /// <summary>
        /// Reads a file's version and checksum, adds a row or finds the existing one, and colours
        /// it red when outdated or green when it matches the reference.
        /// </summary>
        private void addElfFile(string file, bool overwrite = false)
        {
            string filename = Path.GetFileName(file);
            string version = debugger.GetPopStarterVersion(file);
            string checksum = debugger.GetMd5Hash(file);
            bool update = false;
            int id = 0;

            // Either difference marks the file outdated; for example, the same version text with a
            // different MD5 still turns the row red.
            bool updatable = version != latestElfVersion || checksum != latestElfChecksum;

            // Duplicates are found by exact string comparison of full paths, so the same file
            // reached by a differently cased path gets a second row.
            foreach (DataGridViewRow item in inputFiles.Rows)
            {
                if (item.Cells["path"].Value != null && item.Cells["path"].Value.ToString() == file)
                {
                    update = true;
                    id = item.Index;
                }
            }

            string[] row = { file, version, checksum, filename };

            // For a path already listed, the row keeps its old cell values unless overwrite is
            // set, but its colour is still refreshed from the new reading below.
            if (update)
            {
                if (overwrite)
                {
                    inputFiles.Rows[id].SetValues(row);
                }
            }
            else
            {
                inputFiles.Rows.Add(row);
                // Add appends, so the new row is the last index.
                id = inputFiles.Rows.Count - 1;
            }

            if (updatable)
            {
                // The counter only feeds the button label. For example, three outdated files give
                // "Update 3 Files". A path that is already listed is not counted again.
                if (!update)
                {
                    updatableFiles++;
                }
                inputFiles.Rows[id].DefaultCellStyle.BackColor = Color.PaleVioletRed;
                inputFiles.Rows[id].DefaultCellStyle.ForeColor = Color.Black;
            }
            else
            {
                inputFiles.Rows[id].DefaultCellStyle.BackColor = Color.LightGreen;
                inputFiles.Rows[id].DefaultCellStyle.ForeColor = Color.Black;
            }

            btnUpdate.Text = "Update " + updatableFiles + " Files";
        }

        private string getExtension(string file)
        {
            return Path.GetExtension(file).ToLower();
        }

        private void toggleControls(bool enabled = true)
        {
            // Disabling the form blocks input to the whole window while the copy loop runs; the
            // call with true at the end restores it.
            this.Enabled = enabled;
            inputGroup.Enabled = true;
            btnUpdate.Enabled = true;
            inputFiles.Enabled = true;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Only the reference row is listed, so there is nothing to update.
            if (inputFiles.Rows.Count == 1)
            {
                MessageBox.Show("No rows", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DialogResult answer = MessageBox.Show("Update ELF files?" + Environment.NewLine + Environment.NewLine + "Clicking yes will replace all out of date ELF files with the following ELF file: " + Environment.NewLine + Environment.NewLine + "Version: " + latestElfVersion + Environment.NewLine + "Checksum: " + latestElfChecksum, "Are you sure?", MessageBoxButtons.YesNo);
            if (answer == DialogResult.No)
            {
                return;
            }

            // Counts rows whose cell read or copy threw; each such row turns red and the loop
            // continues with the next one.
            int errors = 0;
            toggleControls(false);
            foreach (DataGridViewRow row in inputFiles.Rows)
            {
                int id = row.Index;
                try
                {
                    string path = row.Cells["path"].Value.ToString();
                    string checksum = row.Cells["checksum"].Value.ToString();

                    // Row 0 is the reference itself and is never copied onto; its cells are read
                    // first, but they always hold values.
                    if (id == 0)
                    {
                        continue;
                    }

                    // A file removed since it was listed is skipped without counting as an error
                    // and keeps its colour.
                    if (!File.Exists(path))
                    {
                        continue;
                    }

                    // The copy decision rests on the checksum alone, so a row marked outdated only
                    // by its version text is left as it is.
                    if (checksum == latestElfChecksum)
                    {
                        continue;
                    }

                    // Overwrites in place; the row cells are then set to the reference values
                    // without re-reading the file.
                    File.Copy(latestElfFile, path, true);
                    updatableFiles--;

                    row.Cells["version"].Value = latestElfVersion;
                    row.Cells["checksum"].Value = latestElfChecksum;

                    inputFiles.Rows[id].DefaultCellStyle.BackColor = Color.LightGreen;
                    inputFiles.Rows[id].DefaultCellStyle.ForeColor = Color.Black;
                }
                catch (Exception)
                {
                    errors++;

                    inputFiles.Rows[id].DefaultCellStyle.BackColor = Color.PaleVioletRed;
                    inputFiles.Rows[id].DefaultCellStyle.ForeColor = Color.Black;
                    continue;
                }
            }

            // For three listed files where one already matches, one has vanished and one copy
            // throws, one file is copied and the message reads "Finished. 1 file(s) could not be
            // updated!".
            string errorsString = "";
            if (errors > 0)
            {
                errorsString = errors + " file(s) could not be updated!";
            }
            MessageBox.Show("Finished. " + errorsString, "Finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
            toggleControls(true);
        }

        private void ElfUpdater_Load(object sender, EventArgs e)
        {
            // Clears any selection the grid made while rows were added in the constructor, so no
            // row starts highlighted.
            inputFiles.ClearSelection();
            inputFiles.Update();
        }

        private void inputFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Row 0's colours are forced on every format pass, selection colours included, so
            // selecting the reference row never changes its look.
            if (e.RowIndex == 0)
            {
                e.CellStyle.BackColor = Color.LightGreen;
                e.CellStyle.ForeColor = Color.Black;
                e.CellStyle.SelectionBackColor = Color.LightGreen;
                e.CellStyle.SelectionForeColor = Color.Black;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, lays them out and wires the click, drag and formatting handlers;
        /// the constructor calls it first because everything after it uses inputFiles and
        /// btnUpdate.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.inputGroup = new System.Windows.Forms.GroupBox();
            this.inputFiles = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnInputFilesAddElf = new System.Windows.Forms.Button();
            this.deleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.outputFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.inputFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.outputFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.inputGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inputFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // inputGroup
            // 
            this.inputGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.inputGroup.Controls.Add(this.inputFiles);
            this.inputGroup.Controls.Add(this.btnInputFilesAddElf);
            this.inputGroup.Location = new System.Drawing.Point(12, 12);
            this.inputGroup.Name = "inputGroup";
            this.inputGroup.Size = new System.Drawing.Size(931, 524);
            this.inputGroup.TabIndex = 11;
            this.inputGroup.TabStop = false;
            this.inputGroup.Text = "ELF Files";
            // 
            // inputFiles
            // 
            this.inputFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.inputFiles.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.inputFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.inputFiles.ContextMenuStrip = this.contextMenuStrip;
            this.inputFiles.Location = new System.Drawing.Point(16, 20);
            this.inputFiles.Name = "inputFiles";
            this.inputFiles.Size = new System.Drawing.Size(898, 457);
            this.inputFiles.TabIndex = 6;
            this.inputFiles.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.inputFiles_CellFormatting);
            this.inputFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.inputFiles_DragDrop);
            this.inputFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.inputFiles_DragEnter);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // btnInputFilesAddElf
            // 
            this.btnInputFilesAddElf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInputFilesAddElf.Location = new System.Drawing.Point(16, 483);
            this.btnInputFilesAddElf.Name = "btnInputFilesAddElf";
            this.btnInputFilesAddElf.Size = new System.Drawing.Size(115, 22);
            this.btnInputFilesAddElf.TabIndex = 5;
            this.btnInputFilesAddElf.Text = "Add ELF Files";
            this.btnInputFilesAddElf.UseVisualStyleBackColor = true;
            this.btnInputFilesAddElf.Click += new System.EventHandler(this.btnInputFilesAddElf_Click);
            // 
            // deleteRowToolStripMenuItem
            // 
            this.deleteRowToolStripMenuItem.Name = "deleteRowToolStripMenuItem";
            this.deleteRowToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdate.Location = new System.Drawing.Point(811, 542);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(132, 37);
            this.btnUpdate.TabIndex = 10;
            this.btnUpdate.Text = "Update Files";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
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
            // ElfUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(955, 591);
            this.Controls.Add(this.inputGroup);
            this.Controls.Add(this.btnUpdate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ElfUpdater";
            this.Text = "Update ELF Files";
            this.Load += new System.EventHandler(this.ElfUpdater_Load);
            this.inputGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inputFiles)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
