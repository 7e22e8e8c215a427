using System.Windows.Forms;
namespace Mencoder_GUI
{
	public class CComboBox : ComboBox
	{
		public string getValue()
		{
			if(this.Text != "")
				return this.Text;
			
			// With empty text and no selection there is no value, and an empty string is returned.
			return System.Convert.ToString(this.SelectedItem);
			
		}
	}
}
