using System.Runtime.CompilerServices;
using com.amazon.system.drawing;
using com.selvano.common.parser;
using com.selvano.common.parser.styles;

namespace App.Text.Layout
{
	/// <summary>
	/// A run of text; its alignment value holds the measured advance of the text, and its width
	/// holds the line height.
	/// </summary>
	internal class TextBox : LayoutBox
	{
		public readonly StrDescriptor Text = default(StrDescriptor);
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextBox(StrDescriptor text, StyleDescriptor style, int sequenceIndex)
		{
			Text = new StrDescriptor(text);
			SetStyle(style);
			TextProperties props = style._TextProperties;
			SetAlignment(MeasureWidth(Text, props.getFont()));
			SetWidth(props.getHeight());
			SetBaseline(props.getBaselinePosition());
			SetDescent(props.getDescent());
			SetSequenceIndex(sequenceIndex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextBox(int count, StyleDescriptor style)
		{
			char[] spaces = new char[count];
			for (int i = 0; i < count; i++)
			{
				spaces[i] = ' ';
			}
			Text = new StrDescriptor(spaces);
			SetStyle(style);
			TextProperties props = style._TextProperties;
			SetAlignment(props.getFont().getWhitespaceWidth() * count);
			SetWidth(props.getHeight());
			SetBaseline(props.getBaselinePosition());
			SetDescent(props.getDescent());
			SetSequenceIndex(-1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextBox(TextBox source, int maxWidth)
		{
			// Splitting shortens the source text in place, so the source's alignment value is
			// re-measured afterwards.
			Text = SplitToFit(source.Text, maxWidth, source.GetTextProperties().getFont());
			source.SetAlignment(MeasureWidth(source.Text, source.GetTextProperties().getFont()));
			SetStyle(source.GetStyle());
			SetAlignment(MeasureWidth(Text, GetTextProperties().getFont()));
			SetWidth(source.GetWidth());
			SetBaseline(source.GetBaseline());
			SetDescent(source.GetDescent());
			SetSequenceIndex(source.GetSequenceNumber());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StrDescriptor SplitToFit(StrDescriptor text, int maxWidth, Font font)
		{
			int originalLength = text.length();
			while (text.length() > 0 && font.charsWidth(text.content, text.start, text.length()) > maxWidth)
			{
				text.setLength(text.length() - 1);
			}
			if (text.length() < 1)
			{
				text.setLength(1);
			}
			return new StrDescriptor(text.content, text.start + text.length(), originalLength - text.length());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void draw(Graphics g, int x, int y)
		{
			ApplyFont(g);
			// The alignment value, which holds the measured advance, is passed as the last drawing
			// argument.
			g.drawText(Text.content, Text.start, Text.length(), x + GetOffsetX(), y + GetOffsetY(), GetAlignment());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isSelectable()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsText()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int MeasureWidth(StrDescriptor text, Font font)
		{
			return font.charsWidth(text.content, text.start, text.length());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return Text.ToString();
		}
	}
}
