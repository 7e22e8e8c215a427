/*
 * An empty form type that adds no controls or members.
 */
namespace Mencoder_GUI
{
	public class AboutBox : System.Windows.Forms.Form
	{
	}
}
