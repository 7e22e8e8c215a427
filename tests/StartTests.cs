/*
 * Checks the main window's defaults and that File > Exit disposes it; also holds the Find helper
 * that every test class uses. Parallel test runs are turned off for the assembly, since the tests
 * share the static Media.Messages list, the temporary folder and mencoder.config.
 */
using System.Windows.Forms;
using Mencoder_GUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mencoder_GUI.Tests
{
	public class StartTests
	{
		public static T Find<T>(Control form, string name) where T : Control
		{
			// Searches all nested controls and casts the first match; an absent name throws.
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void MainFormStartsWithDefaults()
		{
			using(MainForm form = new MainForm())
			{
				form.Show();
				Application.DoEvents();
				Assert.Equal("DVD Movie Rip and Burn", form.Text);
				ToolStripMenuItem file = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
				Assert.Equal("File", file.Text);
				Assert.Equal("Exit", file.DropDownItems[0].Text);
				Assert.Equal("Directory", Find<RadioButton>(form, "encode_dir").Text);
				Assert.True(Find<RadioButton>(form, "encode_file").Checked);
				Assert.Equal("DVD", Find<RadioButton>(form, "encode_dvd").Text);
				Assert.Equal("Basic Settings", Find<TabPage>(form, "tabPage1").Text);
				Assert.Equal("Advanced Settings", Find<TabPage>(form, "tabPage2").Text);
				// The normal profile is the default, and it gives video 1200 and audio 160.
				Assert.Equal("normal", Find<Label>(form, "profileNameLabel").Text);
				Assert.Equal("1200", Find<ComboBox>(form, "videoCombo").Text);
				Assert.Equal("160", Find<ComboBox>(form, "audioCombo").Text);
				Assert.Equal("Normal", Find<ComboBox>(form, "mencoderPriority").Text);
				// The form is activated and its events pumped before Exit is clicked.
				form.Activate();
				Application.DoEvents();
				file.DropDownItems[0].PerformClick();
				Application.DoEvents();
				Assert.True(form.IsDisposed);
			}
		}
	}
}
