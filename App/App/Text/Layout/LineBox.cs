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
		internal int ExtraWidth = default(int);
		private bool highlighted = default(bool);
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LineBox(int kind, StyleDescriptor style, int sequenceIndex) : 
			this(kind, style, sequenceIndex, 0)
		{
			// Kind 0 takes the font's whitespace width as its alignment value; other kinds are set
			// to zero.
			if (kind != 0)
			{
				SetAlignment(0);
			}
			else
			{
				SetAlignment(style._TextProperties.getFont().getWhitespaceWidth());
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
			// width.
			if (kind == 5 || kind == 0)
			{
				SetWidth(style._TextProperties.getHeight());
				SetBaseline(style._TextProperties.getBaselinePosition());
				SetDescent(style._TextProperties.getDescent());
			}
			else
			{
				SetWidth(0);
			}
			// For kind 3 the size goes into ExtraWidth instead of the alignment value.
			if (kind == 3)
			{
				ExtraWidth = size;
				SetAlignment(0);
			}
			else
			{
				ExtraWidth = 0;
				SetAlignment(size);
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
			// Kinds 1, 2 and 3 always collapse; kind 0 collapses only when its alignment value is
			// zero.
			if (BoxKind == 1 || BoxKind == 2 || BoxKind == 3 || (BoxKind == 0 && GetAlignment() == 0))
			{
				collapsible = true;
			}
			return collapsible;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyHighlightAndWidth(int spec, int reference, bool highlight)
		{
			highlighted = highlight;
			Log.log(4, BoxKind == 5 || BoxKind == 0 || BoxKind == 4, "Can'var");
			// A spec of -1 keeps the current width; a resolved negative width is clamped to zero.
			SetWidth((spec != -1) ? LayoutBox.ResolveLength(spec, reference, GetTextProperties().getHeight()) : GetWidth());
			if (GetWidth() < 0)
			{
				SetWidth(0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetExtraWidth(int spec, int reference)
		{
			Log.log(4, !(BoxKind == 3), "Can modify bottom");
			// A spec of -1 leaves ExtraWidth unchanged.
			if (spec != -1)
			{
				ExtraWidth = LayoutBox.ResolveLength(spec, reference, GetTextProperties().getHeight());
			}
		}
	}
}
