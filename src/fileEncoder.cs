/*
 * Encodes a single video file. verify_inputs lists any missing settings. run_encode_file can ask
 * mplayer for a crop suggestion, then builds the mencoder argument line and starts mencoder
 * through Cprocess_output at the chosen priority. Progress and stopping then go through the base
 * class.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Mencoder_GUI
{
	class fileEncoder: CEncode
	{
		public fileEncoder()
		{
		
		}
		
		/// <summary>
		/// Each unset value adds a message; an empty result means the inputs are complete.
		/// </summary>
		public override string verify_inputs()
		{
			string returnmessage="";
			
			if(a_bitrate == 0)
				returnmessage+="Define Audio Bitrate!\n\n";	
			if(v_bitrate == 0)
				returnmessage+="Define Video Bitrate!\n\n";
			if(passes==0)
				returnmessage+="Define number of passes!\n\n";
			if(current_pass == 0)
				returnmessage+="Define current pass!\n\n";
			if(input_path=="")
				returnmessage+="Define INPUT path!\n\n";
			if(output_path=="")
				returnmessage+="Define OUTPUT path!\n\n";
			if(aspect=="")
				returnmessage+="Define picture aspect!\n\n";
						
			return returnmessage;
		}
		
		/// <summary>
		/// The output keeps the input file's name inside output_path. Example: input 'C:\v\m.avi'
		/// and output 'D:\out' on pass 1 give ' "C:\v\m.avi" &lt;video&gt; &lt;audio&gt; -o
		/// "D:\out\m.avi" -passlogfile "D:\out\passlog_N.log" '. Pass 2 reuses the passlog name
		/// still held in the field.
		/// </summary>
		protected string get_encode_file_args(int pass)
		{
			//Determine output file
			
			output_filename=get_filename(input_path);

			if(current_pass==1)
				get_random_passlog_filename();
		
			
			// We have to add extra quotes for paths which are containing spaces
			string encode_args=" \""+input_path+"\" ";
			
			encode_args=encode_args+get_video_args(pass)+" ";
			encode_args=encode_args+" "+get_audio_args()+" ";
			
			encode_args=encode_args+" -o \""+output_path+"\\"+output_filename+"\"";

			if(passlog_filename!="")	
				encode_args=encode_args+" -passlogfile \""+passlog_filename+"\" ";
			
			return encode_args;
			
		}
		
		private string getFileParseArguments()
		{
			// Seeks 120 s into the file, runs the cropdetect filter on 10 frames with verbose
			// output, and discards the video and audio.
			return " -v -ss 120 -frames 10 -vf cropdetect -vo null -ao null ";	
		}
		
		public override void run_encode_file()
		{

			string mencoder_path,encode_args,mplayer_parse_arguments, output;
			string cropdetect="";

			/* Run parse command on mplayer if -> cropping is not defined from the profile and 
			 * option to parse cropping information from the file has been given */
			try
			{

				/* parsing for cropping params etc */
				if(config.useProfileCropping()== false && v_bitrate != MainForm.COPY_BIT_RATE_VALUE && doCrop)
				{
					// Crop detection runs only when the profile has no cropping, the video is
					// re-encoded rather than copied, and cropping was requested.
					mplayer_parse_arguments = getFileParseArguments()+" \""+input_path+"\"";
					output=getCommandOutput(mplayer_path, mplayer_parse_arguments);
						
					cropdetect = getVideoCrop(output);		
				}
				
				
				// mencoder is taken from the application folder, not from the configured path;
				// this local hides the field.
				mencoder_path = Application.StartupPath+"\\mencoder.exe";
				encode_args = get_encode_file_args(current_pass);
				
				// The detected crop goes at the end of the line and is separate from the
				// cropdetect field that get_video_args reads.
				if(cropdetect != "")
					encode_args += cropdetect;
				
				console.ClearTextBox();
				write_logger("COMMAND: \n"+mencoder_path + encode_args+"\n\n");
				write_logger("");
				
				ProcessStartInfo psi = new ProcessStartInfo();
				psi.FileName=mencoder_path;
				psi.Arguments = encode_args;
				psi.CreateNoWindow = true;
				psi.UseShellExecute = false;
				psi.RedirectStandardOutput = true;
				psi.RedirectStandardError = true;
				psi.RedirectStandardInput = false;
				process_out = new Cprocess_output(psi);
				process_out.Run();
				
				// Priority can only be set once the process exists, so this call follows Run.
				process_out.setProcessPriority(getTranslatedProcessPriority());
				EncodeStartEvent(this, true);
				encoder_command=mencoder_path+" "+encode_args;

			} catch(InvalidOperationException e)
			{
				write_logger("This method: " +e.TargetSite + " thrown an expection while executing mencoder!");
			}

		}
	}
}
