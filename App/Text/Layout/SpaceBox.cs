/*
 * A TextBox that answers true to IsSpace and whose ToString is an empty string; all other behavior
 * comes from TextBox.
 */
using System.Runtime.CompilerServices;
using com.selvano.common.parser;
using com.selvano.common.parser.styles;

namespace App.Text.Layout
{
	internal class SpaceBox :  TextBox
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpaceBox(StrDescriptor text, StyleDescriptor style, int sequenceIndex) : 
			base(text, style, sequenceIndex)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsSpace()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return  string.Empty;
		}
	}
}
