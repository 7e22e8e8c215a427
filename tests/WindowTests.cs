/*
 * Tests of the secondary windows and side effects: the Settings profile editor and its writes to
 * mencoder.config, DVD detection, the console and command windows, the tray icon and audio
 * extraction. Tests that write the config run inside KeepConfig, which puts the file's earlier
 * text back even when an assertion throws.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Mencoder_GUI.Tests
{
	public class WindowTests
	{
		/// <summary>
		/// Media sets the working folder to StartupPath, so this is the config file the program
		/// reads.
		/// </summary>
		static readonly string config = Path.Combine(Application.StartupPath, "mencoder.config");

		static T Find<T>(Control form, string name) where T : Control
		{
			return StartTests.Find<T>(form, name);
		}

		static ToolStripItemCollection Options(MainForm form)
		{
			// Items of the second top-level menu: index 0 opens Settings, 1 the console and 2 the
			// command window.
			return ((ToolStripMenuItem)form.MainMenuStrip.Items[1]).DropDownItems;
		}

		static string[] Names(ComboBox list)
		{
			return list.Items.Cast<object>().Select(item => item.ToString()).ToArray();
		}

		static void KeepConfig(Action test)
		{
			string saved = File.ReadAllText(config);
			try
			{
				test();
			}
			finally
			{
				// Restores the text in finally, so a failed test still leaves the config as it
				// was.
				File.WriteAllText(config, saved);
			}
		}

		[Fact]
		public void SettingsSavesAndDeletesProfiles()
		{
			KeepConfig(() =>
			{
				using(MainForm form = Media.Start("encode_file"))
				{
					Options(form)[0].PerformClick();
					// The Settings window is the form's private field, read here after the menu
					// item shows it.
					Settings settings = (Settings)Media.Field(form, "settings");
					Application.DoEvents();
					Assert.True(settings.Visible);
					ComboBox profile = Find<ComboBox>(settings, "profileCombo");
					profile.Text = "fast";
					Find<RichTextBox>(settings, "videoParamsTextbox").Text = "-ovc lavc -lavcopts vcodec=mpeg4:vbitrate=800";
					Find<RichTextBox>(settings, "audioParamsTextbox").Text = "-oac mp3lame -lameopts cbr";
					Find<Button>(settings, "saveConfig").PerformClick();
					// Saving writes a profile element with the name typed in the combo.
					Assert.Contains("<profile id=\"fast\">", File.ReadAllText(config));
					Assert.Equal(new[] { "fast", "high", "normal" }, Names(profile));
					// The main form's profile list refreshes only when tab_Enter runs.
					Media.Call(form, "tab_Enter", form, EventArgs.Empty);
					Assert.Equal(new[] { "fast", "high", "normal" }, Names(Find<ComboBox>(form, "profileCombo")));
					profile.Text = "fast";
					Find<Button>(settings, "deleteButton").PerformClick();
					// Delete removes the profile from both the file and the list.
					Assert.DoesNotContain("fast", File.ReadAllText(config));
					Assert.Equal(new[] { "high", "normal" }, Names(profile));
					Find<Button>(settings, "setConfig").PerformClick();
					Assert.False(settings.Visible);
				}
			});
		}

		[Fact]
		public void MEncoderPathChoiceLeavesTheMPlayerPath()
		{
			KeepConfig(() =>
			{
				using(MainForm form = Media.Start("encode_file"))
				{
					Settings settings = (Settings)Media.Field(form, "settings");
					string chosen = Path.Combine(Application.StartupPath, "mencoder.exe");
					((OpenFileDialog)Media.Field(settings, "openFileDialog1")).FileName = chosen;
					// The handler is called with null sender and arguments; while its dialog is
					// open, the timer from Media.Start clicks Open.
					Media.Call(settings, "mencoder_textbox_MouseClick", null, null);
					string text = File.ReadAllText(config);
					Assert.Contains("<mencoder_path>" + chosen + "</mencoder_path>", text);
					// Only the MEncoder path is written; the MPlayer path keeps its relative
					// value.
					Assert.Contains("<mplayer_path>mplayer.exe</mplayer_path>", text);
				}
			});
		}

		[Fact]
		public void DetectDvdFillsLanguagesAspectChaptersAndCrop()
		{
			using(MainForm form = Media.Start("encode_dvd"))
			{
				Find<TextBox>(form, "inputTextbox").Text = Media.Dvd;
				Find<TextBox>(form, "aspect").Text = "4/3";
				Find<Button>(form, "detectDVD").PerformClick();
				ComboBox languages = Find<ComboBox>(form, "langCombo");
				Assert.Equal(new[] { "en mpeg1 (stereo)" }, Names(languages));
				// The single audio track is listed by language, codec and channels, with value 0.
				Assert.Equal(0, ((Ccombo)languages.Items[0]).getValue());
				// Detection overwrites the typed 4/3 with the disc's 16/9 aspect.
				Assert.Equal("16/9", Find<TextBox>(form, "aspect").Text);
				Assert.Equal(1, Find<NumericUpDown>(form, "chapters").Maximum);
				// Detection also stores the same crop that the encode test finds.
				Assert.Equal("-vf crop=720:432:0:72", Media.Encoder(form).cropdetect);
			}
		}

		[Fact]
		public void ConsoleReplacesTheStatusLineAndCommandWindowShowsTheCommand()
		{
			string output = Media.Folder("console");
			using(MainForm form = Media.Start("encode_dvd"))
			{
				// Before any run, the command window item only shows "Run Encoder first!".
				Options(form)[2].PerformClick();
				Media.Pump(() => Media.Messages.Count == 1);
				Assert.Equal("Run Encoder first!", Media.Messages[0]);
				Find<TextBox>(form, "inputTextbox").Text = Media.Dvd;
				Find<TextBox>(form, "outputTextbox").Text = output;
				Find<Button>(form, "run_encode").PerformClick();
				Media.Pump(() => Media.Messages.Count == 2);
				ConsoleForm console = (ConsoleForm)Media.Field(form, "console");
				string log = Find<TextBox>(console, "textBox").Text;
				Assert.StartsWith("COMMAND: \n", log);
				// Only two lines start with "Pos:", so each progress update replaces the previous
				// status line rather than adding one.
				Assert.Equal(2, log.Split('\n').Count(line => line.StartsWith("Pos:")));
				Options(form)[2].PerformClick();
				ConsoleForm command = (ConsoleForm)Media.Field(form, "command_window");
				Assert.True(command.Visible);
				// The command window shows the exact encoder_command of the last run.
				Assert.Equal(Media.Encoder(form).encoder_command, Find<TextBox>(command, "textBox").Text);
				console.Close();
				Options(form)[1].PerformClick();
				// Once the console is closed, the console menu item builds a new ConsoleForm
				// rather than reusing the closed one.
				ConsoleForm rebuilt = (ConsoleForm)Media.Field(form, "console");
				Assert.NotSame(console, rebuilt);
				Assert.True(rebuilt.Visible);
			}
		}

		[Fact]
		public void MinimizeGoesToTheTrayAndItsMenuRestoresAndExits()
		{
			using(MainForm form = Media.Start("encode_file"))
			{
				form.WindowState = FormWindowState.Minimized;
				Media.Pump(() => !form.Visible);
				NotifyIcon tray = (NotifyIcon)Media.Field(form, "notifyIcon");
				Assert.False(form.Visible);
				Assert.True(tray.Visible);
				using(MemoryStream own = new MemoryStream(), shown = new MemoryStream())
				{
					form.Icon.Save(own);
					tray.Icon.Save(shown);
					// The tray shows the form's own icon, compared by its saved bytes.
					Assert.Equal(own.ToArray(), shown.ToArray());
				}
				ContextMenuStrip menu = (ContextMenuStrip)Media.Field(form, "popupMenu");
				Assert.Same(menu, tray.ContextMenuStrip);
				// Mono 6.8 keeps Visible false after the Restore item, though X shows the window.
				menu.Items[0].PerformClick();
				// xwininfo asks the X server whether the window with this handle is mapped.
				Func<bool> onScreen = () => Media.Run("xwininfo", "-id " + form.Handle).Contains("IsViewable");
				Media.Pump(() => !tray.Visible && onScreen());
				Assert.True(onScreen());
				Assert.Equal(FormWindowState.Normal, form.WindowState);
				Assert.False(tray.Visible);
				// Exit disposes the icon with the form; Mono's finalizer of a live icon fails at exit.
				bool iconDisposed = false;
				tray.Disposed += delegate { iconDisposed = true; };
				menu.Items[1].PerformClick();
				// Exit from the tray menu disposes the form.
				Media.Pump(() => form.IsDisposed);
				Assert.True(form.IsDisposed);
				Assert.True(iconDisposed);
			}
		}

		[Fact]
		public void ExtractAudioDumpsTheChaptersSound()
		{
			// The dump is written to the working folder; it is deleted first so that only a new
			// file counts.
			string dump = Path.Combine(Environment.CurrentDirectory, "stream.dump");
			File.Delete(dump);
			using(MainForm form = Media.Start("encode_dvd"))
			{
				Find<TextBox>(form, "inputTextbox").Text = Media.Dvd;
				Find<TextBox>(form, "aspect").Text = "4/3";
				Find<Button>(form, "audioExtrBtn").PerformClick();
			}
			// The form is already disposed, so the wait lasts until the dump exists and no mplayer
			// process is left.
			Media.Pump(() => File.Exists(dump) && System.Diagnostics.Process.GetProcessesByName("mplayer").Length == 0);
			// The dump is MPEG audio, matching the DVD's mp2 track.
			Assert.Contains("ID_AUDIO_CODEC=mpg123", Media.Run("mplayer", "-identify -frames 0 -vo null -ao null -demuxer audio \"" + dump + "\""));
		}
	}
}
