/*
 * Wraps a string. Each Text assignment increments a static size shared by all instances, and any
 * constructor resets it to zero.
 */
namespace Mencoder_GUI
{
	/// <summary>
	/// Summary description for Cstring.
	/// </summary>
	public class Cstring
	{
		private string text;
		public static int size;
		public Cstring()
		{
			text = "";
			size = 0;
		}

		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
				size++;				
			}
		}

		public override string ToString()
		{
			return text;
		}

	}
}
