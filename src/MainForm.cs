/*
 * A Windows Forms window that collects encoding settings and drives a single CEncode object. The
 * Directory, File and DVD radio buttons decide whether that object is a dirEncoder, fileEncoder or
 * DVDencoder. switch_encoding builds the encoder, wires its start and finish events, loads the
 * current profile and shows the controls that mode uses. setEncoderParams copies the control
 * values into the encoder, so it runs after almost every control change. run_encode_Click
 * validates the settings and starts mencoder; the encoder's start event toggles a timer that polls
 * progress, and its finish event goes to encoder_finished, which runs a second pass, starts the
 * next queued file, or ends the run through finishActions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Mencoder_GUI{
	public class MainForm : System.Windows.Forms.Form{
		/// <summary>
		/// Profile name selected at startup and shown in the header label before any profile list
		/// has been read.
		/// </summary>
		public const string DEFAULT_VIDEO_PROFILE = "normal";
		/// <summary>
		/// Bitrate value carried by the "Copy" entries of the video and audio combos;
		/// setVideoBitrate forces a single pass when it sees it.
		/// </summary>
		public const int COPY_BIT_RATE_VALUE = -999;
        /// <summary>
        /// Value carried by the audio "None" entry; it is negative so it cannot clash with a real
        /// bitrate.
        /// </summary>
        public const int NONE_RATE_VALUE = -1000;
		/// <summary>
		/// Values stored in encoding_type and copied to encoder.encoding_type; switch_encoding,
		/// run_encoder and encoder_finished branch on them.
		/// </summary>
		public const int ENCODE_FILE = 0;
		public const int ENCODE_DIR = 1;
		public const int ENCODE_DVD = 2;
        /// <summary>
        /// Priority values carried by the mencoderPriority entries, listed lowest to highest in the
        /// same order as the combo.
        /// </summary>
        public const int PRIORITY_IDLE = 0;
        public const int PRIORITY_BELOW_NORMAL = 1;
        public const int PRIORITY_NORMAL = 2;
        public const int PRIORITY_ABOVE_NORMAL = 3;

		/// <summary>
		/// Starts at 0, which is ENCODE_FILE, matching the File radio button that the designer
		/// checks.
		/// </summary>
		private int encoding_type;
		private string profileName;
		/// <summary>
		/// Set to false on load and not read anywhere in this class.
		/// </summary>
		public bool confirmed;
		/// <summary>
		/// Log window handed to every encoder through setLogger; showConsole_Click rebuilds it if
		/// the user has closed and disposed it.
		/// </summary>
		private ConsoleForm console;
		/// <summary>
		/// Separate ConsoleForm used only to display the last mencoder command line.
		/// </summary>
		private ConsoleForm command_window;
		private AboutBox aboutForm;
		/// <summary>
		/// Replaced with a new object on every mode switch, so any value it holds has to be pushed
		/// again through setEncoderParams.
		/// </summary>
		private CEncode encoder;
		private System.Windows.Forms.ToolTip tooltips;
		/// <summary>
		/// Static copy of the passes control, written in setEncoderParams and compared with
		/// encoder.current_pass to tell when the last pass has finished.
		/// </summary>
		private static int max_passes;
		/// <summary>
		/// Settings window built in MainForm_Load around the config of the encoder that exists at
		/// that point.
		/// </summary>
		private Settings settings;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FolderBrowserDialog inputfolderBrowserDialog;
		private System.Windows.Forms.FolderBrowserDialog outputfolderBrowserDialog;
		private System.Windows.Forms.RadioButton encode_file;
		private System.Windows.Forms.RadioButton encode_dvd;
		private System.Windows.Forms.OpenFileDialog inputFileDialog;
		private System.Windows.Forms.SaveFileDialog passlogSaveDialog;
		private System.Windows.Forms.RadioButton encode_dir;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem closeProgramToolStripMenuItem;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label profileNameLabel;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.CheckBox cropVideo;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ComboBox mencoderPriority;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox profileCombo;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox scaleYbox;
		private System.Windows.Forms.TextBox scaleXbox;
		private System.Windows.Forms.TextBox passlogTextBox;
		private System.Windows.Forms.NumericUpDown current_pass;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label resize_x;
		private System.Windows.Forms.Label resize;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Label encode_fps;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label encode_pos;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.PictureBox inputPicture;
		private System.Windows.Forms.PictureBox outputPicture;
		private System.Windows.Forms.Button dirListRemove;
		private System.Windows.Forms.ListBox filesList;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label chapLabel;
		private System.Windows.Forms.NumericUpDown chapters;
		private System.Windows.Forms.ProgressBar encodeProgressbar;
		private System.Windows.Forms.TextBox inputTextbox;
		private System.Windows.Forms.TextBox outputTextbox;
		private System.Windows.Forms.TextBox aspect;
		private System.Windows.Forms.Button stop_encode;
		private System.Windows.Forms.Button run_encode;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown passes;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox videoCombo;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox audioCombo;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label AspectLabel;
		private System.Windows.Forms.ComboBox langCombo;
		private System.Windows.Forms.Label langLabel;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.CheckBox reindexFILE;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.ContextMenuStrip popupMenu;
		private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private Sunisoft.IrisSkin.SkinEngine skinEngine1;
		private System.Windows.Forms.Button dirListAdd;
		private System.Windows.Forms.ToolStripMenuItem showConsoleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showEncoderCommandToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.Button detectDVD;
		private System.Windows.Forms.Button audioExtrBtn;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.GroupBox groupBox1;

		#region constructor
		/// <summary>
		/// Builds the controls and fills the fixed combos, then selects the default profile.
		/// profileCombo is still empty at this point, so FindString returns -1 and the selection
		/// stays cleared until tab_Enter loads the profile list.
		/// </summary>
		public MainForm(){
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			initializeDropdowns();
			profileName = DEFAULT_VIDEO_PROFILE;
			profileNameLabel.Text = DEFAULT_VIDEO_PROFILE;

			int index = this.profileCombo.FindString(DEFAULT_VIDEO_PROFILE);
			this.profileCombo.SelectedIndex = index;
		}
		#endregion

		/// <summary>
		/// Disposes the designer container, which also holds the timer, the popup menu and the tray
		/// icon that MainForm_Resize adds later.
		/// </summary>
		protected override void Dispose(bool disposing){
			if(disposing && components != null){
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout. Each radio button's CheckedChanged handler is attached only after
		/// Checked is set, so building the form does not call switch_encoding. The progress timer
		/// ticks every 200 ms. Entering the tab control or the profile combo reloads the profile
		/// list through tab_Enter.
		/// </summary>
		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.inputfolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.outputfolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.encode_file = new System.Windows.Forms.RadioButton();
			this.encode_dvd = new System.Windows.Forms.RadioButton();
			this.inputFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.passlogSaveDialog = new System.Windows.Forms.SaveFileDialog();
			this.encode_dir = new System.Windows.Forms.RadioButton();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.closeProgramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showConsoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showEncoderCommandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.label9 = new System.Windows.Forms.Label();
			this.profileNameLabel = new System.Windows.Forms.Label();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.label15 = new System.Windows.Forms.Label();
			this.reindexFILE = new System.Windows.Forms.CheckBox();
			this.cropVideo = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this.mencoderPriority = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.profileCombo = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.scaleYbox = new System.Windows.Forms.TextBox();
			this.scaleXbox = new System.Windows.Forms.TextBox();
			this.passlogTextBox = new System.Windows.Forms.TextBox();
			this.current_pass = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.resize_x = new System.Windows.Forms.Label();
			this.resize = new System.Windows.Forms.Label();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.encode_pos = new System.Windows.Forms.Label();
			this.encode_fps = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.encodeProgressbar = new System.Windows.Forms.ProgressBar();
			this.label8 = new System.Windows.Forms.Label();
			this.run_encode = new System.Windows.Forms.Button();
			this.stop_encode = new System.Windows.Forms.Button();
			this.dirListAdd = new System.Windows.Forms.Button();
			this.detectDVD = new System.Windows.Forms.Button();
			this.audioExtrBtn = new System.Windows.Forms.Button();
			this.inputPicture = new System.Windows.Forms.PictureBox();
			this.outputPicture = new System.Windows.Forms.PictureBox();
			this.dirListRemove = new System.Windows.Forms.Button();
			this.filesList = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chapLabel = new System.Windows.Forms.Label();
			this.chapters = new System.Windows.Forms.NumericUpDown();
			this.inputTextbox = new System.Windows.Forms.TextBox();
			this.outputTextbox = new System.Windows.Forms.TextBox();
			this.aspect = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.passes = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.videoCombo = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.audioCombo = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.AspectLabel = new System.Windows.Forms.Label();
			this.langCombo = new System.Windows.Forms.ComboBox();
			this.langLabel = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.popupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.skinEngine1 = new Sunisoft.IrisSkin.SkinEngine(((System.ComponentModel.Component)(this)));
			this.label17 = new System.Windows.Forms.Label();
			this.menuStrip1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.current_pass)).BeginInit();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inputPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.outputPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chapters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.passes)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.popupMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// encode_file
			// 
			this.encode_file.AutoSize = true;
			this.encode_file.Checked = true;
			this.encode_file.Location = new System.Drawing.Point(187, 59);
			this.encode_file.Name = "encode_file";
			this.encode_file.Size = new System.Drawing.Size(41, 17);
			this.encode_file.TabIndex = 4;
			this.encode_file.TabStop = true;
			this.encode_file.Text = "File";
			this.encode_file.UseVisualStyleBackColor = true;
			this.encode_file.CheckedChanged += new System.EventHandler(this.encode_file_CheckedChanged);
			// 
			// encode_dvd
			// 
			this.encode_dvd.AutoSize = true;
			this.encode_dvd.Location = new System.Drawing.Point(245, 59);
			this.encode_dvd.Name = "encode_dvd";
			this.encode_dvd.Size = new System.Drawing.Size(48, 17);
			this.encode_dvd.TabIndex = 5;
			this.encode_dvd.Text = "DVD";
			this.encode_dvd.UseVisualStyleBackColor = true;
			this.encode_dvd.CheckedChanged += new System.EventHandler(this.encode_dvd_CheckedChanged);
			// 
			// inputFileDialog
			// 
			this.inputFileDialog.FileName = "inputFileDialog";
			// 
			// encode_dir
			// 
			this.encode_dir.AutoSize = true;
			this.encode_dir.Location = new System.Drawing.Point(103, 59);
			this.encode_dir.Name = "encode_dir";
			this.encode_dir.Size = new System.Drawing.Size(67, 17);
			this.encode_dir.TabIndex = 37;
			this.encode_dir.Text = "Directory";
			this.encode_dir.UseVisualStyleBackColor = true;
			this.encode_dir.CheckedChanged += new System.EventHandler(this.encode_dir_CheckedChanged);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.optionsToolStripMenuItem,
				this.aboutToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(760, 24);
			this.menuStrip1.TabIndex = 38;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.closeToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			this.closeToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
			this.closeToolStripMenuItem.Text = "Exit";
			this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
			// 
			// optionsToolStripMenuItem
			// 
			this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.settingsToolStripMenuItem,
				this.showConsoleToolStripMenuItem,
				this.showEncoderCommandToolStripMenuItem});
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			this.optionsToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
			this.optionsToolStripMenuItem.Text = "Options";
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
			this.settingsToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			this.settingsToolStripMenuItem.Text = "Settings";
			this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
			// 
			// showConsoleToolStripMenuItem
			// 
			this.showConsoleToolStripMenuItem.Name = "showConsoleToolStripMenuItem";
			this.showConsoleToolStripMenuItem.Text = "Show Console";
			this.showConsoleToolStripMenuItem.Click += new System.EventHandler(this.showConsole_Click);
			// 
			// showEncoderCommandToolStripMenuItem
			// 
			this.showEncoderCommandToolStripMenuItem.Name = "showEncoderCommandToolStripMenuItem";
			this.showEncoderCommandToolStripMenuItem.Text = "Show Encoder Command";
			this.showEncoderCommandToolStripMenuItem.Click += new System.EventHandler(this.showEncoderCommand_Click);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Text = "About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
			// 
			// closeProgramToolStripMenuItem
			// 
			this.closeProgramToolStripMenuItem.Name = "closeProgramToolStripMenuItem";
			this.closeProgramToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(12, 33);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(90, 13);
			this.label9.TabIndex = 39;
			this.label9.Text = "Encoding Profile: ";
			// 
			// profileNameLabel
			// 
			this.profileNameLabel.AutoSize = true;
			this.profileNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.profileNameLabel.Location = new System.Drawing.Point(98, 33);
			this.profileNameLabel.Name = "profileNameLabel";
			this.profileNameLabel.Size = new System.Drawing.Size(0, 13);
			this.profileNameLabel.TabIndex = 40;
			// 
			// timer
			// 
			this.timer.Interval = 200;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.label15);
			this.tabPage2.Controls.Add(this.reindexFILE);
			this.tabPage2.Controls.Add(this.cropVideo);
			this.tabPage2.Controls.Add(this.label14);
			this.tabPage2.Controls.Add(this.mencoderPriority);
			this.tabPage2.Controls.Add(this.label11);
			this.tabPage2.Controls.Add(this.label10);
			this.tabPage2.Controls.Add(this.profileCombo);
			this.tabPage2.Controls.Add(this.label6);
			this.tabPage2.Controls.Add(this.scaleYbox);
			this.tabPage2.Controls.Add(this.scaleXbox);
			this.tabPage2.Controls.Add(this.passlogTextBox);
			this.tabPage2.Controls.Add(this.current_pass);
			this.tabPage2.Controls.Add(this.label7);
			this.tabPage2.Controls.Add(this.resize_x);
			this.tabPage2.Controls.Add(this.resize);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(739, 271);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Advanced Settings";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(58, 144);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(71, 13);
			this.label15.TabIndex = 44;
			this.label15.Text = "Reindex File: ";
			// 
			// reindexFILE
			// 
			this.reindexFILE.AutoSize = true;
			this.reindexFILE.Location = new System.Drawing.Point(137, 144);
			this.reindexFILE.Name = "reindexFILE";
			this.reindexFILE.Size = new System.Drawing.Size(15, 14);
			this.reindexFILE.TabIndex = 43;
			this.reindexFILE.UseVisualStyleBackColor = true;
			this.reindexFILE.CheckedChanged += new System.EventHandler(this.reindexFILE_CheckedChanged);
			// 
			// cropVideo
			// 
			this.cropVideo.AutoSize = true;
			this.cropVideo.Location = new System.Drawing.Point(137, 119);
			this.cropVideo.Name = "cropVideo";
			this.cropVideo.Size = new System.Drawing.Size(15, 14);
			this.cropVideo.TabIndex = 42;
			this.cropVideo.UseVisualStyleBackColor = true;
			this.cropVideo.CheckedChanged += new System.EventHandler(this.cropVideo_CheckedChanged);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(44, 120);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(87, 13);
			this.label14.TabIndex = 41;
			this.label14.Text = "Auto Crop Video:";
			// 
			// mencoderPriority
			// 
			this.mencoderPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mencoderPriority.FormattingEnabled = true;
			this.mencoderPriority.Location = new System.Drawing.Point(136, 164);
			this.mencoderPriority.Name = "mencoderPriority";
			this.mencoderPriority.Size = new System.Drawing.Size(142, 21);
			this.mencoderPriority.TabIndex = 40;
			this.mencoderPriority.SelectedIndexChanged += new System.EventHandler(this.mencoderPriority_SelectedIndexChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(40, 167);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(89, 13);
			this.label11.TabIndex = 39;
			this.label11.Text = "Encoding Priority:";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(43, 14);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(87, 13);
			this.label10.TabIndex = 38;
			this.label10.Text = "Encoding Profile:";
			// 
			// profileCombo
			// 
			this.profileCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.profileCombo.FormattingEnabled = true;
			this.profileCombo.Location = new System.Drawing.Point(136, 10);
			this.profileCombo.Name = "profileCombo";
			this.profileCombo.Size = new System.Drawing.Size(121, 21);
			this.profileCombo.Sorted = true;
			this.profileCombo.TabIndex = 37;
			this.profileCombo.Enter += new System.EventHandler(this.tab_Enter);
			this.profileCombo.SelectedIndexChanged += new System.EventHandler(this.setProfileName);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(60, 40);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(70, 13);
			this.label6.TabIndex = 15;
			this.label6.Text = "Current Pass:";
			// 
			// scaleYbox
			// 
			this.scaleYbox.Location = new System.Drawing.Point(179, 63);
			this.scaleYbox.MaxLength = 4;
			this.scaleYbox.Name = "scaleYbox";
			this.scaleYbox.Size = new System.Drawing.Size(28, 20);
			this.scaleYbox.TabIndex = 35;
			this.scaleYbox.TextChanged += new System.EventHandler(this.scaleYbox_TextChanged);
			// 
			// scaleXbox
			// 
			this.scaleXbox.Location = new System.Drawing.Point(136, 63);
			this.scaleXbox.MaxLength = 4;
			this.scaleXbox.Name = "scaleXbox";
			this.scaleXbox.Size = new System.Drawing.Size(28, 20);
			this.scaleXbox.TabIndex = 34;
			this.scaleXbox.TextChanged += new System.EventHandler(this.scaleXbox_TextChanged);
			// 
			// passlogTextBox
			// 
			this.passlogTextBox.Location = new System.Drawing.Point(136, 89);
			this.passlogTextBox.Name = "passlogTextBox";
			this.passlogTextBox.Size = new System.Drawing.Size(142, 20);
			this.passlogTextBox.TabIndex = 16;
			this.passlogTextBox.Click += new System.EventHandler(this.passlog_select);
			// 
			// current_pass
			// 
			this.current_pass.Location = new System.Drawing.Point(136, 37);
			this.current_pass.Maximum = new decimal(new int[] {
				2,
				0,
				0,
				0});
			this.current_pass.Minimum = new decimal(new int[] {
				1,
				0,
				0,
				0});
			this.current_pass.Name = "current_pass";
			this.current_pass.Size = new System.Drawing.Size(33, 20);
			this.current_pass.TabIndex = 14;
			this.current_pass.Value = new decimal(new int[] {
				1,
				0,
				0,
				0});
			this.current_pass.ValueChanged += new System.EventHandler(this.current_pass_changed);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(76, 92);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(54, 13);
			this.label7.TabIndex = 17;
			this.label7.Text = "Pass Log:";
			// 
			// resize_x
			// 
			this.resize_x.AutoSize = true;
			this.resize_x.Location = new System.Drawing.Point(165, 66);
			this.resize_x.Name = "resize_x";
			this.resize_x.Size = new System.Drawing.Size(12, 13);
			this.resize_x.TabIndex = 33;
			this.resize_x.Text = "x";
			// 
			// resize
			// 
			this.resize.AutoSize = true;
			this.resize.Location = new System.Drawing.Point(87, 66);
			this.resize.Name = "resize";
			this.resize.Size = new System.Drawing.Size(42, 13);
			this.resize.TabIndex = 30;
			this.resize.Text = "Resize:";
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Controls.Add(this.dirListAdd);
			this.tabPage1.Controls.Add(this.inputPicture);
			this.tabPage1.Controls.Add(this.outputPicture);
			this.tabPage1.Controls.Add(this.dirListRemove);
			this.tabPage1.Controls.Add(this.filesList);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.chapLabel);
			this.tabPage1.Controls.Add(this.chapters);
			this.tabPage1.Controls.Add(this.inputTextbox);
			this.tabPage1.Controls.Add(this.outputTextbox);
			this.tabPage1.Controls.Add(this.aspect);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.passes);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.videoCombo);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.audioCombo);
			this.tabPage1.Controls.Add(this.label5);
			this.tabPage1.Controls.Add(this.AspectLabel);
			this.tabPage1.Controls.Add(this.langCombo);
			this.tabPage1.Controls.Add(this.langLabel);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(739, 271);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Basic Settings";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.encode_pos);
			this.groupBox1.Controls.Add(this.encode_fps);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.encodeProgressbar);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.run_encode);
			this.groupBox1.Controls.Add(this.stop_encode);
			this.groupBox1.Controls.Add(this.detectDVD);
			this.groupBox1.Controls.Add(this.audioExtrBtn);
			this.groupBox1.Location = new System.Drawing.Point(13, 157);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(442, 99);
			this.groupBox1.TabIndex = 39;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Status";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(65, 16);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(47, 13);
			this.label12.TabIndex = 34;
			this.label12.Text = "Position:";
			// 
			// encode_pos
			// 
			this.encode_pos.AutoSize = true;
			this.encode_pos.Location = new System.Drawing.Point(116, 16);
			this.encode_pos.Name = "encode_pos";
			this.encode_pos.Size = new System.Drawing.Size(18, 13);
			this.encode_pos.TabIndex = 35;
			this.encode_pos.Text = "0s";
			// 
			// encode_fps
			// 
			this.encode_fps.AutoSize = true;
			this.encode_fps.Location = new System.Drawing.Point(193, 15);
			this.encode_fps.Name = "encode_fps";
			this.encode_fps.Size = new System.Drawing.Size(27, 13);
			this.encode_fps.TabIndex = 37;
			this.encode_fps.Text = "0fps";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(149, 15);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(44, 13);
			this.label13.TabIndex = 36;
			this.label13.Text = "Speed: ";
			// 
			// encodeProgressbar
			// 
			this.encodeProgressbar.Location = new System.Drawing.Point(68, 36);
			this.encodeProgressbar.Name = "encodeProgressbar";
			this.encodeProgressbar.Size = new System.Drawing.Size(349, 18);
			this.encodeProgressbar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.encodeProgressbar.TabIndex = 28;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(6, 39);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(51, 13);
			this.label8.TabIndex = 29;
			this.label8.Text = "Progress:";
			// 
			// run_encode
			// 
			this.run_encode.Location = new System.Drawing.Point(9, 68);
			this.run_encode.Name = "run_encode";
			this.run_encode.Size = new System.Drawing.Size(90, 23);
			this.run_encode.TabIndex = 25;
			this.run_encode.Text = ">> Encode <<";
			this.run_encode.UseVisualStyleBackColor = true;
			this.run_encode.Click += new System.EventHandler(this.run_encode_Click);
			// 
			// stop_encode
			// 
			this.stop_encode.Location = new System.Drawing.Point(116, 68);
			this.stop_encode.Name = "stop_encode";
			this.stop_encode.Size = new System.Drawing.Size(90, 23);
			this.stop_encode.TabIndex = 27;
			this.stop_encode.Text = " Stop Encoder";
			this.stop_encode.UseVisualStyleBackColor = true;
			this.stop_encode.Click += new System.EventHandler(this.stop_encode_Click);
			// 
			// detectDVD
			// 
			this.detectDVD.Location = new System.Drawing.Point(223, 68);
			this.detectDVD.Name = "detectDVD";
			this.detectDVD.Size = new System.Drawing.Size(90, 23);
			this.detectDVD.Text = "Detect DVD";
			this.detectDVD.UseVisualStyleBackColor = true;
			this.detectDVD.Click += new System.EventHandler(this.detectDVD_Click);
			// 
			// audioExtrBtn
			// 
			this.audioExtrBtn.Location = new System.Drawing.Point(330, 68);
			this.audioExtrBtn.Name = "audioExtrBtn";
			this.audioExtrBtn.Size = new System.Drawing.Size(90, 23);
			this.audioExtrBtn.Text = "Extract Audio";
			this.audioExtrBtn.UseVisualStyleBackColor = true;
			this.audioExtrBtn.Click += new System.EventHandler(this.audioExtrBtn_Click);
			// 
			// dirListAdd
			// 
			this.dirListAdd.Location = new System.Drawing.Point(465, 233);
			this.dirListAdd.Name = "dirListAdd";
			this.dirListAdd.Size = new System.Drawing.Size(102, 23);
			this.dirListAdd.TabIndex = 38;
			this.dirListAdd.Text = "Add Items";
			this.dirListAdd.UseVisualStyleBackColor = true;
			this.dirListAdd.Click += new System.EventHandler(this.dirListAdd_Click);
			// 
			// inputPicture
			// 
			this.inputPicture.Image = ((System.Drawing.Image)(resources.GetObject("inputPicture.Image")));
			this.inputPicture.Location = new System.Drawing.Point(423, 8);
			this.inputPicture.Name = "inputPicture";
			this.inputPicture.Size = new System.Drawing.Size(32, 32);
			this.inputPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.inputPicture.TabIndex = 33;
			this.inputPicture.TabStop = false;
			this.inputPicture.Tag = "";
			this.inputPicture.DoubleClick += new System.EventHandler(this.input_select_Click);
			this.inputPicture.Click += new System.EventHandler(this.input_select_Click);
			// 
			// outputPicture
			// 
			this.outputPicture.Image = ((System.Drawing.Image)(resources.GetObject("outputPicture.Image")));
			this.outputPicture.Location = new System.Drawing.Point(423, 42);
			this.outputPicture.Name = "outputPicture";
			this.outputPicture.Size = new System.Drawing.Size(32, 32);
			this.outputPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.outputPicture.TabIndex = 32;
			this.outputPicture.TabStop = false;
			this.outputPicture.DoubleClick += new System.EventHandler(this.output_select_Click);
			this.outputPicture.Click += new System.EventHandler(this.output_select_Click);
			// 
			// dirListRemove
			// 
			this.dirListRemove.Location = new System.Drawing.Point(583, 233);
			this.dirListRemove.Name = "dirListRemove";
			this.dirListRemove.Size = new System.Drawing.Size(102, 23);
			this.dirListRemove.TabIndex = 31;
			this.dirListRemove.Text = "Remove Items";
			this.dirListRemove.UseVisualStyleBackColor = true;
			this.dirListRemove.Click += new System.EventHandler(this.dirListRemove_Click);
			// 
			// filesList
			// 
			this.filesList.FormattingEnabled = true;
			this.filesList.Location = new System.Drawing.Point(465, 15);
			this.filesList.Name = "filesList";
			this.filesList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.filesList.Size = new System.Drawing.Size(264, 212);
			this.filesList.TabIndex = 30;
			this.filesList.SelectedIndexChanged += new System.EventHandler(this.filesList_SelectedIndexChanged);
			this.filesList.Click += new System.EventHandler(this.populateFilesList);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(41, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(34, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Input:";
			// 
			// chapLabel
			// 
			this.chapLabel.AutoSize = true;
			this.chapLabel.Location = new System.Drawing.Point(203, 134);
			this.chapLabel.Name = "chapLabel";
			this.chapLabel.Size = new System.Drawing.Size(44, 13);
			this.chapLabel.TabIndex = 21;
			this.chapLabel.Text = "Chapter";
			// 
			// chapters
			// 
			this.chapters.Location = new System.Drawing.Point(253, 130);
			this.chapters.Minimum = new decimal(new int[] {
				1,
				0,
				0,
				0});
			this.chapters.Name = "chapters";
			this.chapters.Size = new System.Drawing.Size(52, 20);
			this.chapters.TabIndex = 20;
			this.chapters.Value = new decimal(new int[] {
				1,
				0,
				0,
				0});
			// 
			// inputTextbox
			// 
			this.inputTextbox.Location = new System.Drawing.Point(81, 15);
			this.inputTextbox.Name = "inputTextbox";
			this.inputTextbox.Size = new System.Drawing.Size(336, 20);
			this.inputTextbox.TabIndex = 0;
			// 
			// outputTextbox
			// 
			this.outputTextbox.Location = new System.Drawing.Point(81, 48);
			this.outputTextbox.Name = "outputTextbox";
			this.outputTextbox.Size = new System.Drawing.Size(336, 20);
			this.outputTextbox.TabIndex = 2;
			this.outputTextbox.Text = "C:\\Program Files\\Microsoft Visual Studio 8\\Common7\\IDE\\Video";
			// 
			// aspect
			// 
			this.aspect.Location = new System.Drawing.Point(253, 74);
			this.aspect.Name = "aspect";
			this.aspect.Size = new System.Drawing.Size(52, 20);
			this.aspect.TabIndex = 22;
			this.aspect.Text = "16/9";
			this.aspect.TextChanged += new System.EventHandler(this.setAspect);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(35, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(45, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Output: ";
			// 
			// passes
			// 
			this.passes.Location = new System.Drawing.Point(81, 75);
			this.passes.Maximum = new decimal(new int[] {
				2,
				0,
				0,
				0});
			this.passes.Minimum = new decimal(new int[] {
				1,
				0,
				0,
				0});
			this.passes.Name = "passes";
			this.passes.Size = new System.Drawing.Size(33, 20);
			this.passes.TabIndex = 8;
			this.passes.Value = new decimal(new int[] {
				1,
				0,
				0,
				0});
			this.passes.ValueChanged += new System.EventHandler(this.passes_changed);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(34, 78);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "Passes:";
			// 
			// videoCombo
			// 
			this.videoCombo.AllowDrop = true;
			this.videoCombo.FormattingEnabled = true;
			this.videoCombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.videoCombo.Location = new System.Drawing.Point(81, 103);
			this.videoCombo.MaxLength = 4;
			this.videoCombo.Name = "videoCombo";
			this.videoCombo.Size = new System.Drawing.Size(71, 21);
			this.videoCombo.Sorted = true;
			this.videoCombo.TabIndex = 10;
			this.videoCombo.TextChanged += new System.EventHandler(this.setVideoBitrateMouse);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(10, 107);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(69, 13);
			this.label4.TabIndex = 11;
			this.label4.Text = "Video bitrate:";
			// 
			// audioCombo
			// 
			this.audioCombo.FormattingEnabled = true;
			this.audioCombo.Location = new System.Drawing.Point(81, 130);
			this.audioCombo.Name = "audioCombo";
			this.audioCombo.Size = new System.Drawing.Size(71, 21);
			this.audioCombo.Sorted = true;
			this.audioCombo.TabIndex = 12;
			this.audioCombo.TextChanged += new System.EventHandler(this.setAudioBitrateMouse);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(13, 134);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(67, 13);
			this.label5.TabIndex = 13;
			this.label5.Text = "Audio Bitrate";
			// 
			// AspectLabel
			// 
			this.AspectLabel.AutoSize = true;
			this.AspectLabel.Location = new System.Drawing.Point(206, 78);
			this.AspectLabel.Name = "AspectLabel";
			this.AspectLabel.Size = new System.Drawing.Size(43, 13);
			this.AspectLabel.TabIndex = 23;
			this.AspectLabel.Text = "Aspect:";
			// 
			// langCombo
			// 
			this.langCombo.FormattingEnabled = true;
			this.langCombo.Location = new System.Drawing.Point(253, 104);
			this.langCombo.Name = "langCombo";
			this.langCombo.Size = new System.Drawing.Size(109, 21);
			this.langCombo.TabIndex = 18;
			this.langCombo.TextChanged += new System.EventHandler(this.setLanguageMouse);
			// 
			// langLabel
			// 
			this.langLabel.AutoSize = true;
			this.langLabel.Location = new System.Drawing.Point(189, 107);
			this.langLabel.Name = "langLabel";
			this.langLabel.Size = new System.Drawing.Size(58, 13);
			this.langLabel.TabIndex = 19;
			this.langLabel.Text = "Language:";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(5, 86);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(747, 297);
			this.tabControl1.TabIndex = 36;
			this.tabControl1.Enter += new System.EventHandler(this.tab_Enter);
			this.tabControl1.TabIndexChanged += new System.EventHandler(this.tab_Enter);
			// 
			// popupMenu
			// 
			this.popupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.restoreToolStripMenuItem,
				this.exitToolStripMenuItem});
			this.popupMenu.Name = "popupMenu";
			this.popupMenu.Size = new System.Drawing.Size(113, 48);
			// 
			// restoreToolStripMenuItem
			// 
			this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
			this.restoreToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
			this.restoreToolStripMenuItem.Text = "Restore";
			this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// skinEngine1
			// 
			this.skinEngine1.SerialNumber = "YOUR_SKIN_ENGINE_SERIAL";
			this.skinEngine1.SkinFile = "D:\\External\\Applications\\EasyDVDRipper_source\\Mencoder GUI\\Mencoder GUI\\OneGreen.ssk";
			this.skinEngine1.SkinStreamMain = ((System.IO.Stream)(resources.GetObject("skinEngine1.SkinStreamMain")));
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(12, 61);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(85, 13);
			this.label17.TabIndex = 42;
			this.label17.Text = "Encoding Type: ";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(760, 393);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.profileNameLabel);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.encode_dir);
			this.Controls.Add(this.encode_dvd);
			this.Controls.Add(this.encode_file);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.Text = "DVD Movie Rip and Burn";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.current_pass)).EndInit();
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.inputPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.outputPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chapters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.passes)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.popupMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region loader
		/// <summary>
		/// The console must exist before switch_encoding, because every branch of switch_encoding
		/// passes it to encoder.setLogger. Settings then needs the encoder that switch_encoding has
		/// just created.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e){
			console = new ConsoleForm();
			console.OnFormClose += new ConsoleForm.FormCloseEventHandler(closeConsoleForm);
			command_window = new ConsoleForm();
			command_window.OnFormClose += new ConsoleForm.FormCloseEventHandler(closeCommandWindow);

			switch_encoding();

			settings = new Settings(ref this.encoder.config);
			encodeProgressbar.Minimum = 0;
			encodeProgressbar.Maximum = 100;
			encodeProgressbar.Value = 0;

			// The same filter serves the single-file picker and the multi-select queue picker.
			inputFileDialog.Filter = "Video files (*.avi;*.mpg;*.mpeg;*.mkv;*.asf;*.divx;*.m2v;*.vob)|*.avi;*.mpg;*.mpeg;*.mkv;*.asf;*.divx;*.m2v;*.vob";
            // Clears the placeholder name the designer gave the dialog, so the picker opens with
            // an empty name box.
            this.inputFileDialog.FileName = "";

			setTooltips();
			this.stop_encode.Enabled = false;
			confirmed = false;
			// Selecting the defaults raises TextChanged on the combos, which pushes the starting
			// bitrates into the new encoder.
			selectDefaultDropdownItems();
		}

		#region building controls
		/// <summary>
		/// Each entry is a Ccombo that pairs display text with an int value. The bitrate setters
		/// read that value whenever the typed text is not a plain number.
		/// </summary>
		private void initializeDropdowns(){
			// video
            videoCombo.Items.Add(new Ccombo("Copy", COPY_BIT_RATE_VALUE));
			videoCombo.Items.Add(new Ccombo("1000", 1000));
			videoCombo.Items.Add(new Ccombo("1200", 1200));
			videoCombo.Items.Add(new Ccombo("1400", 1400));
			videoCombo.Items.Add(new Ccombo("1600", 1600));
			// audio
            audioCombo.Items.Add(new Ccombo("Copy", COPY_BIT_RATE_VALUE));
            audioCombo.Items.Add(new Ccombo("None", NONE_RATE_VALUE));
			audioCombo.Items.Add(new Ccombo("128", 128));
			audioCombo.Items.Add(new Ccombo("160", 160));
			audioCombo.Items.Add(new Ccombo("192", 192));
			audioCombo.Items.Add(new Ccombo("256", 256));

            mencoderPriority.Items.Add(new Ccombo("Idle", PRIORITY_IDLE));
            mencoderPriority.Items.Add(new Ccombo("BelowNormal", PRIORITY_BELOW_NORMAL));
            mencoderPriority.Items.Add(new Ccombo("Normal", PRIORITY_NORMAL));
            mencoderPriority.Items.Add(new Ccombo("AboveNormal", PRIORITY_ABOVE_NORMAL));
            // This runs before any encoder exists, so mencoderPriority_SelectedIndexChanged must
            // tolerate a null encoder.
            mencoderPriority.Text = "Normal";
		}

		/// <summary>
		/// For example, audio "160" is matched exactly, while video "1200" is found by prefix.
		/// Either assignment raises TextChanged and updates the encoder.
		/// </summary>
		private void selectDefaultDropdownItems(){
			int index = audioCombo.FindStringExact("160");
			audioCombo.SelectedIndex = index;
			index = videoCombo.FindString("1200");
			videoCombo.SelectedIndex = index;
		}

		/// <summary>
		/// Delays are in milliseconds: a tip appears after 1 s and stays for 5 s.
		/// </summary>
		private void setTooltips(){
			tooltips = new System.Windows.Forms.ToolTip();
			tooltips.AutoPopDelay = 5000;
			tooltips.InitialDelay = 1000;
			tooltips.ReshowDelay = 500; 
			tooltips.ShowAlways = false;
			tooltips.SetToolTip(this.passes,"2 PASS encoding has better quality but takes 2x longer!");
			tooltips.SetToolTip(this.langCombo,"Select DVD language");
			tooltips.SetToolTip(this.videoCombo,"Select Video bitrate");
			tooltips.SetToolTip(this.audioCombo,"Select Audio bitrate");
		}

		/// <summary>
		/// Handler for dirEncoder.OnFileAdd. Together with removeItemFromFileList it keeps
		/// filesList in step with the encoder's queue.
		/// </summary>
		public void addItemToFileList(object sender, FilesArgs args){
			this.filesList.Items.Add(args.Filename);
		}

		public void removeItemFromFileList(object sender, FilesArgs args){
			this.filesList.Items.Remove(args.Filename);
		}

		/// <summary>
		/// Loads the named profile into encoder.config. A non-empty bitrate from the profile
		/// overrides the combo and locks it, and an empty string leaves the combo editable. Setting
		/// Text raises TextChanged, so the encoder picks up the profile bitrate at once.
		/// </summary>
		private void read_configuration(string profileName){
			encoder.read_config(profileName);
			string videoBitrate = encoder.config.parseVideoBitrate();
			if(videoBitrate!=""){
				this.videoCombo.Text = videoBitrate;
				this.videoCombo.Enabled = false;
			}else
				this.videoCombo.Enabled = true;
			
			string audioBitrate = encoder.config.parseAudioBitrate();
			if(audioBitrate!=""){
				this.audioCombo.Text = audioBitrate;
				this.audioCombo.Enabled = false;
			}else
				this.audioCombo.Enabled = true;

			// When the profile does its own cropping, auto crop is unticked, and
			// cropVideo_CheckedChanged then clears encoder.doCrop.
			if(this.encoder.config.useProfileCropping())
				this.cropVideo.Checked = false;
		}

		#endregion
		#endregion

		#region form actions
		public void closeConsoleForm(object sender){

		}


		public void closeCommandWindow(object sender){
			
		}
		#endregion

		/// <summary>
		/// Each branch creates a fresh encoder of the chosen kind, subscribes to its events,
		/// attaches the console, applies the current profile and sets the visible controls and
		/// window width. The final setEncoderParams moves the current control values onto the new
		/// object.
		/// </summary>
		private void switch_encoding(){
			/*
			 * file
			 * dir
			 * dvd
			 */
			if(encoding_type==ENCODE_FILE){
				encoder = new fileEncoder();
				encoder.OnEncodeFinishEvent += new CEncode.MyEncodeFinishEventHandler(encoder_finished);
				encoder.OnMencoderStart += new CEncode.MencoderStartEventHandler(operateTimer);
				encoder.setLogger(console);
				this.read_configuration(profileName);
				encoder.encoding_type = ENCODE_FILE;
				
				langCombo.Visible = false;
				langLabel.Visible = false;
				chapLabel.Visible = false;
				chapters.Visible = false;
				
				AspectLabel.Visible = true;
				aspect.Visible = true;
				
				filesList.Visible = false;
                this.Width = 490;
                this.tabControl1.Width = 475;
				
				this.cropVideo.Checked = false;
				this.cropVideo.Enabled = true;
			}else if(encoding_type==ENCODE_DIR){
				// Directory mode also subscribes to the queue events so filesList mirrors the
				// encoder's file list.
				encoder = new dirEncoder();
				encoder.setLogger(console);
				read_configuration(profileName);
				encoder.encoding_type = ENCODE_DIR;

				((dirEncoder)encoder).OnFileAdd += new dirEncoder.FileAddEventHandler(addItemToFileList);
				((dirEncoder)encoder).OnFileRemove += new dirEncoder.FileRemoveEventHandler(removeItemFromFileList);
				encoder.OnEncodeFinishEvent += new CEncode.MyEncodeFinishEventHandler(encoder_finished);
				encoder.OnMencoderStart += new CEncode.MencoderStartEventHandler(operateTimer);

                langCombo.Visible = false;
                langLabel.Visible = false;
                chapLabel.Visible = false;
                chapters.Visible = false;
                
                AspectLabel.Visible = true;
                aspect.Visible = true;
                
                filesList.Visible = true;
                // The input box is cleared because in this mode it is filled from the queue when
                // encoding starts.
                this.inputTextbox.Text = "";
                // The wider window makes room for filesList on the right.
                this.Width = 770;
                this.tabControl1.Width = 818;

                this.cropVideo.Checked = false;
                this.cropVideo.Enabled = true;

			}else if(encoding_type==ENCODE_DVD){
				encoder = new DVDencoder();
				encoder.OnEncodeFinishEvent += new CEncode.MyEncodeFinishEventHandler(encoder_finished);
				encoder.OnMencoderStart += new CEncode.MencoderStartEventHandler(operateTimer);
				encoder.setLogger(console);
				read_configuration(profileName);
				encoder.encoding_type = ENCODE_DVD;
				
				langCombo.Visible = true;
				langLabel.Visible = true;
				chapLabel.Visible = true;
				chapters.Visible = true;
				
				AspectLabel.Visible = true;
				aspect.Visible = true;
				
				filesList.Visible = false;
                this.Width = 490;
                this.tabControl1.Width = 475;

				// DVD input is always auto-cropped; the box is ticked and locked. The tick also
				// sets encoder.doCrop through its handler.
				this.cropVideo.Checked = true;
				this.cropVideo.Enabled = false;
			}
			setEncoderParams();
		}

		/// <summary>
		/// Called when mencoder exits. In two-pass mode, for example, pass 1 finishing stops the
		/// timer, sets current_pass to 2 and starts the encoder again. After the final pass, when
		/// current_pass equals max_passes, the pass log is removed and the run ends or moves on.
		/// </summary>
		public void encoder_finished(object sender){
			if(this.encoding_type==ENCODE_DVD || this.encoding_type == ENCODE_FILE){
				if(this.passes.Value==2 && this.encoder.current_pass==1){
					operateTimer(this,false,"encoder_finished_"+this.encoding_type);
					// This assignment raises current_pass_changed. Because passes is 2 the value
					// is accepted, and setEncoderParams runs twice in a row.
					this.current_pass.Value=2;
					// passlog_filename is only copied while current_pass is 1, so pass 2 keeps the
					// log name that pass 1 used.
					setEncoderParams();
					run_encoder();
				}else if(this.encoder.current_pass==max_passes){
					encoder.remove_passlog_file();
					activate_deactivate_controls(true);
					finishActions(encoder.get_mencoder_return_code() == 0 ? "Encoding Finished Sucessfully!" : "Encoding Finished!");
				}
			}else if(encoding_type==ENCODE_DIR){
				if(this.passes.Value==2 && this.encoder.current_pass==1){
					operateTimer(this,false,"encoder_finished_"+this.encoding_type);
					this.current_pass.Value=2;
					setEncoderParams();
					run_encoder();
				}else if(this.encoder.current_pass==max_passes){
					encoder.remove_passlog_file();
					// Resetting to pass 1 lets the next queued file start its own first pass and
					// pick up the pass log name again.
					this.current_pass.Value=1;
					// Queue step. RemoveFile raises OnFileRemove, which drops the entry from
					// filesList. When the list is empty, Current throws and the catch ends the
					// queue. Any other exception while starting the next file ends it the same
					// way, and a file that fails the check ends it with the check's message.
					System.Collections.IEnumerator enumer = this.filesList.Items.GetEnumerator();
					enumer.MoveNext();
					try{
						string file = enumer.Current.ToString();
						((dirEncoder)encoder).RemoveFile(file);
						string error = this.processDirectoryItem(file);
						if(error != ""){
							activate_deactivate_controls(true);
							finishActions(error);
						}
					}catch{
						activate_deactivate_controls(true);
						finishActions("Encoding Finished!");
					}
				}
			}
		}


		/// <summary>
		/// The timer is still running only when mencoder ended on its own. In that case the pass
		/// counter and progress bar are reset here; stop_encode_Click does that itself.
		/// </summary>
		public void finishActions(string message){
			if(this.timer.Enabled){
				this.current_pass.Value = 1;
				this.operateTimer(this,false,"displayFinishedMessage");
				this.encodeProgressbar.Value = 0;
			}
            int returncode = encoder.get_mencoder_return_code();
            // A non-zero mencoder exit code means the output may be partial, so the user is asked
            // whether to delete it before the final message.
            if(returncode != 0){
                if (MessageBox.Show("Output file is not complete. Delete incomplete file?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    encoder.remove_incomplete_video_file();
                }
            }
			MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Re-enables the button that run_encode_Click disabled.
            this.run_encode.Enabled = true;
		}
		//input select
		private void input_select_Click(object sender, System.EventArgs e){
			// DVD input is a folder, file input is a single file, and directory input is reset
			// here and filled from the queue later.
			if(this.encoding_type==ENCODE_DVD){
				if(this.inputfolderBrowserDialog.ShowDialog(this) == DialogResult.OK){
					this.inputTextbox.Text = inputfolderBrowserDialog.SelectedPath;
				}
			}else if(this.encoding_type==ENCODE_DIR){ 
				// The Directory radio button is disabled while the timer runs, so the input box is
				// only cleared when no encode is active.
				if(encode_dir.Enabled){
					this.inputTextbox.Text = "";
				}
			} else if(this.encoding_type==ENCODE_FILE){
				this.inputFileDialog.Multiselect = false;
				if(this.inputFileDialog.ShowDialog(this)==DialogResult.OK){
					this.inputTextbox.Text= this.inputFileDialog.FileName;
				}
			}
			
			if(inputTextbox.Text!=null){
				setEncoderParams();
			}
		}

		//output select
		private void output_select_Click(object sender, System.EventArgs e){
			// Only a confirmed choice changes the output path and is pushed to the encoder.
			if(outputfolderBrowserDialog.ShowDialog() == DialogResult.OK){
				outputTextbox.Text = outputfolderBrowserDialog.SelectedPath;
				setEncoderParams();
			}
		}



		/// <summary>
		/// Clicking the queue with nothing selected opens a multi-select picker. Each chosen file
		/// goes through pushFile, whose OnFileAdd event adds it to filesList.
		/// </summary>
		private void populateFilesList(object sender, System.EventArgs e){
			if(this.encoding_type == ENCODE_DIR && this.filesList.SelectedItems.Count==0){
				this.inputFileDialog.Multiselect = true;
				if( this.inputFileDialog.ShowDialog( this ) == DialogResult.OK ){
					for(int i=0, l=this.inputFileDialog.FileNames.Length; i<l; i++)  
						  ((dirEncoder)encoder).pushFile(this.inputFileDialog.FileNames[i]);
				}
			}
		}

		/// <summary>
		/// These handlers do not read Checked, so they also run when their button is unchecked.
		/// Each run rebuilds the encoder for the mode it names.
		/// </summary>
		private void encode_file_CheckedChanged(object sender, System.EventArgs e){
			encoding_type = ENCODE_FILE;
			switch_encoding();
		}

        //handle events when the dvd radiobutton is checked

		private void encode_dvd_CheckedChanged(object sender, System.EventArgs e){
            encoding_type = ENCODE_DVD;
            switch_encoding();
        }


		private void encode_dir_CheckedChanged(object sender, System.EventArgs e){
			encoding_type = ENCODE_DIR;
			switch_encoding();
		}

		// select the passlog file
		private void passlog_select(object sender, System.EventArgs e){
			// These flags only affect how the dialog behaves the next time it opens.
			if (this.passlogSaveDialog.ShowDialog() == DialogResult.OK){
				this.passlogSaveDialog.CheckPathExists = false;
				this.passlogSaveDialog.CheckFileExists = false;
				this.passlogTextBox.Text = this.passlogSaveDialog.FileName;
				this.setEncoderParams();
			}
		}

		/// <summary>
		/// Probes the disc once and reads the language list, aspect, chapter count and crop values
		/// from the same output text. Writing aspect.Text raises setAspect, which pushes all
		/// settings again.
		/// </summary>
		private void detectDVD_Click(object sender, System.EventArgs e){
			//probe DVD
			string output = encoder.detectDVD();
			langCombo.Items.Clear();
			
			// get list of languages, track length, aspect
			System.Collections.ArrayList langs = encoder.getLanguages(output);
			for(int i=0;i<langs.Count;i++){
				langCombo.Items.Add(langs[i]);
			}
			aspect.Text = encoder.getAspect(output);
			
			chapters.Maximum = encoder.getChapters(output);
			encoder.cropdetect = encoder.getVideoCrop(output);
		}

		/// <summary>
		/// A console the user has closed is disposed; writes to it are dropped rather than raised.
		/// </summary>
		private void writelog(string text){
			if(console!=null){
				try{
					console.AppendTextBox(text);
				} catch (ObjectDisposedException){

				}
			}
		}

		/// <summary>
		/// Returning to one pass also returns the current pass to 1, so current_pass_changed never
		/// sees a current pass above the pass count.
		/// </summary>
		private void passes_changed(object sender, System.EventArgs e){
			if(this.passes.Value==1)
				this.current_pass.Value=1;
			this.setEncoderParams();
		}

		private void current_pass_changed(object sender, System.EventArgs e){
			// Rejects a current pass above the pass count. Resetting to 1 raises this handler
			// again, and that call then reaches setEncoderParams.
			if(this.passes.Value < this.current_pass.Value){
				MessageBox.Show("Encoding was set to use just 1 pass!","",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.current_pass.Value=1;
			}else{
				this.setEncoderParams();
			}
		}

		private void setAspect(object sender, System.EventArgs e){
			setEncoderParams();
		}

		/// <summary>
		/// A plain number typed into the box wins. For example, "1400" gives 1400, and "-999"
		/// counts as Copy. Otherwise the selected entry's value is used, so choosing "Copy" gives
		/// -999, and either way Copy forces passes to 1, which raises passes_changed.
		/// </summary>
		void setVideoBitrate(){
			System.Text.RegularExpressions.Regex regNumbers = new System.Text.RegularExpressions.Regex(@"^-?\d+$");
			if (regNumbers.IsMatch(this.videoCombo.Text))
			{
				this.encoder.v_bitrate = Convert.ToInt32(this.videoCombo.Text);
				if(Convert.ToInt32(this.videoCombo.Text)==MainForm.COPY_BIT_RATE_VALUE){
					this.passes.Value = 1;
				}
			} 
			else if(this.videoCombo.SelectedItem!=null){
				int value = ((Ccombo)this.videoCombo.SelectedItem).getValue();
				if (regNumbers.IsMatch(value.ToString()))
				{
					encoder.v_bitrate = value;
					if(value==MainForm.COPY_BIT_RATE_VALUE)
						this.passes.Value = 1;
				} 
			}
		}

		//event handler for setVideoBitrate
		private void setVideoBitrateMouse(object sender, System.EventArgs e){
			setVideoBitrate();
		}

		//audio bitrate set
		void setAudioBitrate(){
			System.Text.RegularExpressions.Regex regNumbers = new System.Text.RegularExpressions.Regex(@"^-?\d+$");
			if(this.audioCombo.SelectedItem!=null){
				int value = ((Ccombo)this.audioCombo.SelectedItem).getValue();
				if (regNumbers.IsMatch(value.ToString()))
				{
					this.encoder.a_bitrate = value;
				} 
			}
		}

		//event handler for setAudioBitrate
		private void setAudioBitrateMouse(object sender, System.EventArgs e){
			setAudioBitrate();
		}
		//language set
		void setLanguage(){
			System.Text.RegularExpressions.Regex regNumbers = new System.Text.RegularExpressions.Regex(@"^-?\d+$");
			if (regNumbers.IsMatch(this.langCombo.Text))
			{
				this.encoder.language = Convert.ToInt32(this.langCombo.Text);
			} 
			else if(this.langCombo.SelectedItem!=null){
				int value = ((Ccombo)this.langCombo.SelectedItem).getValue();
				if (regNumbers.IsMatch(value.ToString()))
				{
					encoder.language = value;
				}
			}
		}
		
		//event handler for setLanguage
		private void setLanguageMouse(object sender, System.EventArgs e){
			setLanguage();
		}

		private void scaleXbox_TextChanged(object sender, System.EventArgs e){
			setEncoderParams();
		}

		private void scaleYbox_TextChanged(object sender, System.EventArgs e){
			setEncoderParams();
		}
		

		/// <summary>
		/// Copies every setting from the controls into the current encoder, in a fixed order. The
		/// three setters at the middle read combos that may have no selection; in that case they
		/// leave the encoder's previous value in place.
		/// </summary>
		private void setEncoderParams(){
			encoder.output_path = outputTextbox.Text;
			encoder.input_path = inputTextbox.Text;
			encoder.passes = (int)passes.Value;
			encoder.current_pass = (int)current_pass.Value;
			encoder.aspect = aspect.Text;
			this.setLanguage();
			this.setVideoBitrate();
			this.setAudioBitrate();
			encoder.chapter = (int)chapters.Value;
			// Only the first pass takes the pass log name, so a second pass reads the log that the
			// first pass wrote.
			if(current_pass.Value==1)
				encoder.passlog_filename = passlogTextBox.Text;
			// Width and height are joined as "X:Y", for example "640:480"; two empty boxes give
			// ":".
			encoder.scale = scaleXbox.Text+":"+scaleYbox.Text;
			MainForm.max_passes = (int)passes.Value;
		}

		/// <summary>
		/// Passing false locks the settings while mencoder runs, and passing true unlocks them
		/// afterwards. The Stop button always takes the opposite state from the other controls.
		/// </summary>
		void activate_deactivate_controls(bool action){
			if (action==true){
				this.videoCombo.Enabled = true;
				this.audioCombo.Enabled = true;
				this.langCombo.Enabled = true;
				this.chapters.Enabled = true;
				this.aspect.Enabled = true;
				this.passes.Enabled = true;
				this.current_pass.Enabled = true;
				this.passlogTextBox.Enabled = true;
				this.scaleXbox.Enabled = true;
				this.scaleYbox.Enabled = true;
				this.profileCombo.Enabled = true;
				this.stop_encode.Enabled = false;
			}else{
				this.videoCombo.Enabled = false;
				this.audioCombo.Enabled = false;
				this.langCombo.Enabled = false;
				this.chapters.Enabled = false;
				this.aspect.Enabled = false;
				this.passes.Enabled = false;
				this.current_pass.Enabled = false;
				this.passlogTextBox.Enabled = false;
				this.scaleXbox.Enabled = false;
				this.scaleYbox.Enabled = false;
				this.profileCombo.Enabled = false;
				this.stop_encode.Enabled = true;
			}
		}

		//handles encoding button
		private void run_encoder(){
			activate_deactivate_controls(false);
			if(this.encoding_type==ENCODE_DVD)
				this.encoder.run_encode_DVD();
			else if(this.encoding_type==ENCODE_FILE)
				this.encoder.run_encode_file();
			else if(this.encoding_type==ENCODE_DIR)
				this.processDirectoryItem(this.inputTextbox.Text);
				
		}

		//handles the progress bar timer in the encoder machine gui

		private void timer_Tick(object sender, System.EventArgs e){
			int progress = 0;
			try{
				progress = encoder.read_process_output();
				if(progress<0){
					progress = progress * -1;
				}else if(progress>100){
					progress=100;
				}
				this.encode_pos.Text = encoder.encode_pos;
				this.encode_fps.Text = encoder.encode_fps;
				this.encodeProgressbar.Value = progress;
			}catch{}
		}

		/// <summary>
		/// Handler for the encoder's start event. While the timer runs, the mode radio buttons are
		/// disabled so the encoder cannot be replaced mid-run.
		/// </summary>
		public void operateTimer(object sender,bool operation, string calledBy){
			this.timer.Enabled = operation;
			if(operation==true){
				this.encode_dir.Enabled = false;
				this.encode_file.Enabled = false;
				this.encode_dvd.Enabled = false;
			}else{
				this.encode_dir.Enabled = true;
				this.encode_file.Enabled = true;
				this.encode_dvd.Enabled = true;
			}
		}

		private void dirListRemove_Click(object sender, System.EventArgs e){
			// The selection is copied first, because each RemoveFile raises OnFileRemove, which
			// changes filesList and its SelectedItems while they would otherwise still be
			// enumerated.
			System.Collections.ArrayList array = new System.Collections.ArrayList();
			System.Collections.IEnumerator enumer = this.filesList.SelectedItems.GetEnumerator();
			while( enumer.MoveNext()){
				array.Add(enumer.Current);
			}
			foreach( object item in array){
				((dirEncoder)encoder).RemoveFile(item.ToString());
			}
		}

		/// <summary>
		/// Makes one queued file the input, pushes the settings and checks them. If the check
		/// passes, the encode starts and an empty string is returned; otherwise the check's message
		/// is returned and nothing starts.
		/// </summary>
		public string processDirectoryItem(string filepath){
			this.inputTextbox.Text = filepath;
			setEncoderParams();
			string result = encoder.verify_inputs();
			if(result==""){
				encoder.run_encode_file();
				return "";
			}else{
				return result;
			}
		}

		/// <summary>
		/// Stops any running mencoder and deletes the pass log before the window closes.
		/// </summary>
		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e){
			// reset the values on close
			this.encoder.is_mencoderRunning();
			this.encoder.stop_mencoder();
			this.encoder.remove_passlog_file();
		}

		//encodeing button pressed action
		private void run_encode_Click(object sender, System.EventArgs e){
			string result = "";
			string file = null;
			// In directory mode the first queued file becomes the input, and leaves the queue when
			// its encoding starts. With an empty queue the exception is ignored and the input box
			// keeps its text.
			if(this.encoding_type==ENCODE_DIR){
				try{
					file = this.filesList.Items[0].ToString();
					this.inputTextbox.Text = file;
				}catch{}
			}
			
			// The profile is re-read so any edits made in the Settings window apply to this run.
			this.read_configuration(profileName);
			setEncoderParams();
            
            // An output folder that does not exist is created. An empty path is skipped, and a
            // folder that cannot be made is reported with the other errors.
            if (this.outputTextbox.Text != "" && !Directory.Exists(this.outputTextbox.Text))
            {
                try
                {
                    Directory.CreateDirectory(this.outputTextbox.Text);
                }
                catch (SystemException se)
                {
                    result = se.Message + "\n\n";
                }
            }

			result = result + this.encoder.verify_inputs();
			// Reports a problem when the config says a required external program is missing.
			if(!encoder.config.check_configuration()){
				result = result + "\nSome of mandatory programs was NOT found!";
			}
			if(result==""){
				// The queued file is removed only after every check passes, so a failed start
				// leaves the queue unchanged.
				if(file != null)
					((dirEncoder)encoder).RemoveFile(file);
				this.run_encoder();
				// Stays disabled until finishActions turns it back on.
				this.run_encode.Enabled = false;
			}else{
				MessageBox.Show(result,"Error Message",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void stop_encode_Click(object sender, System.EventArgs e){
			// The timer is stopped before mencoder, so polling ends before the process goes away.
			operateTimer(this,false,"stop_encode_Click");
			encoder.stop_mencoder();
			activate_deactivate_controls(true);
			encoder.remove_passlog_file();
			// The timer is already off, so finishActions leaves the pass; the next run starts at 1.
			this.current_pass.Value = 1;
			finishActions("Encoding Finished!");
		}
		
		/// <summary>
		/// Toggles the log window. Once the user has closed it, it is disposed; the catch builds a
		/// new one and gives it to the encoder.
		/// </summary>
		private void showConsole_Click(object sender, System.EventArgs e){
			try{
				if(console.Visible){
					console.Visible = false;
				}else{
					console.Visible = true;
				}
			} catch (ObjectDisposedException){
				console = new ConsoleForm();
				console.OnFormClose += new ConsoleForm.FormCloseEventHandler(closeConsoleForm);
				console.Visible = true;
				encoder.setLogger(console); // needed to fetch log data
			}
		}

		private void showEncoderCommand_Click(object sender, System.EventArgs e){
			// An empty command string means mencoder has not been run with this encoder yet.
			if(this.encoder.encoder_command==""){
				MessageBox.Show("Run Encoder first!","",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}else{
				if(command_window.Visible){
					command_window.Visible = false;
				}else{
					command_window.ClearTextBox();
					command_window.AppendTextBox(encoder.encoder_command);
					command_window.Visible = true;
					command_window.Height = 100;
					command_window.Width = 700;
				}
			}
		}

		/// <summary>
		/// tab_Enter clears the list before refilling it, and that can leave the text empty; empty
		/// text is ignored so the current profile name is kept.
		/// </summary>
		private void setProfileName(object sender, System.EventArgs e){
			if(this.profileCombo.Text!=""){
				this.profileName = this.profileCombo.Text;
				this.read_configuration(this.profileName);
				this.profileNameLabel.Text = this.profileName;
			}
		}

        private void closeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Stops any running encoder before closing whichever form is active.
            this.encoder.stop_mencoder();
            Form.ActiveForm.Close();
        }

		private void settingsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// One Settings window is reused: it is shown if hidden and then brought to the front.
			if(!this.settings.Visible){
				this.settings.Visible = true;
			}
			this.settings.Activate();
		}

		/// <summary>
		/// Re-reads the profile list from the XML profiles every time the tab or combo gains focus.
		/// Null or empty names are skipped, and the current profile is selected again by its text.
		/// </summary>
		private void tab_Enter(object sender, System.EventArgs e)
		{
			this.encoder.config.read_xml_profiles();
			this.profileCombo.Items.Clear();
			for(int i=0;i<this.encoder.config.profiles.Length;i++){
				if(this.encoder.config.profiles[i]!=null && this.encoder.config.profiles[i].ToString()!=""){
					this.profileCombo.Items.Add(this.encoder.config.profiles[i]);
				}
			}
			this.profileCombo.Text = this.profileName;
		}

        /// <summary>
        /// The selected entry's value is used first. Typed text is used if it matches one of the
        /// four names, and other text is ignored. The translated priority is then applied to the
        /// mencoder process, and any failure there is ignored.
        /// </summary>
        private void mencoderPriority_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			// initializeDropdowns sets this combo before any encoder exists, which is why the null
			// check is here.
			if (this.encoder != null){
				if(this.mencoderPriority.SelectedItem != null){
                    int priority = ((Ccombo)this.mencoderPriority.SelectedItem).getValue();
                    this.encoder.mencoder_priority = priority;
                } else if(this.mencoderPriority.Text != ""){
					switch(this.mencoderPriority.Text){
                        case "Idle":
                            this.encoder.mencoder_priority = PRIORITY_IDLE;
                            break;
                        case "BelowNormal":
                            this.encoder.mencoder_priority = PRIORITY_BELOW_NORMAL;
						    break;
					    case "Normal":
						    this.encoder.mencoder_priority = PRIORITY_NORMAL;
						    break;
                        case "AboveNormal":
						    this.encoder.mencoder_priority = PRIORITY_ABOVE_NORMAL;
						    break;
					}
				}
                try{this.encoder.setProcessPriority(this.encoder.getTranslatedProcessPriority());}catch{}
			}
		}

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the product web page with the system's default handler.
            System.Diagnostics.Process.Start("http://www.ripburn-product.example");
        }

        /// <summary>
        /// Keeps encoder.doCrop equal to the checkbox. This also fires from switch_encoding and
        /// read_configuration when they change the tick.
        /// </summary>
        private void cropVideo_CheckedChanged(object sender, EventArgs e)
        {
            this.encoder.doCrop = cropVideo.Checked;
        }

		private void audioExtrBtn_Click(object sender, EventArgs e){
			this.encoder.runDumpAudioCommand();
		}

		/// <summary>
		/// Re-indexing is offered only when both the audio and the video are copied, that is, when
		/// both values equal COPY_BIT_RATE_VALUE.
		/// </summary>
		private void reindex_checkbox_checkable(int v_bitrate, int a_bitrate){
			if(a_bitrate == COPY_BIT_RATE_VALUE && v_bitrate == COPY_BIT_RATE_VALUE)
				reindexFILE.Enabled = true;
			else
				reindexFILE.Enabled = false;
		}

		/// <summary>
		/// Ticking sets both combos to Copy and locks every control that would change the video,
		/// including DVD mode. Selecting Copy raises TextChanged, so the encoder gets -999 for both
		/// bitrates and passes drops to 1. Unticking unlocks the same controls.
		/// </summary>
		private void reindexFILE_CheckedChanged(object sender, EventArgs e){
            if (this.encoder != null)
            {
                this.encoder.reindex_avi = reindexFILE.Checked;
                if(reindexFILE.Checked)
                {                                   
                    int i = audioCombo.FindString("Copy");
                    audioCombo.SelectedIndex = i;
                    i = videoCombo.FindString("Copy");
                    videoCombo.SelectedIndex = i;
                    this.audioCombo.Enabled = false;
                    this.videoCombo.Enabled = false;
                    this.scaleXbox.Enabled = false;
                    this.scaleYbox.Enabled = false;
                    this.cropVideo.Enabled = false;
                    this.profileCombo.Enabled = false;
                    this.passes.Enabled = false;
                    this.aspect.Enabled = false;
                    encode_dvd.Enabled = false;
                } else
                {
                    this.audioCombo.Enabled = true;
                    this.videoCombo.Enabled = true;
                    this.scaleXbox.Enabled = true;
                    this.scaleYbox.Enabled = true;
                    this.cropVideo.Enabled = true;
                    this.profileCombo.Enabled = true;
                    this.passes.Enabled = true;
                    this.aspect.Enabled = true;
                    encode_dvd.Enabled = true;
                } 
            }
		}

        /// <summary>
        /// The tray icon is created on the first resize and added to components, so the form's
        /// Dispose frees it. Minimizing hides the window behind the tray icon, and returning to
        /// Normal hides the icon again.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (this.notifyIcon == null)
            {
                this.notifyIcon = new System.Windows.Forms.NotifyIcon();
                this.components.Add(this.notifyIcon);
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
                this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.notifyIcon.ContextMenuStrip = this.popupMenu;
                this.notifyIcon.DoubleClick += new EventHandler(notifyIcon_DoubleClick);
            }
            if (WindowState == FormWindowState.Minimized)
            {
                this.Hide();
                this.notifyIcon.Visible = true;

            }
            if (WindowState == FormWindowState.Normal)
            {
                this.notifyIcon.Visible = false;
            }
        }

        /// <summary>
        /// Double-clicking the tray icon shows the window and sets it back to Normal; Restore in
        /// the tray menu does the same.
        /// </summary>
        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stops mencoder before closing, and closing then runs MainForm_FormClosing.
            this.encoder.stop_mencoder();
            this.Close();
        }

        private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        private void filesList_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Does the same as clicking the empty queue: files are added only in directory mode and
        /// only when nothing in the list is selected.
        /// </summary>
        private void dirListAdd_Click(object sender, EventArgs e)
        {
            if (this.filesList.SelectedItems.Count == 0 && this.encoding_type == ENCODE_DIR)
            {
                this.inputFileDialog.Multiselect = true;
                if (this.inputFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    for (int i = 0, l = this.inputFileDialog.FileNames.Length; i < l; i++)
                        ((dirEncoder)encoder).pushFile(this.inputFileDialog.FileNames[i]);
                }
            }
        }
	}
}
