/*
 * Drives mplayer and mencoder for DVD input. getLanguages, getAspect and getChapters each run
 * mplayer with getDVDParseArguments when they are given empty output, then read audio streams,
 * aspect and title count from its verbose text with regular expressions. detectDVD returns that
 * text, so one run can feed all three. verify_inputs checks the inherited settings, and
 * run_encode_DVD builds the mencoder command for the current pass, starts it through
 * Cprocess_output and raises EncodeStartEvent.
 */
using System;

using System.Diagnostics;

using System.Collections;
using System.Text.RegularExpressions;
namespace Mencoder_GUI
{
	/// <summary>
	/// Summary description for DVDencoder.
	/// </summary>
	class DVDencoder	:	CEncode
	{
		/// <summary>
		/// These mirror the Win32 GetDriveType return codes; only CD is checked, in verify_inputs.
		/// </summary>
		private const int	Unknown = 0;
		private const int	NoRootDrive = 1;
		private const int	Removable = 2;
		private const int	LocalDisk = 3;
		private const int	Network = 4;
		private const int	CD = 5;
		private const int	RAMDrive = 6;

		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetDriveTypeA", SetLastError = true)] 	
	
		private static extern int GetDriveTypeA(string nDrive);
				
		public int getDriveType(string path)
		{		
			return GetDriveTypeA(path);
		}
		public DVDencoder()
		{
			
			
		}

