/*
 * Tests that drive MainForm only through its named controls: each sets the input and output text
 * boxes, clicks run_encode and pumps window events until the run has ended. Message boxes are
 * answered by the timer in Media.Start, which records their text in Media.Messages. The tests then
 * check those messages, the encoder_command built by the encoder read from the form's private
 * field, and the files written, which mplayer identifies. File, directory-queue and DVD modes are
 * covered, as are stopping a run and a profile that locks the bitrate.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Mencoder_GUI.Tests
{
	public class EncodeTests
	{
		/// <summary>
		/// Takes the first control of that name anywhere under the form; it throws when none
		/// matches.
		/// </summary>
		static T Find<T>(Control form, string name) where T : Control
		{
			return StartTests.Find<T>(form, name);
		}

		static void Encode(MainForm form, string input, string output)
		{
			Find<TextBox>(form, "inputTextbox").Text = input;
			Find<TextBox>(form, "outputTextbox").Text = output;
			Find<Button>(form, "run_encode").PerformClick();
			// Waits for both a recorded message box and a stopped MEncoder, so assertions never
			// run mid-encode; Pump gives up after five minutes without failing, leaving the
			// asserts to fail.
			Media.Pump(() => Media.Messages.Count > 0 && !Media.Encoder(form).is_mencoderRunning());
		}

		[Fact]
		public void FileEncodeRunsTwoPassesWithOnePasslog()
		{
			string output = Media.Folder("file");
			using(MainForm form = Media.Start("encode_file"))
			{
				// An output folder that cannot be made is an error message, and nothing runs.
				Encode(form, Media.Avi, Path.Combine(Media.Avi, "out"));
				// Only the one error message is recorded, and an empty encoder_command shows that
				// no command was ever built.
				Assert.Single(Media.Messages);
				Assert.Equal("", Media.Encoder(form).encoder_command);
				Media.Messages.Clear();
				// With two passes, encoder_command holds the last pass, hence vpass=2 in the check
				// below.
				Find<NumericUpDown>(form, "passes").Value = 2;
				Encode(form, Media.Avi, output);
				Assert.Equal(new[] { "Encoding Finished Sucessfully!" }, Media.Messages);
				string command = Media.Encoder(form).encoder_command;
				Assert.Contains("-ovc lavc -lavcopts vcodec=mpeg4:vbitrate=1200:aspect=16/9:vpass=2", command);
				Assert.Contains("-oac mp3lame -lameopts cbr:br=160", command);
				// The output file takes the input's name, clip.avi, inside the output folder.
				Assert.Contains("\\clip.avi\"", command);
			}
			Assert.True(Media.HasVideo(Path.Combine(output, "clip.avi")));
			// No passlog_ file is left in the output folder after both passes.
			Assert.Empty(Directory.GetFiles(output, "passlog_*"));
		}

		[Fact]
		public void FileEncodeCropsWhatMPlayerDetectsAndCopiesAudio()
		{
			string output = Media.Folder("crop");
			using(MainForm form = Media.Start("encode_file"))
			{
				Find<CheckBox>(form, "cropVideo").Checked = true;
				Find<ComboBox>(form, "audioCombo").Text = "Copy";
				Encode(form, Path.Combine(Media.Dvd, "VIDEO_TS", "VTS_01_1.VOB"), output);
				// The DVD frames have 72 black lines at top and bottom of 576, so the detected
				// crop keeps 720 by 576 - 2*72 = 432 lines, starting at x 0 and y 72.
				Assert.EndsWith("-vf crop=720:432:0:72", Media.Encoder(form).encoder_command);
				Assert.Contains(" -oac copy ", Media.Encoder(form).encoder_command);
			}
			string info = Media.Run("mplayer", "-identify -frames 0 -vo null -ao null \"" + Path.Combine(output, "VTS_01_1.VOB") + "\"");
			// Reading the written VOB back confirms that the crop reached the file and not just
			// the command.
			Assert.Contains("ID_VIDEO_HEIGHT=432", info);
		}

		[Fact]
		public void DirectoryEncodesEachQueuedFile()
		{
			string output = Media.Folder("queue");
			string second = Path.Combine(Media.Folder("input2"), "other.avi");
			File.Copy(Media.Avi, second, true);
			using(MainForm form = Media.Start("encode_file"))
			{
				// Add Items chooses files for the queue only in directory mode.
				((OpenFileDialog)Media.Field(form, "inputFileDialog")).FileName = second;
				// Still in file mode here, so this click puts nothing in the list; the same click
				// after switching adds the dialog's file.
				Find<Button>(form, "dirListAdd").PerformClick();
				Find<RadioButton>(form, "encode_dir").Checked = true;
				dirEncoder queue = (dirEncoder)Media.Encoder(form);
				queue.pushFile(Media.Avi);
				Find<Button>(form, "dirListAdd").PerformClick();
				queue.pushFile("dropped.avi");
				ListBox files = Find<ListBox>(form, "filesList");
				// The queue now holds Avi, second and dropped.avi in that order; index 2 is the
				// dropped one removed next.
				files.SetSelected(2, true);
				Find<Button>(form, "dirListRemove").PerformClick();
				Assert.Equal(new object[] { Media.Avi, second }, files.Items.Cast<object>());
				// Directory mode needs no input path, so it is left empty.
				Encode(form, "", output);
				Assert.Equal(new[] { "Encoding Finished!" }, Media.Messages);
				// Each file leaves the list as it is encoded, so the list is empty at the end.
				Assert.Empty(files.Items);
			}
			Assert.True(Media.HasVideo(Path.Combine(output, "clip.avi")));
			Assert.True(Media.HasVideo(Path.Combine(output, "other.avi")));
		}

		[Fact]
		public void DvdFolderEncodesIntoAviNamedAfterIt()
		{
			string output = Media.Folder("dvd");
			using(MainForm form = Media.Start("encode_dvd"))
			{
				Encode(form, Media.Dvd, output);
				Assert.Equal(new[] { "Encoding Finished Sucessfully!" }, Media.Messages);
				Assert.StartsWith("mencoder.exe  dvd://1 -dvd-device \"" + Media.Dvd + "\"", Media.Encoder(form).encoder_command);
			}
			Assert.True(Media.HasVideo(Path.Combine(output, "MOVIE.avi")));
		}

		[Fact]
		public void StopEndsMEncoderAndDeletesTheIncompleteFile()
		{
			string output = Media.Folder("stop");
			using(MainForm form = Media.Start("encode_dvd"))
			{
				Find<TextBox>(form, "inputTextbox").Text = Media.Dvd;
				Find<TextBox>(form, "outputTextbox").Text = output;
				// Encode is not used, since this test must act while MEncoder is still running.
				Find<Button>(form, "run_encode").PerformClick();
				CEncode encoder = Media.Encoder(form);
				// An output file on disk shows that MEncoder has begun writing.
				Media.Pump(() => File.Exists(Path.Combine(output, "MOVIE.avi")));
				Assert.True(encoder.is_mencoderRunning());
				Find<Button>(form, "stop_encode").PerformClick();
				Media.Pump(() => Media.Messages.Count == 2);
				// The first button answers Yes to the delete prompt, and then the finish message
				// follows.
				Assert.Equal(new[] { "Output file is not complete. Delete incomplete file?", "Encoding Finished!" }, Media.Messages);
				Assert.False(encoder.is_mencoderRunning());
			}
			Assert.Empty(Directory.GetFiles(output));
		}

		[Fact]
		public void ProfileWithFixedBitrateLocksTheBitrate()
		{
			using(MainForm form = Media.Start("encode_file"))
			{
				ComboBox profiles = Find<ComboBox>(form, "profileCombo");
				// tab_Enter is invoked through reflection to load the profile names from
				// mencoder.config.
				Media.Call(form, "tab_Enter", form, System.EventArgs.Empty);
				Assert.Equal(new object[] { "high", "normal" }, profiles.Items.Cast<object>().Select(p => p.ToString()));
				profiles.Text = "high";
				ComboBox video = Find<ComboBox>(form, "videoCombo");
				Assert.Equal("high", Find<Label>(form, "profileNameLabel").Text);
				Assert.Equal("2000", video.Text);
				// A profile with a fixed bitrate fills in its own value and disables the video
				// combo; getParam then returns that profile's video arguments.
				Assert.False(video.Enabled);
				Assert.Equal("-ovc lavc -lavcopts vcodec=mpeg4:vbitrate=2000", Media.Encoder(form).getParam());
				profiles.Text = "normal";
				Assert.True(video.Enabled);
			}
		}
	}
}
