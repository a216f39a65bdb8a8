/*
 * Builds measured text runs for line layout, taking height, baseline and descent from the style's
 * text properties and the advance from the font's width of the character range. A box can also be
 * made from a count of spaces, or by splitting an existing box at a width. When splitting,
 * SplitToFit shortens the source range in place and returns the rest, and both advances are then
 * re-measured.
 */
using System.Runtime.CompilerServices;
using com.amazon.system.drawing;
using com.selvano.common.parser;
using com.selvano.common.parser.styles;

namespace App.Text.Layout
{
	/// <summary>
	/// A run of text; its advance is the measured width of the text, and its height
	/// is the line height.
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
			SetAdvance(MeasureWidth(Text, props.getFont()));
			SetHeight(props.getHeight());
			SetBaseline(props.getBaselinePosition());
			SetDescent(props.getDescent());
			SetSequenceIndex(sequenceIndex);
		}

		/// <summary>
		/// Builds a run of count spaces whose advance is whitespace width times count, e.g. 3
		/// spaces of width 4 give 12.
		/// </summary>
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
			SetAdvance(props.getFont().getWhitespaceWidth() * count);
			SetHeight(props.getHeight());
			SetBaseline(props.getBaselinePosition());
			SetDescent(props.getDescent());
			// With an index of -1, GetSequenceIndex and GetSequenceNumber log it as unset.
			SetSequenceIndex(-1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextBox(TextBox source, int maxWidth)
		{
			// Splitting shortens the source text in place, so the source's advance is
			// re-measured afterwards.
			Text = SplitToFit(source.Text, maxWidth, source.GetTextProperties().getFont());
			source.SetAdvance(MeasureWidth(source.Text, source.GetTextProperties().getFont()));
			SetStyle(source.GetStyle());
			// GetTextProperties reads the style, so SetStyle must come first.
			SetAdvance(MeasureWidth(Text, GetTextProperties().getFont()));
			SetHeight(source.GetHeight());
			SetBaseline(source.GetBaseline());
			SetDescent(source.GetDescent());
			// Both pieces of a split share the source's sequence index.
			SetSequenceIndex(source.GetSequenceNumber());
		}

		/// <summary>
		/// Drops one trailing character at a time until the range fits maxWidth, but keeps at least
		/// one even if it overflows. For a length of 10 where 6 characters fit, text keeps 6 and
		/// the returned range starts 6 further on with length 4.
		/// </summary>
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
			// The measured advance is passed as the last drawing argument.
			g.drawText(Text.content, Text.start, Text.length(), x + GetOffsetX(), y + GetOffsetY(), GetAdvance());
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
