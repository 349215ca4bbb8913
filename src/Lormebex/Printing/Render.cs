/*
 * Builds formatted text in a RichTextBox: each appended piece is selected right after appending
 * and given the current font. Write tracks the column and, at a line start, pads with margin
 * spaces; SetMargin takes the current column as the indent until ResetMargin.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lormebex.Printing
{
	// raport pisany do RichTextBox, ktory pokazuje podglad
	public class Render
	{
		public static readonly Font DefaultFont = new Font(FontFamily.GenericSansSerif, 10);
		public static readonly Font DefaultBoldFont = new Font(DefaultFont, FontStyle.Bold);
		public static readonly Font DefaultUnderlineFont = new Font(DefaultFont, FontStyle.Underline);
		public static readonly Font DefaultFontMin = new Font(FontFamily.GenericSansSerif, 8);

		public readonly RichTextBox RichTextBox = new RichTextBox();
		private Font font = DefaultFont;
		private int column;
		private int margin;

		public Render()
		{
			// Mono zachowuje czcionki dopiero gdy kontrolka ma uchwyt
			RichTextBox.CreateControl();
		}

		public void Font(Font font)
		{
			this.font = font;
		}

		public void Write(string text)
		{
			if (column == 0)
				Append(new string(' ', margin));
			Append(text);
			// Counts characters, so after 'A: ' SetMargin indents later lines by three spaces.
			column += text.Length;
		}

		public void NewLine()
		{
			Append("\n");
			column = 0;
		}

		public void SetMargin()
		{
			margin = column;
		}

		public void ResetMargin()
		{
			margin = 0;
		}

		private void Append(string text)
		{
			int start = RichTextBox.TextLength;
			RichTextBox.AppendText(text);
			RichTextBox.Select(start, text.Length);
			RichTextBox.SelectionFont = font;
		}
	}
}
