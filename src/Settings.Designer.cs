namespace Mencoder_GUI
{
    partial class Settings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            this.label1 = new System.Windows.Forms.Label();
            this.mplayer_textbox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.mencoder_textbox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.videoParamsTextbox = new System.Windows.Forms.RichTextBox();
            this.profileCombo = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.audioParamsTextbox = new System.Windows.Forms.RichTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.setConfig = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.saveConfig = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "MPlayer Path:";
            // 
            // mplayer_textbox
            // 
            this.mplayer_textbox.Location = new System.Drawing.Point(101, 24);
            this.mplayer_textbox.Name = "mplayer_textbox";
            this.mplayer_textbox.Size = new System.Drawing.Size(358, 20);
            this.mplayer_textbox.TabIndex = 2;
            this.mplayer_textbox.TextChanged += new System.EventHandler(this.mplayer_textbox_TextChanged);
            this.mplayer_textbox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mplayer_textbox_MouseClick);
            this.mplayer_textbox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mplayer_textbox_MouseClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Mencoder Path:";
            // 
            // mencoder_textbox
            // 
            this.mencoder_textbox.Location = new System.Drawing.Point(101, 51);
            this.mencoder_textbox.Name = "mencoder_textbox";
            this.mencoder_textbox.Size = new System.Drawing.Size(358, 20);
            this.mencoder_textbox.TabIndex = 3;
            this.mencoder_textbox.TextChanged += new System.EventHandler(this.mencoder_textbox_TextChanged);
            this.mencoder_textbox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mencoder_textbox_MouseClick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(25, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Profile Name:";
            // 
            // videoParamsTextbox
            // 
            this.videoParamsTextbox.Location = new System.Drawing.Point(101, 109);
            this.videoParamsTextbox.Name = "videoParamsTextbox";
            this.videoParamsTextbox.Size = new System.Drawing.Size(364, 65);
            this.videoParamsTextbox.TabIndex = 4;
            this.videoParamsTextbox.Text = "";
            // 
            // profileCombo
            // 
            this.profileCombo.FormattingEnabled = true;
            this.profileCombo.Location = new System.Drawing.Point(101, 82);
            this.profileCombo.Name = "profileCombo";
            this.profileCombo.Size = new System.Drawing.Size(121, 21);
            this.profileCombo.Sorted = true;
            this.profileCombo.TabIndex = 1;
            this.profileCombo.SelectedValueChanged += new System.EventHandler(this.profileCombo_SelectedValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 112);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Video Params:";
            // 
            // audioParamsTextbox
            // 
            this.audioParamsTextbox.Location = new System.Drawing.Point(101, 183);
            this.audioParamsTextbox.Name = "audioParamsTextbox";
            this.audioParamsTextbox.Size = new System.Drawing.Size(364, 36);
            this.audioParamsTextbox.TabIndex = 5;
            this.audioParamsTextbox.Text = "";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 183);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(75, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Audio Params:";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // setConfig
            // 
            this.setConfig.Location = new System.Drawing.Point(390, 241);
            this.setConfig.Name = "setConfig";
            this.setConfig.Size = new System.Drawing.Size(75, 23);
            this.setConfig.TabIndex = 11;
            this.setConfig.Text = "Close";
            this.setConfig.UseVisualStyleBackColor = true;
            this.setConfig.Click += new System.EventHandler(this.setConfig_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Location = new System.Drawing.Point(229, 80);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(87, 23);
            this.deleteButton.TabIndex = 12;
            this.deleteButton.Text = "Delete Profile";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // saveConfig
            // 
            this.saveConfig.Location = new System.Drawing.Point(309, 241);
            this.saveConfig.Name = "saveConfig";
            this.saveConfig.Size = new System.Drawing.Size(75, 23);
            this.saveConfig.TabIndex = 13;
            this.saveConfig.Text = "Save";
            this.saveConfig.UseVisualStyleBackColor = true;
            this.saveConfig.Click += new System.EventHandler(this.saveConfig_Click);
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 285);
            this.Controls.Add(this.saveConfig);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.setConfig);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.audioParamsTextbox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.profileCombo);
            this.Controls.Add(this.videoParamsTextbox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.mencoder_textbox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mplayer_textbox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Settings";
            this.ShowInTaskbar = false;
            this.Text = "Settings";
            this.Shown += new System.EventHandler(this.Settings_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Settings_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox mplayer_textbox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox mencoder_textbox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RichTextBox videoParamsTextbox;
        private System.Windows.Forms.ComboBox profileCombo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RichTextBox audioParamsTextbox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button setConfig;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button saveConfig;
    }
}
