/*
 * Base type for the boxes that line layout places. Each box holds a style, its metrics (height,
 * baseline, descent, advance), an x/y offset and a sequence index. Subclasses change behavior by
 * overriding draw and the Is* predicates, which all answer false here. A line is built by setting
 * each box's metrics and then calling UpdateOffsets with the line's baseline, descent and height,
 * which shifts shorter boxes down onto the shared baseline. ApplyFont keeps a static color and
 * font cache shared by every box, so the Graphics is only touched when a value changes.
 * ResolveLength turns encoded length values into pixels.
 */
using System.Runtime.CompilerServices;
using com.amazon.system.drawing;
using com.selvano.common.log;
using com.selvano.common.parser.styles;
using com.selvano.common.parser;

namespace App.Text.Layout
{
	internal abstract class LayoutBox
	{
		/// <summary>
		/// These fields are static, so one cache serves every box. ApplyFont compares against them
		/// to skip Graphics calls that would change nothing.
		/// </summary>
		internal static Font CachedFont = default(Font);
		internal static int CachedColor = 0;
		private int offsetX = default(int);
		private int offsetY = default(int);
		private int advance = default(int);
		private int height = default(int);
		private StyleDescriptor style = default(StyleDescriptor);
		private int descent = default(int);
		private int baseline = default(int);
		private int sequenceIndex = default(int);
		[MethodImpl(MethodImplOptions.NoInlining)]
		static LayoutBox()
		{
			CachedFont = null;
			CachedColor = -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected LayoutBox()
		{
			// -1 marks the sequence index as unset; the two sequence getters below log while it is
			// still negative.
			sequenceIndex = -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void draw(Graphics g, int x, int y)
		{
		}

		/// <summary>
		/// Clearing the cache makes the next ApplyFont set both color and font again. Without it,
		/// drawing on a fresh Graphics could skip values that the cache wrongly thinks are already
		/// current.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResetCache()
		{
			CachedFont = null;
			CachedColor = -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetLineCount()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetBaseline()
		{
			return baseline;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetDescent()
		{
			return descent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetSequenceIndex()
		{
			Log.log(8, sequenceIndex < 0, "getTopAlignmentOffset should be set before use: " + sequenceIndex);
			return sequenceIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetHeight()
		{
			return height;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetSequenceNumber()
		{
			Log.log(8, sequenceIndex < 0, "getTopAlignmentOffset should be set before use: " + sequenceIndex);
			return sequenceIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ResolveLength(int value, int reference, int lineHeight)
		{
			int decoded = 0;
			int result = 0;
			// When bit 31 is set, bits 28 to 30 are forced on to sign-extend the low 28 bits.
			// Otherwise bits 28 to 30 are cleared, so the tag bits never leak into the number.
			decoded = ((value & int.MinValue) != 0) ? (value | 805306368 | 1073741824) : (value & -1879048193);
			// When neither tag bit (28 or 29) is set, the value is absolute and is used as is.
			if ((value & 805306368) == 0)
			{
				result = decoded;
			}
			else if ((value & 268435456) == 268435456)
			{
				result = lineHeight * decoded;
			}
			else if ((value & 536870912) != 536870912)
			{
				Log.log(8, "Unrecognized value specification type");
				result = decoded;
			}
			else
			{
				// A percentage of reference, clamped to -90..90; with reference 200, a value of 50
				// gives 100 and a value of 150 gives 180.
				if (decoded < -90)
				{
					Log.log(4, "Specified height too small: Minimum of -90 percent used in calculation");
					result = -90 * reference / 100;
				}
				else if (decoded <= 90)
				{
					result = decoded * reference / 100;
				}
				else
				{
					Log.log(4, "Specified height too large: Maximum of 90 percent used in calculation");
					result = 90 * reference / 100;
				}
			}
			// Any result above reference drops to 70% of it. For example, 3 line heights of 20
			// against reference 50 gives 60, which becomes 35.
			if (result > reference)
			{
				result = reference * 70 / 100;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StyleDescriptor GetStyle()
		{
			return style;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextProperties GetTextProperties()
		{
			return style._TextProperties;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetAdvance()
		{
			return advance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetOffsetX()
		{
			return offsetX;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetOffsetY()
		{
			return offsetY;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsFixedWidth()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsHardBreak()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsSpace()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsLineEnd()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSelectable()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsBreakable()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsText()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsEmpty()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void UpdateOffsets(int lineBaseline, int lineDescent, int lineHeight)
		{
			// These checks test that the box fits within the line's descent, baseline and height;
			// hard breaks are exempt.
			Log.log(8, (descent > lineDescent && !IsHardBreak()), "dymAscent > ascent in renderer");
			Log.log(8, (baseline > lineBaseline && !IsHardBreak()), "dymBaseline > baseline in renderer");
			Log.log(8, (height > lineHeight && !IsHardBreak()), "dymBaseline > baseline in renderer");
			// Only boxes shorter than the line are shifted down to align their baseline with the
			// line's.
			if (height < lineHeight)
			{
				// offsetY accumulates, so a second call for the same line shifts the box again.
				// For example, line baseline 14 and box baseline 10 move it down by 4.
				offsetY += lineBaseline - baseline;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void SetBaseline(int value)
		{
			baseline = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDescent(int value)
		{
			descent = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetHeight(int value)
		{
			height = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetSequenceIndex(int value)
		{
			sequenceIndex = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetStyle(StyleDescriptor value)
		{
			style = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ApplyFont(Graphics g)
		{
			// The color is also set right after a reset (CachedFont null), so a text color equal
			// to the -1 reset marker still reaches the Graphics.
			if (CachedColor != style._TextProperties.getTextColor() || CachedFont == null)
			{
				CachedColor = style._TextProperties.getTextColor();
				g.setColor(CachedColor);
			}
			// Fonts are compared by reference, so an equal but distinct Font object is set again.
			if (!object.ReferenceEquals(CachedFont, style._TextProperties.getFont()))
			{
				CachedFont = style._TextProperties.getFont();
				g.setFont(CachedFont);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAdvance(int value)
		{
			advance = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetOffsetX(int value)
		{
			offsetX = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetOffsetY(int value)
		{
			offsetY = value;
		}
	}
}
