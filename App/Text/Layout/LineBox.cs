using System.Runtime.CompilerServices;
using com.selvano.common.parser.styles;
using com.selvano.common.log;
using com.selvano.common.parser;

namespace App.Text.Layout
{
	/// <summary>
	/// Box for a non-text item whose meaning depends on BoxKind; always reports a hard break.
	/// </summary>
	internal class LineBox : LayoutBox
	{
		public int BoxKind = default(int);
		internal int ExtraHeight = default(int);
		private bool highlighted = default(bool);
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LineBox(int kind, StyleDescriptor style, int sequenceIndex) : 
			this(kind, style, sequenceIndex, 0)
		{
			// Kind 0 takes the font's whitespace width as its advance; other kinds are set
			// to zero.
			if (kind != 0)
			{
				SetAdvance(0);
			}
			else
			{
				SetAdvance(style._TextProperties.getFont().getWhitespaceWidth());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LineBox(int kind, StyleDescriptor style, int sequenceIndex, int size)
		{
			BoxKind = kind;
			SetSequenceIndex(sequenceIndex);
			Log.log(8, style == null, "Inlivar");
			SetStyle(style);
			// Only kinds 5 and 0 take line metrics from the style; all others start with zero
			// height.
			if (kind == 5 || kind == 0)
			{
				SetHeight(style._TextProperties.getHeight());
				SetBaseline(style._TextProperties.getBaselinePosition());
				SetDescent(style._TextProperties.getDescent());
			}
			else
			{
				SetHeight(0);
			}
			// For kind 3 the size goes into ExtraHeight instead of the advance.
			if (kind == 3)
			{
				ExtraHeight = size;
				SetAdvance(0);
			}
			else
			{
				ExtraHeight = 0;
				SetAdvance(size);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsHighlighted()
		{
			return highlighted;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsHardBreak()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsCollapsible()
		{
			bool collapsible = false;
			// Kinds 1, 2 and 3 always collapse; kind 0 collapses only when its advance is
			// zero.
			if (BoxKind == 1 || BoxKind == 2 || BoxKind == 3 || (BoxKind == 0 && GetAdvance() == 0))
			{
				collapsible = true;
			}
			return collapsible;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyHighlightAndHeight(int spec, int reference, bool highlight)
		{
			highlighted = highlight;
			Log.log(4, BoxKind == 5 || BoxKind == 0 || BoxKind == 4, "Can'var");
			// A spec of -1 keeps the current height; a resolved negative height is clamped to zero.
			SetHeight((spec != -1) ? LayoutBox.ResolveLength(spec, reference, GetTextProperties().getHeight()) : GetHeight());
			if (GetHeight() < 0)
			{
				SetHeight(0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetExtraHeight(int spec, int reference)
		{
			Log.log(4, !(BoxKind == 3), "Can modify bottom");
			// A spec of -1 leaves ExtraHeight unchanged.
			if (spec != -1)
			{
				ExtraHeight = LayoutBox.ResolveLength(spec, reference, GetTextProperties().getHeight());
			}
		}
	}
}
