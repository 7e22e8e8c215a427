/*
 * Pairs display text with an integer: ToString yields the text for list display, and getValue
 * yields the number.
 */
namespace Mencoder_GUI {
	/// <summary>
	/// Summary description for Combo.
	/// </summary>
	public class Ccombo {

		string text;
		int    value;

		public Ccombo( string text, int value) {
			this.text = text;
			this.value = value;
		}

		public int getValue() {
			return value;
		}

		public override string ToString() {
			return text;
		}
	}
}
