/*
 * Holds the settings of one mencoder or mplayer job in public fields, turns them into command-line
 * arguments, and starts and polls the external process. Settings come from the form and from a
 * Cconfiguration profile. read_config loads that profile, and reread_configuration refreshes it
 * when the configuration raises its change event. Subclasses override the virtual hooks (input
 * checks, DVD parsing, run_encode_file, run_encode_DVD) and build their argument lines from
 * get_video_args and get_audio_args. Once a run has started, the caller polls read_process_output,
 * which reads the Cprocess_output buffer, logs to the console form and returns a percentage; it
 * returns 100 and raises the finish event after the process has exited.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Collections;


namespace Mencoder_GUI
{
	public class CEncode
	{

		private const int ERROR_FILE_NOT_FOUND=2;
		private const int ERROR_ACCESS_DENIED=5;
		
		/// <summary>
		/// Values for encoding_type; here only ENCODE_DVD changes the arguments built, through the
		/// audio track selection and the dumpaudio source.
		/// </summary>
		protected const int ENCODE_FILE=0;
		protected const int ENCODE_DIR=1;
		protected const int ENCODE_DVD=2;
		
		public int		encoding_type;
		public string	input_path;
		public string	output_path;
		public string	output_filename;
		/// <summary>
		/// Bitrates are compared against the MainForm sentinels for copy and none; any other value
		/// is written into the arguments as the bitrate.
		/// </summary>
		public int		v_bitrate;
		public int		a_bitrate;
		/// <summary>
		/// With passes equal to 2, ':vpass=&lt;pass&gt;' is added to the video options;
		/// current_pass selects which pass a subclass runs.
		/// </summary>
		public int		passes;
		public int		current_pass;
		public int		chapter;
		public string	aspect;
		public int		language;
		public string	scale;
		public string	passlog_filename;
		public string	encoder_command;
		/// <summary>
		/// A '-vf crop=w:h:x:y' fragment that is appended to the video arguments only when it
		/// contains that pattern.
		/// </summary>
		public string	cropdetect;
		public bool		doCrop;
		public int 		mencoder_priority;
		
		protected string mplayer_path;
		protected string mencoder_path;
		protected string videoOptions;
		protected string audioOptions;
		
		/// <summary>
		/// Counts the progress lines logged during a run; it is static, so all instances share it,
		/// and it is reset to 0 when the process ends.
		/// </summary>
		protected static int	encoded;
		protected ConsoleForm	console;
		public Cconfiguration	config;
		/// <summary>
		/// Set by a subclass when it starts a process; the stop, return-code and running wrappers
		/// catch the exception raised while it is still unset.
		/// </summary>
		protected Cprocess_output process_out;
			
		public delegate void	MencoderStartEventHandler(object sender, bool action, string calledBy);
		public event			MencoderStartEventHandler OnMencoderStart;

		public delegate void MplayerStartEventHandler(object sender, bool action, string calledBy);
		public event MplayerStartEventHandler OnPlayerStart;
		public bool reindex_avi; 
		public delegate void 	MyEncodeFinishEventHandler(object sender);
		public event 			MyEncodeFinishEventHandler OnEncodeFinishEvent;
		public string encode_fps;
		public string encode_pos;

		public CEncode()
		{
			passlog_filename="";
			output_filename="dvd.avi";
			a_bitrate=0;
			v_bitrate=0;
			passes = 0;
			current_pass=0;
			language=0;
			chapter=0;
			input_path=output_path=aspect="";
			config= new Cconfiguration();
			encoder_command="";
			videoOptions=audioOptions="";
			encode_fps=encode_pos="";
			doCrop = false;
			encoded=0;

			// Subscribing here keeps the tool paths and option strings in step with later
			// configuration changes.
			config.OnConfigChangeEvent += new Cconfiguration.ConfiguratonChangedEventHandler(reread_configuration);
		}
		
		protected void  EncodeFinishEvent(object sender)
		{
			if (OnEncodeFinishEvent!=null)
				OnEncodeFinishEvent(sender);
		}		
		
		protected void EncodeStartEvent(object sender, bool action )
		{
			if(OnMencoderStart!=null)
				OnMencoderStart(sender,action, "event");
		}

		private void reread_configuration(object sender)
		{
			mencoder_path = config.mencoder_path;
			mplayer_path = config.mplayer_path;
			videoOptions = config.video_options;
			audioOptions = config.audio_options;
			
		}
		
		/// <summary>
		/// Call setLogger first, so that both the configuration and write_logger have a console to
		/// write to.
		/// </summary>
		public void read_config(string profile)
		{
			config.setLogger(console);
			config.read_xml_configuration(profile);
			videoOptions = config.video_options;
			audioOptions = config.audio_options;
			
			mencoder_path = config.mencoder_path;
			mplayer_path = config.mplayer_path;
		}
		
		public void setLogger(ConsoleForm logger)
		{
			console=logger;
		}

		public void logParams()
		{
			write_logger("Audio bitrate:"+a_bitrate+"\n");
			write_logger("Video bitrate:"+v_bitrate+"\n");
			write_logger("Encoding:"+encoding_type+"\n");
			write_logger("Chapter:"+chapter+"\n");
			write_logger("Input:"+input_path+"\n");
			write_logger("Output:"+output_path+"\n");
			write_logger("Language:"+language+"\n");
			write_logger("Passes:"+passes+"\n");
			write_logger("Current Pass:"+current_pass+"\n");
			write_logger("Passlog filename:"+passlog_filename+"\n");
			write_logger("Aspect:"+aspect+"\n");
			write_logger("Scale:"+scale+"\n");
			write_logger(config.mencoder_path+"\n");
		}
		
		public string getParam()
		{
			return videoOptions;
		}
		
		
		public void write_logger(string message)
		{
			// A closed console form throws ObjectDisposedException, which is ignored; a console
			// that was never set still throws.
			try
			{
				console.AppendTextBox(message);
			}
			catch(ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// These defaults describe a plain file: no DVD, no language list and one chapter.
		/// Subclasses can override them.
		/// </summary>
		public virtual string detectDVD()
		{
			return "";	
		}
		
		public virtual ArrayList getLanguages(string output)
		{
			ArrayList al = new ArrayList();
			return al;
		}
		
		public virtual string getAspect(string output)
		{
			return "";
		}
		
		public virtual int getChapters(string output)
		{
			return 1;
		}
		
		/// <summary>
		/// Takes the first crop suggestion from mplayer's cropdetect output. For example, '... -vf
		/// crop=720:432:0:72 ...' yields '-vf crop=720:432:0:72'. It returns an empty string when
		/// there is no input path or no match.
		/// </summary>
		public string getVideoCrop(string output)
		{
			/* Determine video crop if there is an input file */
			if(input_path != "")
			{
				try
				{
					string crop = Regex.Match(output, "(-vf crop=\\d+:\\d+:\\d+:\\d+)",
						RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value;
					if(crop != null && crop != "")
					{
						return crop;
					}
				}
				catch(ArgumentException)
				{
					write_logger("Syntax error in the regular expression for Language parsing!\n");
				}
			}
			return "";
			
		}
		
		protected virtual string getDVDCommonArguments()
		{
			return "";
			
		}

		protected virtual string getDVDParseArguments()
		{
			return "";
			
		}		
		
		public virtual string verify_inputs()
		{
			return "";
		}
		
		protected virtual string get_encode_dvd_args(int pass)
		{
			return "";
		}
	
		public virtual void run_encode_DVD()
		{
			
		}
	
		public virtual void run_encode_file()
		{
			
		}
		
		/// <summary>
		/// Runs a command to completion and returns its standard output. Standard error is drained
		/// asynchronously and standard output is read to the end before WaitForExit, so neither
		/// pipe fills and blocks the child. A failure is logged and gives an empty string.
		/// </summary>
		public string getCommandOutput(string command, string arguments)
		{
			string result="";
			try
			{
				Process run = new Process();
				run.StartInfo.FileName=command;
				run.StartInfo.Arguments = arguments;
				run.StartInfo.CreateNoWindow=true;
				run.StartInfo.UseShellExecute=false;
				run.StartInfo.RedirectStandardOutput = true;
				run.StartInfo.RedirectStandardError = true;
				run.StartInfo.RedirectStandardInput = true;

				run.Start();
				run.BeginErrorReadLine();
				result = run.StandardOutput.ReadToEnd();
				run.WaitForExit();
				run.Close();

				return result;
			}
			catch(AccessViolationException)
			{
				write_logger("Access Violation\n");
			}		
			catch(SystemException se)
			{
				write_logger("Exception "+se.Message+" occured in "+se.Source+"\n");
				write_logger("Command "+command+"\n");
			}
		
			return "";

		}
		
		protected string get_audio_args()
		{	
			string args="";

			if(encoding_type == ENCODE_DVD)
				args=" -aid "+language;

			// Order matters. The none and copy sentinels are checked first. None replaces the DVD
			// '-aid' selection, while copy keeps it: DVD language 1 with copy gives ' -aid 1 -oac
			// copy '. In every other case the profile options replace args, with ':br=<a_bitrate>
			// ' appended only when the profile carries no bitrate of its own.
			if(a_bitrate == MainForm.NONE_RATE_VALUE)
				args=" -nosound";

			else if(a_bitrate == MainForm.COPY_BIT_RATE_VALUE)
				args+=" -oac copy ";

			else if(config.isAudioDefinedInVideo())
				args="";

			else if(config.parseAudioBitrate() != "")
				args=audioOptions;
			else
				args=audioOptions+":br="+a_bitrate+" ";
			return args;
		}
		
		protected string get_video_args(int pass)
		{
			string args="";
			// Trimming writes back to the field itself.
			aspect=aspect.Trim();

			// Any pass number other than 1 or 2 is treated as pass 1.
			if(pass != 1 && pass!=2)
				pass=1;

			if(v_bitrate == MainForm.COPY_BIT_RATE_VALUE)
				args+=" -ovc copy ";
			else
			{
				// A bitrate inside the profile options takes precedence over v_bitrate. Example:
				// v_bitrate 1200, aspect '16/9' and two passes, on pass 2, give '
				// <options>:vbitrate=1200:aspect=16/9:vpass=2 '.
				if(config.parseVideoBitrate() != "")
					args = args + " " + videoOptions.Trim()+":aspect="+aspect;
				else
					args = args + " " + videoOptions.Trim()+":vbitrate="+v_bitrate+":aspect="+aspect;
				

				
				/* two passes */
				if(passes == 2)
					args+=":vpass="+pass+" ";
				
				/* scale must be in "x:y" format */
				
				if(scale != null && Regex.IsMatch(scale, @"^\d+:\d+$"))
				{
					// For example, scale '640:480' gives ' -vf scale=640:480 '; a value such as
					// '640x480' is dropped.
					args = args + " -vf scale=" + scale +" ";
				}
				
				// The pattern is not anchored, so any string that contains a crop fragment passes
				// and is appended whole.
				if(cropdetect != null && Regex.IsMatch(cropdetect, @"\s*-vf crop=\d+:\d+:\d+:\d+\s*"))
				{
					args = args + " " + cropdetect+" ";
				}
				
			}

			// The -idx switch depends on neither branch; it is added only when reindexing was
			// asked for and both streams are copied.
			if(reindex_avi && is_reindex_possible())
				args+=" -idx ";
			
			return args;
		}
		
		/// <summary>
		/// Returns capture group 1, or an empty string when the pattern does not match, so callers
		/// put the wanted part in the first group.
		/// </summary>
		public string parse_regexp_substring(string mencoder_output_line, string regexp)
		{
			Match regexp_match=Regex.Match(mencoder_output_line, regexp, RegexOptions.IgnoreCase);
			if(regexp_match.Success)
				return regexp_match.Groups[1].Value;

			return "";
		}


		/// <summary>
		/// Polled repeatedly during a run. It returns the percentage from the latest status line, 0
		/// when the buffer holds none, and 100 once the process has exited.
		/// </summary>
		public int read_process_output()
		{
			string outreader=null;
			string errorreader=null;
			string percent=null;

			int returnvalue=0;
			
			if(process_out.processRunning())
			{
				outreader=process_out.StandardOut;
			}

			// mencoder process is running...
			if(outreader!=null && outreader.Trim()!="")
			{
				// frames per seconds Hopefully almost accurate
				encode_fps=parse_regexp_substring(outreader, @"(\d+([\.,]?\d+)?\s*fps)");
				// amount of minutes / or seconds encoded...
				encode_pos=parse_regexp_substring(outreader, @"pos:\s*(\d+([\.,]?\d+)?\s*s)");

				// determine percentage of completed encoded information...
				percent=Regex.Match(outreader, @"pos:\s*\S+\s*\S+\s*\(\s*(-?\d+([\.,]?\d+)?)\s*%\s*\)",RegexOptions.IgnoreCase).Groups[1].Value;
				
				// Example: 'Pos: 12.3s 300f ( 5%) 25.1fps' sets encode_pos to '12.3s' and
				// encode_fps to '25.1fps', and the percentage capture is '5', so 5 is returned.
				if(percent != null && percent != "")
				{				
					// The first progress line is logged with a trailing newline; each later one is
					// written after console.UndoTextBox, without that extra newline.
					encoded++;
					// Truncation means '99.9' reports 99; a return of 100 comes from process exit.
					returnvalue=(int)(Math.Truncate(Convert.ToDecimal(percent)));
						if(encoded==1)
						{
							write_logger(outreader);
							write_logger("\n");						
						}
						else
						{
							console.UndoTextBox();
							write_logger(outreader);
						}
				}
				else
				{
					write_logger(outreader);
				}
				if(errorreader!=null && errorreader.Trim()!="")
					write_logger(errorreader);
			}

			//no process running anymore...
			if(!process_out.processRunning())
			{
				// On every poll after the process exits, the shared counter is reset and the
				// finish event fires; 100 is returned whatever the exit code.
				encoded=0;
				EncodeFinishEvent(this);
				return 100;
			}

			return returnvalue;
		}

		public bool stop_mencoder()
		{
			try
			{
				// Catching every exception, including the one from an unset process_out, makes the
				// fallback false here; the next wrapper falls back to -999.
				return process_out.stop_process();
			}catch{}
			return false;
		}

		public int get_mencoder_return_code()
		{
			try
			{
				return process_out.get_process_return_code();
			}catch{}
			return -999;
		}
		public bool is_mencoderRunning()
		{
			try
			{
				return process_out.processRunning();
			} catch{}
			return false;
		}
		
		protected void get_random_passlog_filename()
		{
			Thread.Sleep(1);
			Random my_random=new Random();
			// Puts the two-pass log in the output folder under a random number, for example
			// 'D:\out\passlog_123456.log'.
			passlog_filename=output_path+"\\passlog_"+my_random.Next()+".log";
		}

		public string get_filename(string filepath)
		{	
			// 'C:\v\movie.avi' gives 'movie.avi'; a path with no slash or backslash gives an empty
			// string.
			return Regex.Match(filepath, @"(/|\\)([^/\\]+)$").Groups[2].Value;
		}
		
		public string get_last_dirname(string filepath)
		{
			// 'C:\v\movie.avi' gives 'v', the folder name just before the last component.
			return Regex.Match(filepath, @"([^\\/]+)(\\|/)[^\\/]+?$").Groups[1].Value;
			
		}
				
		public void remove_passlog_file()
		{
			try
			{
				if(File.Exists(passlog_filename))
				{
					File.Delete(passlog_filename);
				}

			}
			catch(SystemException){}
			catch(Exception){}
		}
		
		public void remove_incomplete_video_file()
		{
			try
			{
				// The same output path and file name that the file encoder passes to -o.
				if(File.Exists(output_path+"\\"+output_filename))
				{
					File.Delete(output_path+"\\"+output_filename);
				}
			}
			catch(SystemException){}
			catch(Exception){}
		}
		
		public ProcessPriorityClass getTranslatedProcessPriority()
		{
			switch (mencoder_priority)
			{
				case MainForm.PRIORITY_IDLE:
					return ProcessPriorityClass.Idle;
				case MainForm.PRIORITY_BELOW_NORMAL:
					return ProcessPriorityClass.BelowNormal;
				case MainForm.PRIORITY_NORMAL:
					return ProcessPriorityClass.Normal;
				case MainForm.PRIORITY_ABOVE_NORMAL:
					return ProcessPriorityClass.AboveNormal;
				// Any unknown value maps to Normal.
				default:
					return ProcessPriorityClass.Normal;
			}
		}
		
		public void setProcessPriority(ProcessPriorityClass priority)
		{
			process_out.setProcessPriority(priority);
		}
		
		public void runDumpAudioCommand()
		{
			string cmd_args;
			if(encoding_type == ENCODE_DVD)
				cmd_args=" -dumpaudio  dvd://"+chapter+" -dvd-device \""+input_path+"\"";
			else
				cmd_args=" -dumpaudio \""+input_path+"\"";
			
			ProcessStartInfo psi = new ProcessStartInfo();
			psi.FileName=mplayer_path;
			psi.Arguments = cmd_args;
			psi.CreateNoWindow = true;
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardInput = false;
			Process myprocess = new Process();
			myprocess.StartInfo = psi;
			myprocess.Start();
			// Returns without waiting for the process; its standard output is read asynchronously.
			myprocess.BeginOutputReadLine();
		}
		
		public bool is_reindex_possible()
		{
			//remember: if v_bitrate and a_bitrate are -999 then reindex function is possible to be used 
			if(v_bitrate == MainForm.COPY_BIT_RATE_VALUE && a_bitrate == MainForm.COPY_BIT_RATE_VALUE)
				return true;
			return false;
		}
	}

}
