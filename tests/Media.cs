using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Mencoder_GUI.Tests
{
	/// <summary>
	/// Input that the tests make for themselves: a short AVI and a DVD-Video folder, written from
	/// images and silence with Debian's mencoder and dvdauthor.
	/// </summary>
	public static class Media
	{
		public static readonly string Dir = Path.Combine(Path.GetTempPath(), "mencoder_gui_tests");
		static string avi, dvd;

		static Media()
		{
			// mencoder.config names mencoder.exe and mplayer.exe relative to the working folder.
			Environment.CurrentDirectory = Application.StartupPath;
			if(Directory.Exists(Dir))
				Directory.Delete(Dir, true);
			Directory.CreateDirectory(Dir);
		}

		public static string Folder(string name)
		{
			return Directory.CreateDirectory(Path.Combine(Dir, name)).FullName;
		}

		public static string Run(string file, string arguments)
		{
			ProcessStartInfo psi = new ProcessStartInfo(file, arguments);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			psi.WorkingDirectory = Dir;
			psi.EnvironmentVariables["VIDEO_FORMAT"] = "PAL";
			using(Process p = Process.Start(psi))
			{
				p.BeginErrorReadLine();
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}

		public static bool HasVideo(string file)
		{
			return File.Exists(file) && Run("mplayer", "-identify -frames 0 -vo null -ao null \"" + file + "\"").Contains("ID_VIDEO_FORMAT=");
		}

		static void Images(string name, int width, int height, int bar)
		{
			for(int i = 1; i <= 6; i++)
			{
				using(Bitmap b = new Bitmap(width, height))
				using(Graphics g = Graphics.FromImage(b))
				{
					g.Clear(Color.Black);
					g.FillRectangle(new SolidBrush(Color.FromArgb(i * 40, 120, 60)), 0, bar, width, height - 2 * bar);
					b.Save(Path.Combine(Dir, name + i + ".png"), ImageFormat.Png);
				}
			}
		}

		static void Wav(string name, int rate, int seconds)
		{
			using(BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(Dir, name))))
			{
				int size = rate * 2 * seconds;
				w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + size);
				w.Write(Encoding.ASCII.GetBytes("WAVEfmt ")); w.Write(16); w.Write((short)1); w.Write((short)1);
				w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
				w.Write(Encoding.ASCII.GetBytes("data")); w.Write(size); w.Write(new byte[size]);
			}
		}

		static void FrameList(string name, string image, int frames)
		{
			StringBuilder list = new StringBuilder();
			for(int i = 0; i < frames; i++)
				list.Append(image + ((i / 25) % 6 + 1) + ".png\n");
			File.WriteAllText(Path.Combine(Dir, name), list.ToString());
		}

		/// <summary>A two second 320x240 AVI with sound.</summary>
		public static string Avi
		{
			get
			{
				if(avi == null)
				{
					Images("small", 320, 240, 0);
					Wav("short.wav", 44100, 2);
					FrameList("small.txt", "small", 50);
					avi = Path.Combine(Folder("input"), "clip.avi");
					Run("mencoder", "mf://@small.txt -mf fps=25:type=png -audiofile short.wav -ovc lavc -lavcopts vcodec=mpeg4 -oac pcm -o \"" + avi + "\"");
				}
				return avi;
			}
		}

		/// <summary>
		/// A DVD-Video folder of one 130 second PAL title, 16:9, letterboxed by 72 lines, with one
		/// English audio track: long enough for the probe's seek to 120 seconds.
		/// </summary>
		public static string Dvd
		{
			get
			{
				if(dvd == null)
				{
					Images("dvd", 720, 576, 72);
					Wav("long.wav", 8000, 131);
					FrameList("dvd.txt", "dvd", 3250);
					Run("mencoder", "mf://@dvd.txt -mf fps=25:type=png -audiofile long.wav -of mpeg -mpegopts format=dvd:tsaf -vf harddup -srate 48000 -af lavcresample=48000 -ovc lavc -lavcopts vcodec=mpeg2video:vrc_buf_size=1835:vrc_maxrate=9800:vbitrate=1000:keyint=15:vstrict=0:aspect=16/9 -oac twolame -ofps 25 -o dvd.mpg");
					dvd = Path.Combine(Dir, "MOVIE");
					Run("dvdauthor", "-o MOVIE -t -a mp2+en dvd.mpg");
					Run("dvdauthor", "-o MOVIE -T");
				}
				return dvd;
			}
		}

		public static readonly List<string> Messages = new List<string>();

		/// <summary>Runs the window's events until done() holds.</summary>
		public static void Pump(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddMinutes(5);
			while(!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Shows the main window in the given mode; while it is open, each message box is answered
		/// with its first button (OK, or Yes) and its text kept in Messages, and a file dialog is
		/// answered with Open.
		/// </summary>
		public static MainForm Start(string mode)
		{
			Messages.Clear();
			MainForm form = new MainForm();
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
			answer.Interval = 100;
			answer.Tick += delegate
			{
				foreach(Form f in new ArrayList(Application.OpenForms))
				{
					foreach(Control c in f.Controls)
						if(f.GetType().Name == "DialogForm" && c.Text == "Open")
							((Button)c).PerformClick();
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					if(text == null)
						continue;
					Messages.Add((string)text.GetValue(f));
					((Button[])f.GetType().GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f))[0].PerformClick();
				}
			};
			answer.Start();
			form.Disposed += delegate { answer.Dispose(); };
			form.Show();
			Application.DoEvents();
			StartTests.Find<RadioButton>(form, mode).Checked = true;
			return form;
		}

		public static CEncode Encoder(MainForm form)
		{
			return (CEncode)Field(form, "encoder");
		}

		public static object Field(object target, string name)
		{
			return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		public static object Call(object target, string method, params object[] arguments)
		{
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, arguments);
		}
	}
}
