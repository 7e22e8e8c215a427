/*
 * Keeps a list of file names for an encoder derived from fileEncoder and reports each addition or
 * removal through events that carry the name in FilesArgs. pushFile and RemoveFile change
 * filesList first and then raise OnFileAdd or OnFileRemove, while verify_inputs collects one
 * message for each encoding setting left at zero or empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace Mencoder_GUI
{
    #region Custom Event Delegates

    /// <summary>
    /// Carries the affected file name to OnFileAdd and OnFileRemove handlers; the name cannot
    /// change after construction.
    /// </summary>
    public class FilesArgs : EventArgs
    {
        private string filename;

        public FilesArgs(string filename)
        {
            this.filename = filename;
        }

        public string Filename
        {
            get
            {
                return filename;
            }
        }
    };
    #endregion

    class dirEncoder : fileEncoder
    {

        public delegate void FileAddEventHandler(object sender, FilesArgs e);
        public delegate void FileRemoveEventHandler(object sender, FilesArgs e);
        public ArrayList filesList;

        public event FileAddEventHandler OnFileAdd;
        public event FileRemoveEventHandler OnFileRemove;

        public dirEncoder()
        {
            this.filesList = new ArrayList();
        }

        /// <summary>
        /// Setting files replaces the whole list without raising either event.
        /// </summary>
        public ArrayList files
        {
            get
            {
                return this.filesList;
            }
            set
            {
                this.filesList = value;
            }
        }

        /// <summary>
        /// ArrayList.Remove drops only the first equal entry and does nothing when the name is
        /// absent, yet OnFileRemove is raised in either case.
        /// </summary>
        public void RemoveFile(string filename)
        {
            this.filesList.Remove(filename);
            FilesArgs e = new FilesArgs(filename);
            this.FileRemoveEvent(e);
        }

        /// <summary>
        /// Duplicates are allowed: every call appends and raises OnFileAdd.
        /// </summary>
        public void pushFile(string filename)
        {
            this.filesList.Add(filename);
            FilesArgs e = new FilesArgs(filename);
            this.FileAddEvent(e);
        }

        protected void FileAddEvent(FilesArgs e)
        {
            if (OnFileAdd != null)
                this.OnFileAdd(this, e);
        }
        protected void FileRemoveEvent(FilesArgs e)
        {
            if (OnFileRemove != null)
                this.OnFileRemove(this, e);
        }

        /*
         * Encodes the current file
         */
        public void processFile(string filename)
        {
            this.run_encode_file();
        }

        /// <summary>
        /// Each failed check appends its message followed by a blank line, and an empty result
        /// means all six checks passed; a zero audio bitrate together with an empty aspect gives
        /// "Define Audio Bitrate!" and "Define picture aspect!" in that order.
        /// </summary>
        public override string verify_inputs()
        {
            string error = "";

            if (a_bitrate == 0)
            {
                error += "Define Audio Bitrate!\n\n";
            }
            if (v_bitrate == 0)
            {
                error += "Define Video Bitrate!\n\n";
            }
            if (passes == 0)
            {
                error += "Define number of passes!\n\n";
            }
            if (current_pass == 0)
            {
                error += "Define current pass!\n\n";
            }
            if (output_path == "")
            {
                error += "Define OUTPUT path!\n\n";
            }
            if (aspect == "")
            {
                error += "Define picture aspect!\n\n";
            }
            

            return error;


        }

    }
}
