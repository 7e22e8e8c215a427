using System;
using System.Windows.Forms;

namespace Mencoder_GUI
{
	/// <summary>
	/// Log window: a read-only multiline text box that MEncoder's output and the encoder command
	/// are written to.
	/// </summary>
	public class ConsoleForm : System.Windows.Forms.Form
	{
		public delegate void FormCloseEventHandler(object sender);
		public event FormCloseEventHandler OnFormClose;

		private System.Windows.Forms.TextBox textBox;
		// Length of the text before the latest AppendTextBox, so UndoTextBox can take it back.
		private int last_length;

		public ConsoleForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox.TabIndex = 0;
			// 
			// ConsoleForm
			// 
			this.ClientSize = new System.Drawing.Size(600, 300);
			this.Controls.Add(this.textBox);
			this.Name = "ConsoleForm";
			this.Text = "Console";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConsoleForm_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void ConsoleForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(OnFormClose != null)
				OnFormClose(this);
		}

		public void AppendTextBox(string text)
		{
			last_length = textBox.TextLength;
			textBox.AppendText(text);
		}

		public void ClearTextBox()
		{
			last_length = 0;
			textBox.Clear();
		}

		public void UndoTextBox()
		{
			textBox.Text = textBox.Text.Substring(0, Math.Min(last_length, textBox.TextLength));
		}
	}
}