		/// <summary>
		/// Returns an empty list when input_path is empty; otherwise each match adds a Ccombo whose
		/// text is the language then the format, and whose value is the aid.
		/// </summary>
		public override ArrayList getLanguages(string output)
		{
			string arguments = "";
			
			ArrayList languages = new ArrayList();

			if (input_path != "")
			{
				// Empty output means none was captured, so mplayer is run here.
				if (output.Length <=0)
				{
					arguments = " dvd://"+chapter+" -dvd-device \""+input_path+"\" -v -frames 1";
					arguments = getDVDParseArguments();
					output = getCommandOutput(mplayer_path, arguments);
				}

				
				try
				{
					// For "audio stream: 0 format: ac3 (5.1) language: en aid: 128", the entry
					// shows "en ac3 (5.1)" with value 128.
					Regex r = new Regex("audio stream\\s*:\\s*(\\d+)\\s*(audio)?\\s*format\\s*:\\s*(\\w+\\s*\\([^\\)]+\\))\\s*language\\s*:\\s*(\\w+)\\s*aid:\\s*(\\d+)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
					for (Match m = r.Match(output); m.Success; m = m.NextMatch())
					{
						// Here we check the Match instance.
						Group g3 = m.Groups[3];
						Group g4 = m.Groups[4];
						Group g5 = m.Groups[5];

						string combo = g4.ToString() + " " + g3.ToString();
						languages.Add(new Ccombo(combo, Convert.ToInt32(g5.ToString())));
					}
				}
				catch(ArgumentException)
				{
					//Syntax error in the regular expression
					write_logger("Syntax error in the regular expression for Language parsing!\n");
				}
			}

			return languages;

		}

		/// <summary>
		/// Stores the result in the aspect field as well as returning it; without input_path, the
		/// field becomes 4/3.
		/// </summary>
		public override string getAspect(string output)
		{
			string arguments = "";
			string aspectstring = "";
			string aspect = "4/3";

			if (input_path != "")
			{
				if (output.Length <=0)
				{
					arguments = " dvd://"+chapter+" -dvd-device \""+input_path+"\" -v -frames 1";
					arguments = getDVDParseArguments();
					output = getCommandOutput(mplayer_path, arguments);
				}

				
				try
				{
					aspectstring = Regex.Match(output, "Movie-Aspect is (\\d+\\.\\d+)\\s*:\\s*1", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value;
					
					// Only a reported 1.78:1 gives 16/9; any other ratio, or no match (which
					// leaves the group empty), gives 4/3.
					if (aspectstring == "1.78")
						aspect = "16/9";
					else
						aspect = "4/3";

					this.aspect = aspect;


					return aspect;

				}
				catch (ArgumentException)
				{
					//Syntax error in the regular expression
					write_logger("Syntax error in the regular expression for Language parsing!\n");
				}
			}

			this.aspect = aspect;
			
			return aspect;

		}

		/// <summary>
		/// Returns the number from the last "there are N titles" line, or 1 when nothing matches or
		/// input_path is empty.
		/// </summary>
		public override int getChapters(string output)
		{
			string arguments = "";
			int titles = 1; 
			
			if (input_path != "")
			{
				if (output.Length <=0)
				{
					arguments = " dvd://"+chapter+" -dvd-device \""+input_path+"\" -v -frames 1";
					arguments = getDVDParseArguments();
					output = getCommandOutput(mplayer_path, arguments);
				}

				
				try
				{
					Regex r = new Regex("there are\\s*(\\d+)\\s*titles", RegexOptions.IgnoreCase | RegexOptions.Singleline);
					for (Match m = r.Match(output); m.Success; m = m.NextMatch())
					{
						// Here we check the Match instance.
						Group g1 = m.Groups[1];
						
						
						titles = Convert.ToInt32(g1.ToString());
						
					}
				}
				catch(ArgumentException)
				{
					//Syntax error in the regular expression
					write_logger("Syntax error in the regular expression for Language parsing!\n");
				}
			}

			return titles;

		}

		/// <summary>
		/// The raw output can be passed to the parsing methods, which then skip their own mplayer
		/// run.
		/// </summary>
		public override string detectDVD()
		{	 
			
			string arguments = getDVDParseArguments();
			string output = getCommandOutput(mplayer_path, arguments);
			
			return output;
		}

		protected override string getDVDCommonArguments()
		{
			string arguments;


			arguments = " dvd://"+chapter+" -dvd-device \""+input_path+"\" ";
			
			return arguments;
		}

		protected override string getDVDParseArguments()
		{
			string arguments;
			arguments = getDVDCommonArguments();
			// Seeks 120 seconds in, decodes 10 frames through cropdetect and discards video and
			// audio; -v makes mplayer print the stream, aspect and title lines that the regexes
			// read.
			arguments += " -v -ss 120 -frames 10 -vf cropdetect -vo null -ao null ";
			return arguments;
		}

		protected override string get_encode_dvd_args(int pass)
		{
			string arguments = getDVDCommonArguments();			
			// Takes the last part of the input path; a path ending in a separator has none, and
			// then a random name is used.
			output_filename = System.IO.Path.GetFileName(input_path);		
			
			if (output_filename == "") 
			{
				output_filename = System.IO.Path.GetRandomFileName();			
			}
			// For input_path "D:\Rips\MOVIE" the output becomes MOVIE.avi inside output_path.
			output_filename += ".avi";

			
			// A new pass log name is drawn only on pass 1, so later passes reuse the name that
			// pass 1 chose.
			if (current_pass == 1)
			{
				get_random_passlog_filename();
			}

			arguments += get_video_args(pass)+ " ";
			arguments += " "+get_audio_args()+" ";
			arguments += " -o \""+output_path+"\\"+output_filename+"\"";
		
			if (passlog_filename != "")
			{
				arguments += " -passlogfile \""+passlog_filename+"\" ";
			}

			return arguments;
		}


		/// <summary>
		/// Returns all problems as concatenated messages, and an empty string means every check
		/// passed. It also changes state: a zero language becomes 1.
		/// </summary>
		public override string verify_inputs()
		{ 
			string errors = "";
			if (a_bitrate == 0)
			{
				errors += "Define Audio Bitrate!\n\n";
			}

			if (v_bitrate == 0)
			{
				errors += "Define Video Bitrate!\n\n";
			}

			if (passes == 0)
			{
				errors += "Define number of passes!\n\n";
			}

			if (current_pass == 0)
			{
				errors += "Define current pass!\n\n";
			}
			
			if (input_path == "")
			{
				errors += "Define INPUT path!\n\n";
			}

			if (output_path == "")
			{
				errors += "Define OUTPUT path!\n\n";
			}
						
			if (aspect == "")
			{
				errors += "Define picture aspect!\n\n";
			}

			if (encoding_type == ENCODE_DVD)
			{
				// Input on a CD-ROM drive is refused.
				if (CD == getDriveType(input_path))
				{
					errors += "The DVD duplicate is forbidden but it's possible when it is on hard drive!\n\n";
				}
				if (language == 0)	
				{
					language = 1;   
				}

				if (chapter == 0)
				{
					errors += "Define DVD chapter!\n\n";
				}
			}

			return errors;
		}



		/// <summary>
		/// Builds the arguments for current_pass, logs the full command and starts mencoder with
		/// its output and error streams redirected into Cprocess_output. Only after Run does it
		/// record encoder_command and raise EncodeStartEvent.
		/// </summary>
		public override void run_encode_DVD()
		{
			string filename, arguments;
			filename = mencoder_path;

			arguments = get_encode_dvd_args(current_pass);

			try
			{ 
				//Clean the console to read from it the new message... 
				console.ClearTextBox();
				write_logger("COMMAND: \n" + filename+arguments+"\n\n");
				
				if (arguments != null && arguments !="")
				{
					ProcessStartInfo p = new ProcessStartInfo();
					//Set executable file path! 
					p.FileName = filename;
					p.Arguments = arguments;
					p.CreateNoWindow = true;
					p.UseShellExecute = false;
					p.RedirectStandardOutput = true;
					p.RedirectStandardError = true;
					p.RedirectStandardInput = false; 

					process_out = new Cprocess_output(p);

					process_out.Run();
					encoder_command = filename + " " + arguments;
					EncodeStartEvent(this, true);
				}
			} 
			
			catch (InvalidOperationException)
			{
				// An InvalidOperationException from anything in the try block is logged with the
				// attempted command and is not rethrown.
				write_logger(filename + arguments + "\n");
			}
		}
	}
}
