using System.Windows.Forms;
namespace Mencoder_GUI
{
	public class CComboBox : ComboBox
	{
		public string getValue()
		{
			if(this.Text != "")
				return this.Text;
			
			// With empty text and no selection this throws, since SelectedItem is null.
			return this.SelectedItem.ToString();
			
		}
	}
}
