/*
 * A settings dialog for the MPlayer and Mencoder paths and the named profiles of video and audio
 * options, all read and written through a Cconfiguration instance. Picking a profile in the combo
 * box loads its values into the text boxes. Save, Close and closing the window write every field
 * back under the profile name and then reload the path fields and the profile list. Closing is
 * cancelled and the form hidden, so one instance is kept and shown again.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace Mencoder_GUI
{
    public partial class Settings : Form
    {
        private const string DEFAULT_VIDEO_PROFILE = "normal";        
        /// <summary>
        /// The form's own configuration, built in the constructor; the handlers below read and
        /// change it.
        /// </summary>
        Cconfiguration config;
        public Settings(ref Cconfiguration config) {
            InitializeComponent();
            int i = 0;
            // Restricts the path pickers to .exe files.
            openFileDialog1.Filter = "Executable files (*.exe;)|*.exe;";
            openFileDialog1.FileName = "";            
            this.config = new Cconfiguration();
            this.config.read_xml_profiles();
            this.config.read_xml_configuration(DEFAULT_VIDEO_PROFILE);
            
            mplayer_textbox.Text = Application.StartupPath;
            mencoder_textbox.Text = Application.StartupPath;

            // Profile entries that are null or empty are skipped, so the combo box lists only
            // named profiles.
            for (i = 0; i < this.config.profiles.Length; i++)
            {
                if (this.config.profiles[i] != null && this.config.profiles[i].ToString() != "")
                {
                    profileCombo.Items.Add(this.config.profiles[i]);
                }
            }
            profileCombo.Text = DEFAULT_VIDEO_PROFILE;
            videoParamsTextbox.Text = this.config.video_options;
            
        }

        /// <summary>
        /// Returns the combo box text, which may be a name the user typed that is not yet in the
        /// list.
        /// </summary>
        public string getProfile() {
            return profileCombo.Text;
        }


        /// <summary>
        /// Keeps the configuration's path in step with the box, including when code sets the text
        /// after a profile is loaded.
        /// </summary>
        private void mplayer_textbox_TextChanged(object sender, EventArgs e) {            
            config.mplayer_path = mplayer_textbox.Text; 
        }

        private void mencoder_textbox_TextChanged(object sender, EventArgs e)
        {            
            config.mencoder_path = mencoder_textbox.Text;
        }

        /// <summary>
        /// Runs on both click and double click; a chosen file is written to the configuration at
        /// once, without waiting for Save.
        /// </summary>
        private void mplayer_textbox_MouseClick(object sender, MouseEventArgs e)
        {
            if(openFileDialog1.ShowDialog() == DialogResult.OK){
                mplayer_textbox.Text = openFileDialog1.FileName;
                config.write_mplayer_path(openFileDialog1.FileName);
            }
        }

        private void mencoder_textbox_MouseClick(object sender, MouseEventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {                
                mencoder_textbox.Text = openFileDialog1.FileName;
                config.write_mencoder_path(openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Loads the chosen profile and overwrites all four fields with its stored values.
        /// </summary>
        private void profileCombo_SelectedValueChanged(object sender, EventArgs e)
        {          
            config.read_xml_profile(profileCombo.Text);
            mplayer_textbox.Text = config.mplayer_path;
            mencoder_textbox.Text = config.mencoder_path;
            videoParamsTextbox.Text = config.video_options;
            audioParamsTextbox.Text = config.audio_options;
        }

        /// <summary>
        /// Falls back to the default profile when no name is entered; only the path boxes and the
        /// profile list are refreshed, not the option boxes.
        /// </summary>
        private void reload_settings() {  
            string profile;
            int i = 0;
            if(profileCombo.Text != ""){
                profile = profileCombo.Text;
            }else{
                profile = DEFAULT_VIDEO_PROFILE;
            }
            config.read_xml_profiles();
            config.read_xml_configuration(profile);
            mplayer_textbox.Text = config.mplayer_path ;
            mencoder_textbox.Text = config.mencoder_path;
            profileCombo.Items.Clear();

            for (i = 0; i < config.profiles.Length; i++)
            {
                if (config.profiles[i] != null && config.profiles[i].ToString() != "")
                {                   
                        profileCombo.Items.Add(config.profiles[i]);                   
                }
            }
        }

        /// <summary>
        /// The button labelled Close; the form stays open when the write reports failure, so the
        /// entries can be corrected.
        /// </summary>
        private void setConfig_Click(object sender, EventArgs e)
        {   
            bool ok = config.write_xml_configuration(mencoder_textbox.Text, mplayer_textbox.Text, profileCombo.Text, videoParamsTextbox.Text, audioParamsTextbox.Text);
            reload_settings();
            if (ok){
                this.Visible = false;
            }
        }

        private void Settings_FormClosing(object sender, FormClosingEventArgs e)
        {            
            // Cancelling the close keeps the form from being disposed, so it can be shown again
            // later.
            e.Cancel = true;
            config.write_xml_configuration(mencoder_textbox.Text, mplayer_textbox.Text, profileCombo.Text, videoParamsTextbox.Text, audioParamsTextbox.Text);
            reload_settings();
            this.Hide();
            this.Visible = false;
        }

        /// <summary>
        /// Shown fires only the first time the form is displayed, so later reopenings do not
        /// reload.
        /// </summary>
        private void Settings_Shown(object sender, EventArgs e)
        {
            reload_settings();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            config.delete_xml_profile(profileCombo.Text);
            reload_settings();
            // The fields are cleared after deletion so they no longer show the deleted profile's
            // values.
            profileCombo.Text =  "";
            videoParamsTextbox.Text = "";
            audioParamsTextbox.Text = "";
        }

        private void saveConfig_Click(object sender, EventArgs e)
        {
            // Saves like Close does but leaves the form open.
            config.write_xml_configuration(mencoder_textbox.Text, mplayer_textbox.Text, profileCombo.Text, videoParamsTextbox.Text, audioParamsTextbox.Text);
            reload_settings(); 
        }

       
    }
}
