/*
 * Makes a bootable USB drive from a Windows install DVD or ISO. It formats the chosen removable
 * drive as FAT32, writes a boot sector with BOOTSECT.EXE, then copies the source's files onto the
 * drive. A Start click runs a chain of checks, and each later stage starts from the previous
 * stage's completion callback: the format command leads to the boot sector step, which leads to
 * the file copy. The DVD path copies through IOOperations and its progress events. The ISO path
 * reads the image with DiscUtils: it extracts the boot folder to a temp folder first, then copies
 * all files on a BackgroundWorker. The running flag is set while the inputs are disabled, and it
 * stops device-change messages from reloading the drive lists during a run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using DiscUtils.Iso9660;
using DiscUtils.Udf;

namespace Win81ToUSB {
    /// <summary>
    /// Holds the run state in fields rather than parameters, so the helper methods below read and
    /// write the same values as a run moves from stage to stage.
    /// </summary>
    public class frmMain : Form {
        /// <summary>
        /// Window message code that Windows sends when devices or media change; WndProc watches for
        /// it to refresh the drive lists.
        /// </summary>
        const int WM_DEVICECHANGE = 0x0219;
        bool isThereDVD;
        /// <summary>
        /// True from disableControls until enableControls; while it is set, loadDriveLetters leaves
        /// the drive lists alone.
        /// </summary>
        bool running;
        /// <summary>
        /// fileCount and copiedFileProgress feed the DVD progress caption, and currentFile is the
        /// name logged for each DVD file.
        /// </summary>
        int fileCount;
        int copiedFileProgress;
        string currentFile;
        /// <summary>
        /// isoFileProgress and totalProgress feed the ISO progress caption and prgAll, and
        /// currentOutput is the ISO path logged for each file.
        /// </summary>
        int isoFileProgress;
        /// <summary>
        /// Temp folder that receives the ISO's boot folder; set by setIsoTmpPath before extraction
        /// and before the boot sector command reads it.
        /// </summary>
        string isoTmpPath;
        int totalProgress;
        string currentOutput;
        frmAbout about;
        #region Component Designer generated code

        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private Pririza.Designer.Components.Button btnAbout = new Pririza.Designer.Components.Button();
        private Pririza.Designer.Components.Button btnSupport = new Pririza.Designer.Components.Button();
        private Pririza.Designer.Components.Button btnRefresh = new Pririza.Designer.Components.Button();
        private Pririza.Designer.Components.Button btnStart = new Pririza.Designer.Components.Button();
        private Pririza.Designer.Components.ProgressBar prgAll = new Pririza.Designer.Components.ProgressBar();
        private Pririza.Designer.Components.ProgressBar prgCurrent = new Pririza.Designer.Components.ProgressBar();
        private Pririza.Designer.Components.GroupBox grpLog = new Pririza.Designer.Components.GroupBox();
        private Pririza.Designer.Components.RichTextBox rtbLog = new Pririza.Designer.Components.RichTextBox();
        private Pririza.Designer.Components.GroupBox grpUSBName = new Pririza.Designer.Components.GroupBox();
        private Pririza.Designer.Components.TextBox txtUSBName = new Pririza.Designer.Components.TextBox();
        private Pririza.Designer.Components.GroupBox grpDriveList = new Pririza.Designer.Components.GroupBox();
        private Pririza.Designer.Components.ComboBox cbUSB = new Pririza.Designer.Components.ComboBox();
        private Pririza.Designer.Components.GroupBox grpWinSource = new Pririza.Designer.Components.GroupBox();
        private Pririza.Designer.Components.Button btnBrowse = new Pririza.Designer.Components.Button();
        private Pririza.Designer.Components.TextBox txtISOdir = new Pririza.Designer.Components.TextBox();
        private Pririza.Designer.Components.ComboBox cbDVD = new Pririza.Designer.Components.ComboBox();
        private Pririza.Designer.Components.RadioButton radISO = new Pririza.Designer.Components.RadioButton();
        private Pririza.Designer.Components.RadioButton radDVD = new Pririza.Designer.Components.RadioButton();
        /// <summary>
        /// Drive types that sort logical drives into the two lists: CD-ROM drives go to cbDVD,
        /// removable drives go to cbUSB, and all others are skipped.
        /// </summary>
        DriveType dvdDriveType = DriveType.CDRom;
        DriveType usbDriveType = DriveType.Removable;
        /// <summary>
        /// Fixed captions for grpWinSource, shown until a ready DVD or an existing ISO can be
        /// described with its size.
        /// </summary>
        string winSourceDVD = "Windows Source DVD (Insert or mount DVD)";
        string winSourceISO = "Windows Source ISO (Browse and select an ISO file)";
        string fileName = string.Empty;
        List<string> isoFilesSelectedList = new List<string>();
        /// <summary>
        /// Doubles as a state marker: checkBtnStartText compares the button's label to this text to
        /// decide whether a click starts a run or restores the inputs.
        /// </summary>
        string btnStartText = "Start";
        /// <summary>
        /// Drive root currently being classified, shared by the AddDriveLetters helpers instead of
        /// being passed as an argument.
        /// </summary>
        string thisDrive = string.Empty;

        /// <summary>
        /// Controls must exist before Construct attaches handlers to them, so InitializeComponent
        /// runs first.
        /// </summary>
        public frmMain() {
            InitializeComponent();
            Construct();
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the fixed layout. Both combo boxes use DropDownList, so only listed drives can be
        /// chosen. txtISOdir is read-only, so its path comes only from the browse dialog.
        /// txtUSBName upper-cases what is typed. rtbLog is read-only and starts with the usage
        /// hints.
        /// </summary>
        public void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(351, 421);
            this.AllowDrop = true;
            this.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.AutoScroll = false;
            this.AutoSize = false;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.ControlBox = true;
            this.Dock = System.Windows.Forms.DockStyle.None;
            this.Enabled = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.Icon = ResMan.GetIcon("Win8.1ToUSBicon.ico");
            this.IsMdiContainer = false;
            this.KeyPreview = false;
            this.Location = new System.Drawing.Point(15, 15);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Opacity = 1D;
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.RightToLeftLayout = false;
            this.ShowIcon = true;
            this.ShowInTaskbar = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Auto;
            this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
            this.Text = "Pririza - Win8.1ToUSB";
            this.TopMost = false;
            this.TransparencyKey = System.Drawing.Color.Empty;
            this.UseWaitCursor = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            // 
            // btnAbout
            // 
            this.btnAbout.AllowDrop = false;
            this.btnAbout.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.btnAbout.AutoEllipsis = false;
            this.btnAbout.AutoSize = false;
            this.btnAbout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.btnAbout.BorderColor = System.Drawing.Color.Empty;
            this.btnAbout.BorderSize = 1;
            this.btnAbout.CheckedBackColor = System.Drawing.Color.Empty;
            this.btnAbout.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAbout.Dock = System.Windows.Forms.DockStyle.None;
            this.btnAbout.Enabled = true;
            this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.btnAbout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.btnAbout.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.btnAbout.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnAbout.Location = new System.Drawing.Point(12, 388);
            this.btnAbout.MaximumSize = new System.Drawing.Size(0, 0);
            this.btnAbout.MinimumSize = new System.Drawing.Size(0, 0);
            this.btnAbout.MouseDownBackColor = System.Drawing.Color.Empty;
            this.btnAbout.MouseOverBackColor = System.Drawing.Color.Empty;
            this.btnAbout.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnAbout.Size = new System.Drawing.Size(41, 23);
            this.btnAbout.TabIndex = 9;
            this.btnAbout.TabStop = true;
            this.btnAbout.Text = "?";
            this.btnAbout.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnAbout.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.btnAbout.ToolTip = "";
            this.btnAbout.UseCompatibleTextRendering = false;
            this.btnAbout.UseMnemonic = true;
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.UseWaitCursor = false;
            // 
            // btnSupport
            // 
            this.btnSupport.AllowDrop = false;
            this.btnSupport.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.btnSupport.AutoEllipsis = false;
            this.btnSupport.AutoSize = false;
            this.btnSupport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.btnSupport.BorderColor = System.Drawing.Color.Empty;
            this.btnSupport.BorderSize = 1;
            this.btnSupport.CheckedBackColor = System.Drawing.Color.Empty;
            this.btnSupport.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSupport.Dock = System.Windows.Forms.DockStyle.None;
            this.btnSupport.Enabled = true;
            this.btnSupport.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.btnSupport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.btnSupport.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.btnSupport.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnSupport.Location = new System.Drawing.Point(59, 388);
            this.btnSupport.MaximumSize = new System.Drawing.Size(0, 0);
            this.btnSupport.MinimumSize = new System.Drawing.Size(0, 0);
            this.btnSupport.MouseDownBackColor = System.Drawing.Color.Empty;
            this.btnSupport.MouseOverBackColor = System.Drawing.Color.Empty;
            this.btnSupport.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSupport.Size = new System.Drawing.Size(89, 23);
            this.btnSupport.TabIndex = 8;
            this.btnSupport.TabStop = true;
            this.btnSupport.Text = "Support";
            this.btnSupport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnSupport.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.btnSupport.ToolTip = "";
            this.btnSupport.UseCompatibleTextRendering = false;
            this.btnSupport.UseMnemonic = true;
            this.btnSupport.UseVisualStyleBackColor = true;
            this.btnSupport.UseWaitCursor = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.AllowDrop = false;
            this.btnRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.btnRefresh.AutoEllipsis = false;
            this.btnRefresh.AutoSize = false;
            this.btnRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.btnRefresh.BorderColor = System.Drawing.Color.Empty;
            this.btnRefresh.BorderSize = 1;
            this.btnRefresh.CheckedBackColor = System.Drawing.Color.Empty;
            this.btnRefresh.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.None;
            this.btnRefresh.Enabled = true;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.btnRefresh.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnRefresh.Location = new System.Drawing.Point(154, 388);
            this.btnRefresh.MaximumSize = new System.Drawing.Size(0, 0);
            this.btnRefresh.MinimumSize = new System.Drawing.Size(0, 0);
            this.btnRefresh.MouseDownBackColor = System.Drawing.Color.Empty;
            this.btnRefresh.MouseOverBackColor = System.Drawing.Color.Empty;
            this.btnRefresh.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnRefresh.Size = new System.Drawing.Size(89, 23);
            this.btnRefresh.TabIndex = 7;
            this.btnRefresh.TabStop = true;
            this.btnRefresh.Text = "Refresh Drives";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.btnRefresh.ToolTip = "";
            this.btnRefresh.UseCompatibleTextRendering = false;
            this.btnRefresh.UseMnemonic = true;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.UseWaitCursor = false;
            // 
            // btnStart
            // 
            this.btnStart.AllowDrop = false;
            this.btnStart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.btnStart.AutoEllipsis = false;
            this.btnStart.AutoSize = false;
            this.btnStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.btnStart.BorderColor = System.Drawing.Color.Empty;
            this.btnStart.BorderSize = 1;
            this.btnStart.CheckedBackColor = System.Drawing.Color.Empty;
            this.btnStart.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnStart.Dock = System.Windows.Forms.DockStyle.None;
            this.btnStart.Enabled = true;
            this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.btnStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.btnStart.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.btnStart.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnStart.Location = new System.Drawing.Point(249, 388);
            this.btnStart.MaximumSize = new System.Drawing.Size(0, 0);
            this.btnStart.MinimumSize = new System.Drawing.Size(0, 0);
            this.btnStart.MouseDownBackColor = System.Drawing.Color.Empty;
            this.btnStart.MouseOverBackColor = System.Drawing.Color.Empty;
            this.btnStart.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnStart.Size = new System.Drawing.Size(89, 23);
            this.btnStart.TabIndex = 6;
            this.btnStart.TabStop = true;
            this.btnStart.Text = "Start";
            this.btnStart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnStart.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.btnStart.ToolTip = "";
            this.btnStart.UseCompatibleTextRendering = false;
            this.btnStart.UseMnemonic = true;
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.UseWaitCursor = false;
            // 
            // prgAll
            // 
            this.prgAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.prgAll.Dock = System.Windows.Forms.DockStyle.None;
            this.prgAll.Enabled = true;
            this.prgAll.ForeColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.prgAll.Location = new System.Drawing.Point(12, 372);
            this.prgAll.MarqueeAnimationSpeed = 100;
            this.prgAll.Maximum = 100;
            this.prgAll.MaximumSize = new System.Drawing.Size(0, 0);
            this.prgAll.Minimum = 0;
            this.prgAll.MinimumSize = new System.Drawing.Size(0, 0);
            this.prgAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.prgAll.RightToLeftLayout = false;
            this.prgAll.Size = new System.Drawing.Size(326, 10);
            this.prgAll.Step = 10;
            this.prgAll.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
            this.prgAll.TabIndex = 5;
            this.prgAll.ToolTip = "";
            this.prgAll.UseWaitCursor = false;
            this.prgAll.Value = 0;
            // 
            // prgCurrent
            // 
            this.prgCurrent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.prgCurrent.Dock = System.Windows.Forms.DockStyle.None;
            this.prgCurrent.Enabled = true;
            this.prgCurrent.ForeColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.prgCurrent.Location = new System.Drawing.Point(12, 356);
            this.prgCurrent.MarqueeAnimationSpeed = 100;
            this.prgCurrent.Maximum = 100;
            this.prgCurrent.MaximumSize = new System.Drawing.Size(0, 0);
            this.prgCurrent.Minimum = 0;
            this.prgCurrent.MinimumSize = new System.Drawing.Size(0, 0);
            this.prgCurrent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.prgCurrent.RightToLeftLayout = false;
            this.prgCurrent.Size = new System.Drawing.Size(326, 10);
            this.prgCurrent.Step = 10;
            this.prgCurrent.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
            this.prgCurrent.TabIndex = 4;
            this.prgCurrent.ToolTip = "";
            this.prgCurrent.UseWaitCursor = false;
            this.prgCurrent.Value = 0;
            // 
            // grpLog
            // 
            this.grpLog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.grpLog.AutoSize = false;
            this.grpLog.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.grpLog.Dock = System.Windows.Forms.DockStyle.None;
            this.grpLog.Enabled = true;
            this.grpLog.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.grpLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.grpLog.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpLog.Location = new System.Drawing.Point(12, 219);
            this.grpLog.MaximumSize = new System.Drawing.Size(0, 0);
            this.grpLog.MinimumSize = new System.Drawing.Size(0, 0);
            this.grpLog.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grpLog.Size = new System.Drawing.Size(326, 130);
            this.grpLog.TabIndex = 3;
            this.grpLog.Text = "Log";
            this.grpLog.ToolTip = "";
            this.grpLog.UseCompatibleTextRendering = false;
            this.grpLog.UseWaitCursor = false;
            // 
            // rtbLog
            // 
            this.rtbLog.AcceptsTab = false;
            this.rtbLog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.rtbLog.AutoWordSelection = false;
            this.rtbLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbLog.BulletIndent = 0;
            this.rtbLog.DetectUrls = true;
            this.rtbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbLog.EnableAutoDragDrop = false;
            this.rtbLog.Enabled = true;
            this.rtbLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.rtbLog.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.rtbLog.HideSelection = true;
            this.rtbLog.Location = new System.Drawing.Point(3, 16);
            this.rtbLog.MaximumSize = new System.Drawing.Size(0, 0);
            this.rtbLog.MaxLength = 2147483647;
            this.rtbLog.MinimumSize = new System.Drawing.Size(0, 0);
            this.rtbLog.Multiline = true;
            this.rtbLog.ReadOnly = true;
            this.rtbLog.RightMargin = 0;
            this.rtbLog.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rtbLog.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
            this.rtbLog.ShortcutsEnabled = true;
            this.rtbLog.ShowSelectionMargin = false;
            this.rtbLog.Size = new System.Drawing.Size(320, 111);
            this.rtbLog.TabIndex = 0;
            this.rtbLog.TabStop = true;
            this.rtbLog.Text = "Make sure to run the program as administrator.\nMount or insert your windows insta" +
    "llations DVD.\nMake sure your USB drive is formatted and readable.\nIf you are us" +
    "ing an ISO, make sure it is not mounted or in use.\nIf you still get an error af" +
    "ter doing above, restart the program.\n";
            this.rtbLog.ToolTip = "";
            this.rtbLog.UseWaitCursor = false;
            this.rtbLog.WordWrap = true;
            // 
            // grpUSBName
            // 
            this.grpUSBName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.grpUSBName.AutoSize = false;
            this.grpUSBName.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.grpUSBName.Dock = System.Windows.Forms.DockStyle.None;
            this.grpUSBName.Enabled = true;
            this.grpUSBName.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.grpUSBName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.grpUSBName.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpUSBName.Location = new System.Drawing.Point(13, 160);
            this.grpUSBName.MaximumSize = new System.Drawing.Size(0, 0);
            this.grpUSBName.MinimumSize = new System.Drawing.Size(0, 0);
            this.grpUSBName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grpUSBName.Size = new System.Drawing.Size(325, 53);
            this.grpUSBName.TabIndex = 2;
            this.grpUSBName.Text = "USB Drive Name";
            this.grpUSBName.ToolTip = "";
            this.grpUSBName.UseCompatibleTextRendering = false;
            this.grpUSBName.UseWaitCursor = false;
            // 
            // txtUSBName
            // 
            this.txtUSBName.AcceptsReturn = false;
            this.txtUSBName.AcceptsTab = false;
            this.txtUSBName.AllowDrop = false;
            this.txtUSBName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.txtUSBName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.txtUSBName.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.txtUSBName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtUSBName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUSBName.Dock = System.Windows.Forms.DockStyle.None;
            this.txtUSBName.Enabled = true;
            this.txtUSBName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtUSBName.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.txtUSBName.HideSelection = true;
            this.txtUSBName.Location = new System.Drawing.Point(7, 20);
            this.txtUSBName.MaximumSize = new System.Drawing.Size(0, 0);
            this.txtUSBName.MaxLength = 32767;
            this.txtUSBName.MinimumSize = new System.Drawing.Size(0, 0);
            this.txtUSBName.Multiline = false;
            this.txtUSBName.ReadOnly = false;
            this.txtUSBName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtUSBName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtUSBName.ShortcutsEnabled = true;
            this.txtUSBName.Size = new System.Drawing.Size(312, 20);
            this.txtUSBName.TabIndex = 0;
            this.txtUSBName.TabStop = true;
            this.txtUSBName.Text = "";
            this.txtUSBName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtUSBName.ToolTip = "";
            this.txtUSBName.UseSystemPasswordChar = false;
            this.txtUSBName.UseWaitCursor = false;
            this.txtUSBName.WordWrap = true;
            // 
            // grpDriveList
            // 
            this.grpDriveList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.grpDriveList.AutoSize = false;
            this.grpDriveList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.grpDriveList.Dock = System.Windows.Forms.DockStyle.None;
            this.grpDriveList.Enabled = true;
            this.grpDriveList.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.grpDriveList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.grpDriveList.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpDriveList.Location = new System.Drawing.Point(13, 101);
            this.grpDriveList.MaximumSize = new System.Drawing.Size(0, 0);
            this.grpDriveList.MinimumSize = new System.Drawing.Size(0, 0);
            this.grpDriveList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grpDriveList.Size = new System.Drawing.Size(325, 53);
            this.grpDriveList.TabIndex = 1;
            this.grpDriveList.Text = "USB Drive";
            this.grpDriveList.ToolTip = "";
            this.grpDriveList.UseCompatibleTextRendering = false;
            this.grpDriveList.UseWaitCursor = false;
            // 
            // cbUSB
            // 
            this.cbUSB.AllowDrop = false;
            this.cbUSB.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.cbUSB.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.cbUSB.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.cbUSB.DisplayMember = "";
            this.cbUSB.Dock = System.Windows.Forms.DockStyle.None;
            this.cbUSB.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.cbUSB.DropDownHeight = 106;
            this.cbUSB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUSB.DropDownWidth = 312;
            this.cbUSB.Enabled = true;
            this.cbUSB.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cbUSB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.cbUSB.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.cbUSB.FormatString = "";
            this.cbUSB.FormattingEnabled = true;
            this.cbUSB.IntegralHeight = true;
            this.cbUSB.ItemHeight = 13;
            this.cbUSB.Location = new System.Drawing.Point(7, 19);
            this.cbUSB.MaxDropDownItems = 8;
            this.cbUSB.MaximumSize = new System.Drawing.Size(0, 0);
            this.cbUSB.MaxLength = 0;
            this.cbUSB.MinimumSize = new System.Drawing.Size(0, 0);
            this.cbUSB.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbUSB.SelectedIndex = -1;
            this.cbUSB.Size = new System.Drawing.Size(312, 21);
            this.cbUSB.Sorted = false;
            this.cbUSB.TabIndex = 5;
            this.cbUSB.TabStop = true;
            this.cbUSB.Text = "";
            this.cbUSB.ToolTip = "";
            this.cbUSB.UseWaitCursor = false;
            this.cbUSB.ValueMember = "";
            // 
            // grpWinSource
            // 
            this.grpWinSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.grpWinSource.AutoSize = false;
            this.grpWinSource.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.grpWinSource.Dock = System.Windows.Forms.DockStyle.None;
            this.grpWinSource.Enabled = true;
            this.grpWinSource.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.grpWinSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.grpWinSource.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.grpWinSource.Location = new System.Drawing.Point(13, 13);
            this.grpWinSource.MaximumSize = new System.Drawing.Size(0, 0);
            this.grpWinSource.MinimumSize = new System.Drawing.Size(0, 0);
            this.grpWinSource.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grpWinSource.Size = new System.Drawing.Size(325, 82);
            this.grpWinSource.TabIndex = 0;
            this.grpWinSource.Text = "Windows Source";
            this.grpWinSource.ToolTip = "";
            this.grpWinSource.UseCompatibleTextRendering = false;
            this.grpWinSource.UseWaitCursor = false;
            // 
            // btnBrowse
            // 
            this.btnBrowse.AllowDrop = false;
            this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.btnBrowse.AutoEllipsis = false;
            this.btnBrowse.AutoSize = false;
            this.btnBrowse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.btnBrowse.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowse.BorderSize = 1;
            this.btnBrowse.CheckedBackColor = System.Drawing.Color.Empty;
            this.btnBrowse.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnBrowse.Dock = System.Windows.Forms.DockStyle.None;
            this.btnBrowse.Enabled = true;
            this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.btnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.btnBrowse.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.btnBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnBrowse.Location = new System.Drawing.Point(292, 47);
            this.btnBrowse.MaximumSize = new System.Drawing.Size(0, 0);
            this.btnBrowse.MinimumSize = new System.Drawing.Size(0, 0);
            this.btnBrowse.MouseDownBackColor = System.Drawing.Color.Empty;
            this.btnBrowse.MouseOverBackColor = System.Drawing.Color.Empty;
            this.btnBrowse.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnBrowse.Size = new System.Drawing.Size(27, 22);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.TabStop = true;
            this.btnBrowse.Text = "...";
            this.btnBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnBrowse.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.btnBrowse.ToolTip = "";
            this.btnBrowse.UseCompatibleTextRendering = false;
            this.btnBrowse.UseMnemonic = true;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.UseWaitCursor = false;
            // 
            // txtISOdir
            // 
            this.txtISOdir.AcceptsReturn = false;
            this.txtISOdir.AcceptsTab = false;
            this.txtISOdir.AllowDrop = false;
            this.txtISOdir.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.txtISOdir.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.txtISOdir.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtISOdir.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.txtISOdir.Dock = System.Windows.Forms.DockStyle.None;
            this.txtISOdir.Enabled = true;
            this.txtISOdir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtISOdir.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.txtISOdir.HideSelection = true;
            this.txtISOdir.Location = new System.Drawing.Point(62, 48);
            this.txtISOdir.MaximumSize = new System.Drawing.Size(0, 0);
            this.txtISOdir.MaxLength = 32767;
            this.txtISOdir.MinimumSize = new System.Drawing.Size(0, 0);
            this.txtISOdir.Multiline = false;
            this.txtISOdir.ReadOnly = true;
            this.txtISOdir.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtISOdir.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtISOdir.ShortcutsEnabled = true;
            this.txtISOdir.Size = new System.Drawing.Size(223, 20);
            this.txtISOdir.TabIndex = 3;
            this.txtISOdir.TabStop = true;
            this.txtISOdir.Text = "";
            this.txtISOdir.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtISOdir.ToolTip = "";
            this.txtISOdir.UseSystemPasswordChar = false;
            this.txtISOdir.UseWaitCursor = false;
            this.txtISOdir.WordWrap = true;
            // 
            // cbDVD
            // 
            this.cbDVD.AllowDrop = false;
            this.cbDVD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.cbDVD.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.cbDVD.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.cbDVD.DisplayMember = "";
            this.cbDVD.Dock = System.Windows.Forms.DockStyle.None;
            this.cbDVD.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.cbDVD.DropDownHeight = 106;
            this.cbDVD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDVD.DropDownWidth = 257;
            this.cbDVD.Enabled = true;
            this.cbDVD.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cbDVD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.cbDVD.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.cbDVD.FormatString = "";
            this.cbDVD.FormattingEnabled = true;
            this.cbDVD.IntegralHeight = true;
            this.cbDVD.ItemHeight = 13;
            this.cbDVD.Location = new System.Drawing.Point(62, 20);
            this.cbDVD.MaxDropDownItems = 8;
            this.cbDVD.MaximumSize = new System.Drawing.Size(0, 0);
            this.cbDVD.MaxLength = 0;
            this.cbDVD.MinimumSize = new System.Drawing.Size(0, 0);
            this.cbDVD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbDVD.SelectedIndex = -1;
            this.cbDVD.Size = new System.Drawing.Size(257, 21);
            this.cbDVD.Sorted = false;
            this.cbDVD.TabIndex = 2;
            this.cbDVD.TabStop = true;
            this.cbDVD.Text = "";
            this.cbDVD.ToolTip = "";
            this.cbDVD.UseWaitCursor = false;
            this.cbDVD.ValueMember = "";
            // 
            // radISO
            // 
            this.radISO.AllowDrop = false;
            this.radISO.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.radISO.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radISO.AutoCheck = true;
            this.radISO.AutoEllipsis = false;
            this.radISO.AutoSize = true;
            this.radISO.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.radISO.BorderColor = System.Drawing.Color.Empty;
            this.radISO.BorderSize = 1;
            this.radISO.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radISO.Checked = false;
            this.radISO.CheckedBackColor = System.Drawing.Color.Empty;
            this.radISO.Dock = System.Windows.Forms.DockStyle.None;
            this.radISO.Enabled = true;
            this.radISO.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.radISO.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.radISO.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.radISO.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radISO.Location = new System.Drawing.Point(7, 50);
            this.radISO.MaximumSize = new System.Drawing.Size(0, 0);
            this.radISO.MinimumSize = new System.Drawing.Size(0, 0);
            this.radISO.MouseDownBackColor = System.Drawing.Color.Empty;
            this.radISO.MouseOverBackColor = System.Drawing.Color.Empty;
            this.radISO.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radISO.Size = new System.Drawing.Size(43, 17);
            this.radISO.TabIndex = 1;
            this.radISO.TabStop = true;
            this.radISO.Text = "ISO";
            this.radISO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radISO.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radISO.ToolTip = "";
            this.radISO.UseCompatibleTextRendering = false;
            this.radISO.UseMnemonic = true;
            this.radISO.UseVisualStyleBackColor = true;
            this.radISO.UseWaitCursor = false;
            // 
            // radDVD
            // 
            this.radDVD.AllowDrop = false;
            this.radDVD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.radDVD.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radDVD.AutoCheck = true;
            this.radDVD.AutoEllipsis = false;
            this.radDVD.AutoSize = true;
            this.radDVD.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile;
            this.radDVD.BorderColor = System.Drawing.Color.Empty;
            this.radDVD.BorderSize = 1;
            this.radDVD.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radDVD.Checked = false;
            this.radDVD.CheckedBackColor = System.Drawing.Color.Empty;
            this.radDVD.Dock = System.Windows.Forms.DockStyle.None;
            this.radDVD.Enabled = true;
            this.radDVD.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.radDVD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.radDVD.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.radDVD.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radDVD.Location = new System.Drawing.Point(7, 20);
            this.radDVD.MaximumSize = new System.Drawing.Size(0, 0);
            this.radDVD.MinimumSize = new System.Drawing.Size(0, 0);
            this.radDVD.MouseDownBackColor = System.Drawing.Color.Empty;
            this.radDVD.MouseOverBackColor = System.Drawing.Color.Empty;
            this.radDVD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radDVD.Size = new System.Drawing.Size(48, 17);
            this.radDVD.TabIndex = 0;
            this.radDVD.TabStop = true;
            this.radDVD.Text = "DVD";
            this.radDVD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radDVD.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radDVD.ToolTip = "";
            this.radDVD.UseCompatibleTextRendering = false;
            this.radDVD.UseMnemonic = true;
            this.radDVD.UseVisualStyleBackColor = true;
            this.radDVD.UseWaitCursor = false;
            // 
            // Controls
            //
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.btnSupport);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.prgAll);
            this.Controls.Add(this.prgCurrent);
            this.Controls.Add(this.grpLog);
            this.grpLog.Controls.Add(this.rtbLog);
            this.Controls.Add(this.grpUSBName);
            this.grpUSBName.Controls.Add(this.txtUSBName);
            this.Controls.Add(this.grpDriveList);
            this.grpDriveList.Controls.Add(this.cbUSB);
            this.cbUSB.Items.AddRange(new object[] {});
            this.Controls.Add(this.grpWinSource);
            this.grpWinSource.Controls.Add(this.btnBrowse);
            this.grpWinSource.Controls.Add(this.txtISOdir);
            this.grpWinSource.Controls.Add(this.cbDVD);
            this.cbDVD.Items.AddRange(new object[] {});
            this.grpWinSource.Controls.Add(this.radISO);
            this.grpWinSource.Controls.Add(this.radDVD);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Custom Events
        /// </summary>
        private void this_Load(object sender, EventArgs e) {
            // Runs when the form first loads, after the constructor has attached all handlers.
            LoadDefaults();
        }
        /// <summary>
        /// Each entry is a drive root such as "C:\", the form later code expects when it strips
        /// backslashes.
        /// </summary>
        private List<string> listDrives() {
            return new List<string>(Directory.GetLogicalDrives());
        }
        /// <summary>
        /// Fires on both check and uncheck, so the caption and the enabled controls are recomputed
        /// for whichever source is now selected.
        /// </summary>
        private void radDVD_CheckedChanged(object sender, EventArgs e) {
            lblDVDtextStatus();
            EnableDisable();
        }
        /// <summary>
        /// DriveInfo.TotalSize throws for a drive that is not ready, so callers must check the
        /// selection and IsDvdReady first.
        /// </summary>
        private string lblDVDText() {
            return "DVD (" + FileSizeConverter.ConvertSize(new DriveInfo(cbDVD.SelectedItem.ToString()).TotalSize) + ")";
        }
        /// <summary>
        /// False when the drive holds no readable disc, for example an empty tray.
        /// </summary>
        private bool IsDvdReady() {
            return new DriveInfo(cbDVD.SelectedItem.ToString()).IsReady;
        }
        /// <summary>
        /// True only for an existing file; a missing path or a folder path gives false.
        /// </summary>
        private bool IsIsoSelected() {
            return File.Exists(txtISOdir.Text);
        }
        /// <summary>
        /// FileInfo.Length throws for a missing file, which is why grpWinSource_IfISOExists checks
        /// IsIsoSelected first.
        /// </summary>
        private string lblISOText() {
            return "ISO (" + FileSizeConverter.ConvertSize(new FileInfo(txtISOdir.Text).Length) + ")";
        }
        private void radISO_CheckedChanged(object sender, EventArgs e) {
            lblISOtextStatus();
            EnableDisable();
        }
        private void txtISOdir_TextChanged(object sender, EventArgs e) {
            lblISOtextStatus();
        }
        private void btnBrowse_Click(object sender, EventArgs e) {
            browseForISO();
        }
        private void btnStart_Click(object sender, EventArgs e) {
            checkForUSBFormat();
        }
        private string lblDVDCopyingProgressCurrent() {
            return "Copying: " + currentFile;
        }
        private string lblDVDCopyingProgressFiles() {
            // With 3 files done out of 120 this yields "Copying files (  3 of 120 ) ".
            return "Copying files (  " + copiedFileProgress.ToString() + " of " + fileCount.ToString() + " ) ";
        }
        private string lblISOCopyingProgressCurrent() {
            return "Copying: " + currentOutput;
        }
        private string lblISOCopyingProgressFiles() {
            return "Copying files (  " + isoFileProgress.ToString() + " of " + totalProgress.ToString() + " ) ";
        }
        private void btnAbout_Click(object sender, EventArgs e) {
            WinForm_About();
        }
        private void btnSupport_Click(object sender, EventArgs e) {
            webPageSupport();
        }
        private void btnRefresh_Click(object sender, EventArgs e) {
            loadDriveLetters();
        }

        /// <summary>
        /// Wires every event handler; the form's Load event then leads to LoadDefaults.
        /// </summary>
        private void Construct() {
            this.KeyDown += Form_KeyDown;
            // Register listeners
            Load += this_Load;
            radDVD.CheckedChanged += radDVD_CheckedChanged;
            radISO.CheckedChanged += radISO_CheckedChanged;
            txtISOdir.TextChanged += txtISOdir_TextChanged;
            btnBrowse.Click += btnBrowse_Click;
            btnStart.Click += btnStart_Click;
            btnAbout.Click += btnAbout_Click;
            btnSupport.Click += btnSupport_Click;
            btnRefresh.Click += btnRefresh_Click;
        }

        // Windows message event
        protected override void WndProc(ref Message m)
        {
            // The default handling runs first, so the form still processes the message normally
            // before the lists are refreshed.
            base.WndProc(ref m);
            if (m.Msg == WM_DEVICECHANGE)
            {
                // Arrival and removal notifications carry a data pointer in LParam; notifications
                // with LParam zero are ignored, so the lists are not rebuilt for those.
                if (m.LParam != IntPtr.Zero)
                {
                    loadDriveLetters();
                }
            }
        }

        public void Form_KeyDown(object sender, KeyEventArgs e)
        {
        }

        #region Custom code
        private void CheckDvdButton() {
            radDVD.Checked = true;
        }

        /// <summary>
        /// Trace: with C:\ fixed, D:\ a CD-ROM and E:\ removable, C:\ is skipped, D:\ goes to cbDVD
        /// and E:\ goes to cbUSB. The loop stops early once isThereDVD is true.
        /// </summary>
        private void AddDriveLetters() {
            foreach (string d in listDrives()) {
                thisDrive = d;
                AddDriveLetters_DVDCondition();
                if (isThereDVD) break;
            }
        }

        private void AddDriveLetters_DVDCondition() {
            // A drive is checked as a DVD drive first; only a non-CD-ROM drive is tested as
            // removable, so a drive lands in at most one list.
            if (new DriveInfo(thisDrive).DriveType == dvdDriveType) {
                AddDriveLetter_DVD();
            }
            else {
                AddDriveLetters_USBCondition();
            }
        }

        private void AddDriveLetter_DVD() {
            cbDVD.Items.Add(thisDrive);
        }

        private void AddDriveLetters_USBCondition() {
            if (new DriveInfo(thisDrive).DriveType == usbDriveType) {
                AddDriveLetter_USB();
            }
        }

        private void AddDriveLetter_USB() {
            cbUSB.Items.Add(thisDrive);
        }

        /// <summary>
        /// Both lists are cleared and rebuilt, so any earlier selection is lost and the first entry
        /// of each list becomes selected again.
        /// </summary>
        private void ReloadDriveListBoxes() {
            ClearDropDownDVD();
            ClearDropDownUSB();
            AddDriveLetters();
            ComboBoxSelectedFirstChoiceDVD();
            ComboBoxSelectedFirstChoiceUSB();
        }
        private void ClearDropDownDVD() {
            cbDVD.Items.Clear();
        }
        private void ClearDropDownUSB() {
            cbUSB.Items.Clear();
        }
        private void DVDBoxSelectFirstChoice() {
            cbDVD.SelectedIndex = 0;
        }
        private void ComboBoxSelectedFirstChoiceDVD() {
            // Setting SelectedIndex to 0 on an empty list would throw, so the first entry is
            // selected only when at least one drive was found.
            if (cbDVD.Items.Count > 0) DVDBoxSelectFirstChoice();
        }
        private void USBBoxSelectFirstChoice() {
            cbUSB.SelectedIndex = 0;
        }
        private void ComboBoxSelectedFirstChoiceUSB() {
            if (cbUSB.Items.Count > 0) USBBoxSelectFirstChoice();
        }
        #region Drive letter list AutoLoad

        private void loadDriveLetters() {
            // While running is true, the lists are left unchanged.
            if (running) return;
            else ReloadDriveListBoxes(); // Loads the drive letters to the drive letter list boxes
        }

        #endregion Drive letter list AutoLoad

        #region DVD status label
        /// <summary>
        /// Group caption helpers for DVD mode: the fixed prompt, or the DVD label with the disc
        /// size.
        /// </summary>
        private void grpWinSource_DVDDefault() {
            grpWinSource.Text = winSourceDVD;
        }
        private void grpWinSource_DVDSelected() {
            grpWinSource.Text = lblDVDText();
        }
        private void lblDVDtextStatus() {
            // lblDVDText needs a selected drive with a disc in it, so otherwise the fixed DVD prompt
            // is shown.
            if (cbDVD.SelectedItem == null || !IsDvdReady()) grpWinSource_DVDDefault();
            else grpWinSource_DVDSelected();
        }
        #endregion DVD status label

        /// <summary>
        /// Checking the DVD radio fires radDVD_CheckedChanged before any drives are listed, so the
        /// caption starts as the DVD prompt. Selecting the first DVD afterwards updates no caption,
        /// because no handler is attached to selection changes.
        /// </summary>
        private void LoadDefaults() {
            CheckDvdButton();
            loadDriveLetters();
        }
        #region ISO status label
        private void grpWinSource_ISODefault() {
            grpWinSource.Text = winSourceISO;
        }
        private void grpWinSource_ISOSelected() {
            grpWinSource.Text = lblISOText();
        }
        private void lblISOtextStatus() {
            if (string.IsNullOrWhiteSpace(txtISOdir.Text)) grpWinSource_ISODefault(); // if empty (no fileName) ...
            else grpWinSource_IfISOExists();
        }

        /// <summary>
        /// A non-blank path to a missing file leaves the group caption as it was.
        /// </summary>
        private void grpWinSource_IfISOExists() {
            if (IsIsoSelected())
                grpWinSource_ISOSelected();
        }
        #endregion ISO status label

        #region Enable and Disable the proper controls
        /// <summary>
        /// DVD mode enables the drive list and disables browsing, and ISO mode does the reverse, so
        /// only the chosen source can be edited.
        /// </summary>
        private void EnableDisable() {
            if (radDVD.Checked == true) {
                BrowseButtonDisable();
                ComboBoxDVDEnable();
            }
            else {
                ComboBoxDVDDisable();
                ButtonBrowseEnable();
            }
        }
        private void BrowseButtonDisable() {
            btnBrowse.Enabled = false;
        }
        private void ComboBoxDVDDisable() {
            cbDVD.Enabled = false;
        }
        private void ComboBoxDVDEnable() {
            cbDVD.Enabled = true;
        }
        private void ButtonBrowseEnable() {
            btnBrowse.Enabled = true;
        }
        #endregion Enable and Disable the proper controls

        #region Browse a new File for ISO
        /// <summary>
        /// Multiselect is off, so FileNames holds one path. Cancelling leaves fileName and the text
        /// box unchanged. Otherwise, setting the text raises TextChanged, which refreshes the ISO
        /// caption.
        /// </summary>
        private void browseForISO() {
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "ISO Files|*.iso";
            of.Title = "";
            of.Multiselect = false;
            if (of.ShowDialog() == DialogResult.OK) {
                fileName = of.FileName;
                isoFilesSelectedList = of.FileNames.ToList();
                ForceTextBoxUpdateTxtIsoDir();
            }
        }
        private void ForceTextBoxUpdateTxtIsoDir() {
            txtISOdir.Text = fileName;
        }
        #endregion Browse a new File for ISO

        #region Start of formatting after some checks for DVD or Iso
        /// <summary>
        /// Later stages read cbUSB.SelectedItem and cbDVD.SelectedItem again. Setting running and
        /// disabling the groups keeps those selections from being rebuilt or changed mid-run. The
        /// Start button itself stays enabled.
        /// </summary>
        private void disableControls() {
            running = true;
            btnRefresh.Enabled = false;
            grpWinSource.Enabled = false;
            grpDriveList.Enabled = false;
            grpUSBName.Enabled = false;
        }
        private void enableControls() {
            running = false;
            btnRefresh.Enabled = true;
            grpWinSource.Enabled = true;
            grpDriveList.Enabled = true;
            grpUSBName.Enabled = true;
        }
        /// <summary>
        /// When the label is "Start", the format command is launched before the label turns to
        /// "Cancel". On any other label the click only clears running, re-enables the inputs and
        /// restores the "Start" label.
        /// </summary>
        private void checkBtnStartText() {
            if (btnStart.Text == btnStartText) {
                disableControls();
                btnStartFormat();
                ChangeBtnStartText_Cancel();
            }
            else {
                enableControls();
                ChangeBtnStartText_Start();
            }
        }

        private void ChangeBtnStartText_Cancel() {
            btnStart.Text = "Cancel";
        }

        private void ChangeBtnStartText_Start() {
            btnStart.Text = btnStartText;
        }

        private void setDefaultUSBName() {
            txtUSBName.Text = "UNNAMED";
        }

        private void btnStartFormat() {
            if (string.IsNullOrWhiteSpace(txtUSBName.Text)) setDefaultUSBName();

            // Each run counts its files and fills prgAll from zero.
            copiedFileProgress = isoFileProgress = 0;
            prgAll.Value = 0;
            formatUsbStart();
            formatUsbExecute();
        }

        private void formatUsbStart() {
            // Selection font and colour are set before AppendText so the appended line takes that
            // style; the log helpers below repeat this pattern with black, green or red.
            rtbLog.SelectionFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            rtbLog.SelectionColor = Color.FromArgb(0, 0, 0);
            rtbLog.AppendText("Formatting USB Drive..." + System.Environment.NewLine);
            rtbLog.ScrollToCaret();
        }

        private void formatUsbExecute() {
            CMDExecute cmdExecute = new CMDExecute();
            // With E:\ selected and the name "MYUSB" the command is "format E: /q /FS:FAT32 /y
            // /v:MYUSB"; removing the backslashes turns the drive root into a bare drive letter.
            cmdExecute.Execute("format " + cbUSB.SelectedItem.ToString().Replace("\\", string.Empty) + " /q /FS:FAT32 /y /v:" + SafeVolumeLabel(txtUSBName.Text), 0, true, true);
            // When the format command reports completion, formatUsbComplete continues with the
            // boot sector step for the selected source.
            cmdExecute.CommandExecuted += (sender, e) => { formatUsbComplete(); };
        }

        /// <summary>
        /// Keeps only letters, digits, underscores and hyphens, so nothing else from the text box
        /// reaches the command line. For example "MY USB!" becomes "MYUSB", and a label with no
        /// such characters gives an empty "/v:".
        /// </summary>
        private static string SafeVolumeLabel(string label) {
            if (label == null) return string.Empty;
            StringBuilder safeLabel = new StringBuilder();
            foreach (char c in label) {
                if (char.IsLetterOrDigit(c) || c == '_' || c == '-') safeLabel.Append(c);
            }
            return safeLabel.ToString();
        }

        /// <summary>
        /// DVD mode logs and then runs BOOTSECT from the disc. ISO mode first extracts the boot
        /// folder to a temp folder, then runs BOOTSECT from there.
        /// </summary>
        private void formatUsbComplete() {
            if (radDVD.Checked) {
                beginBootSectorCopyDVD();
                beginBootSectorCopy_Cmdline();
            }
            else beginBootSectorCopyIso();
        }

        private void beginBootSectorCopyDVD() {
            rtbLog.SelectionFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            rtbLog.SelectionColor = Color.FromArgb(0, 0, 0);
            rtbLog.AppendText("Copying boot sector..." + System.Environment.NewLine);
            rtbLog.ScrollToCaret();
        }

        private void beginBootSectorCopy_Cmdline() {
            CMDExecute cmdExecute = new CMDExecute();
            string dvdPath = cbDVD.SelectedItem.ToString();
            string usbPath = cbUSB.SelectedItem.ToString();

            // A drive root such as "D:\" has no parent and becomes "D:". As the first command it
            // switches the current drive, so "CD \BOOT" then enters D:\BOOT.
            if (new DirectoryInfo(dvdPath).Parent == null) 
                dvdPath = dvdPath.Replace("\\", string.Empty);

            if (new DirectoryInfo(usbPath).Parent == null)
                usbPath = usbPath.Replace("\\", string.Empty);

            // Trace with D:\ and E:\: the lines "D:", "CD \BOOT" and "BOOTSECT.EXE /NT60 E:" are
            // passed together as one array.
            string[] commands = new string[]
            {
                dvdPath,
                "CD \\BOOT",
                "BOOTSECT.EXE /NT60 " + usbPath
            };
            cmdExecute.Execute(commands,0,true,true);
            // When the boot sector commands complete, the DVD file copy begins.
            cmdExecute.CommandExecuted += (sender, e) => { copyFilesFromDVD(); };
        }

        private void copyFilesFromDVD() {
            // IOOperations raises progress events that may arrive off the UI thread, so each
            // control update goes through Invoke. prgAll is handed over as the overall bar.
            IOOperations ioOperation = new IOOperations();
            ioOperation.OverallProgressBar = prgAll;
            ioOperation.ProgressChanged += (sender, e) => {
                Action action = () => prgCurrent.Value = e.ProgressPercentage;
                Invoke(action);
            };
            // Runs when IOOperations reports completion and writes "Done." to the log, or what
            // stopped the copy.
            ioOperation.Completed += (sender, e) => { if (e.Error == null) doneCopyingFilesFromDVD(); else copyFailed(e.Error); };           
            ioOperation.ProgressOverAll += (sender, e) => {
                Action action = () => prgAll.Value += e;
                Invoke(action);
                // The "of N" figure in the caption is read from prgAll.Maximum each time overall
                // progress is reported.
                fileCount = prgAll.Maximum;
            };
            ioOperation.currentFile += (sender, e) => {
            
                currentFile = e;
                // The counter is bumped on the raising thread before the log line and caption are
                // updated through Invoke.
                copiedFileProgress++;

                this.Invoke((Action)(() => {
                    DVDCopyingText();
                }));
            };

            // Copies from the DVD's drive root to the USB drive's root.
            ioOperation.DirectoryCopyEx(cbDVD.SelectedItem.ToString(), cbUSB.SelectedItem.ToString());
        }

        private void DVDCopyingText() {

            formatCopyLogAndProgressFiles();
            formatCopyLogAndProgressOverAll();
        }

        private void formatCopyLogAndProgressFiles() {
            rtbLog.SelectionFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            rtbLog.SelectionColor = Color.FromArgb(0, 0, 0);
            rtbLog.AppendText(lblDVDCopyingProgressCurrent() + System.Environment.NewLine);
            rtbLog.ScrollToCaret();
        }

        private void formatCopyLogAndProgressOverAll() {
            grpLog.Text = lblDVDCopyingProgressFiles();
        }

        private void doneCopyingFilesFromDVD() {
            rtbLog.SelectionFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            rtbLog.SelectionColor = Color.FromArgb(0, 192, 0);
            rtbLog.AppendText("Done." + System.Environment.NewLine);
            rtbLog.ScrollToCaret();
        }

        private void copyFailed(Exception error) {
            rtbLog.SelectionFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            rtbLog.SelectionColor = Color.FromArgb(192, 0, 0);
            rtbLog.AppendText(error.Message + System.Environment.NewLine);
            rtbLog.ScrollToCaret();
        }

        private void beginBootSectorCopyIso() {
            // The temp path must be set before extraction and before the BOOTSECT command reads
            // it, so these three calls keep this order.
            setIsoTmpPath();
            extractIsoBootFolder();
            completeBootSectorCopyIsoProcess();
        }

        private void setIsoTmpPath() {
            // Example: "%TEMP%\<ProductName>_tmpBootSect". The same folder name is used on every
            // run.
            isoTmpPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Windows.Forms.Application.ProductName + "_tmpBootSect");
        }

        private void extractIsoBootFolder() {
            // File.Open with only a FileMode asks for read/write access with no sharing, so this
            // throws if the ISO is mounted or open elsewhere.
            using (FileStream iso = File.Open(txtISOdir.Text, FileMode.Open)) {

                UdfReader reader = new UdfReader(iso);
                new CDReader(iso, false, true);
                // Directories are created before the files so each FileStream below has an
                // existing folder. Reader paths are appended to isoTmpPath as they are.
                foreach (string dir in reader.GetDirectories(@"\boot", "*.*", SearchOption.AllDirectories)) {
                    System.IO.Directory.CreateDirectory(isoTmpPath + dir);
                }
                //Copy the files.
                foreach (string file in reader.GetFiles(@"\boot", "*.*", SearchOption.AllDirectories)) {
                    // FileMode.Create overwrites any file already at the temp destination.
                    using (Stream source = reader.OpenFile(file, FileMode.Open))
                    using (FileStream dest = new FileStream(isoTmpPath + file, FileMode.Create, FileAccess.Write)) {
                        source.CopyTo(dest);
                    }
                }
            }
        }

        private void completeBootSectorCopyIsoProcess() {
            CMDExecute cmdExecute = new CMDExecute();
            string tmpPath = isoTmpPath;
            string usbPath = cbUSB.SelectedItem.ToString();

            // isoTmpPath is a folder under the temp path, which always has a parent, so it is passed
            // unchanged.
            if (new DirectoryInfo(tmpPath).Parent == null)
                tmpPath = tmpPath.Replace("\\", string.Empty);

            if (new DirectoryInfo(usbPath).Parent == null)
                usbPath = usbPath.Replace("\\", string.Empty);

            string[] commands = new string[]
            {
                "CD /D " + tmpPath,
                "CD BOOT",
                "BOOTSECT.EXE /NT60 " + usbPath
            };
            cmdExecute.Execute(commands,0, true, true);
            // When BOOTSECT completes, the full ISO copy begins.
            cmdExecute.CommandExecuted += (sender, e) => { copyFilesFromISO(); };
        }

        private void copyFilesFromISO() {
            string isoFilePath = txtISOdir.Text;
            string usbDirectory = cbUSB.SelectedItem.ToString();
            // A first pass over the image counts every file so prgAll's maximum and the "of N"
            // caption are known before copying starts; this pass runs on the calling thread.
            int filecounted = 0;
            using (FileStream iso = File.Open(isoFilePath, FileMode.Open)) {
                UdfReader reader = new UdfReader(iso);
                new CDReader(iso, false, true);
                // An empty root path with AllDirectories walks the whole image.
                foreach (string file in reader.GetFiles(@"", "*.*", SearchOption.AllDirectories)) {
                    filecounted++;
                }
            }
            totalProgress = filecounted;
            prepareIsoProgress();
            BackgroundWorker ioThreadWorker = new BackgroundWorker();

            // The worker opens the ISO again with its own stream and reader, so the copy does not
            // depend on the counting pass's stream, which is already closed.
            ioThreadWorker.DoWork += (sender, e) => {
                using (FileStream iso2 = File.Open(isoFilePath, FileMode.Open)) {
                    UdfReader reader2 = new UdfReader(iso2);
                    new CDReader(iso2, false, true);
                    foreach (string dir in reader2.GetDirectories(@"", "*.*", SearchOption.AllDirectories)) {
                        // All folders are created before any file is written, so each destination
                        // FileStream has a parent folder; CreateDirectory also creates missing
                        // parent folders.
                        System.IO.Directory.CreateDirectory(usbDirectory + dir);
                    }

                    //Copy the files.
                    foreach (string file in reader2.GetFiles(@"", "*.*", SearchOption.AllDirectories)) {
                        using (Stream source = reader2.OpenFile(file, FileMode.Open))
                        using (FileStream dest = new FileStream(usbDirectory + file, FileMode.Create, FileAccess.Write)) {
                            // Invoke waits for the UI update, so the log line and progress shown
                            // for a file appear before its bytes are copied.
                            currentOutput = file;
                            Invoke((Action)showCurrentOutput);
                            source.CopyTo(dest);
                            // Incremented after the display, so prgAll and the caption show the
                            // number of files finished before the one being copied.
                            isoFileProgress++;
                        }
                    }
                }
            };

            // Runs after the worker ends, whether it finished or threw: running is cleared and the
            // inputs come back before the result is logged.
            ioThreadWorker.RunWorkerCompleted += (sender, e) => {
                enableControls();
                if (e.Error == null) DoneProcessing();
                else copyFailed(e.Error);
            };
            ioThreadWorker.RunWorkerAsync();
        }
        private void prepareIsoProgress() {
            // The ISO copy reports no per-file percentage, so the current-file bar only animates.
            prgCurrent.Style = ProgressBarStyle.Marquee;
            // Because isoFileProgress stays below totalProgress whenever prgAll is updated, each
            // value assigned to prgAll is within range.
            prgAll.Maximum = totalProgress;
        }
        private void webPageSupport()
        {
            // Opens the support page by starting a process with the page address as its file name.
            System.Diagnostics.ProcessStartInfo ps = new System.Diagnostics.ProcessStartInfo();
            ps.FileName = "http://forum.support.example/";
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo = ps;
            p.Start();
        }
        private void WinForm_About()
        {
            // Opens the about form modally; the about field is replaced on each click.
            about = new frmAbout();
            about.ShowDialog();
        }

        /// <summary>
        /// Called through Invoke from the worker for each file: it logs the path, updates the group
        /// caption and moves prgAll.
        /// </summary>
        private void showCurrentOutput() {
            CurrentOutputMessage();
            AllFilesProcessValueFormatting();
            PrgAllIsoProgress();
        }

        private void CurrentOutputMessage() {
            rtbLog.SelectionFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            rtbLog.SelectionColor = Color.FromArgb(0, 0, 0);
            rtbLog.AppendText(lblISOCopyingProgressCurrent() + System.Environment.NewLine);
            rtbLog.ScrollToCaret();
        }

        /// <summary>
        /// Font and colour are set before the text is appended, so "Done." appears in green.
        /// </summary>
        private void DoneProcessing() {
            RtbTextSelectionFont();
            RtbTextSelectionColor();
            RtbLogAppendedTextProcessDone();
            RtbLogAppendedTextProcessWithScrollToCaret();
        }
        private void RtbTextSelectionFont() {
            rtbLog.SelectionFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
        }

        private void RtbTextSelectionColor() {
            rtbLog.SelectionColor = Color.FromArgb(0, 192, 0);
        }

        private void RtbLogAppendedTextProcessDone() {
            rtbLog.AppendText("Done." + System.Environment.NewLine);
        }

        private void RtbLogAppendedTextProcessWithScrollToCaret() {
            rtbLog.ScrollToCaret();
        }

        private void AllFilesProcessValueFormatting() {
            grpLog.Text = lblISOCopyingProgressFiles();
        }

        private void ProcedureStartCheck_radDvd() {
            if (radDVD.Checked) checkDVDSource();
            else checkISOSource();
        }

        /// <summary>
        /// Without a selected DVD drive that holds a disc, no run starts and the inputs are just
        /// re-enabled.
        /// </summary>
        private void checkDVDSource() {

            if (cbDVD.SelectedItem == null || !IsDvdReady()) enableControls();
            else checkBtnStartText();
        }

        /// <summary>
        /// Only blankness is checked here; the path comes from the open-file dialog because the
        /// text box is read-only.
        /// </summary>
        private void checkISOSource() {
            if (string.IsNullOrWhiteSpace(txtISOdir.Text)) enableControls();
            else checkBtnStartText();
        }

        /// <summary>
        /// A run starts only with a USB drive selected. DVD mode also needs a selected DVD drive
        /// that holds a disc, and ISO mode needs a non-blank path. Otherwise the inputs are just
        /// re-enabled.
        /// </summary>
        private void checkForUSBFormat() {
            if (cbUSB.SelectedItem == null) enableControls();
            else ProcedureStartCheck_radDvd();
        }

        #endregion

        /// <summary>
        /// Sets the overall bar to the count of ISO files finished so far; prgAll.Maximum was set
        /// to the total in prepareIsoProgress.
        /// </summary>
        private void PrgAllIsoProgress() {
            prgAll.Value = isoFileProgress;
        }
        #endregion
    }
}
