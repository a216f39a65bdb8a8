/*
 * An Exception subtype that adds only a default constructor and a message constructor.
 */
using System;
using System.Runtime.CompilerServices;

namespace App.Threading.Exceptions
{
	internal class LayoutException :  Exception
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutException() : 
			base()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutException(string message) : 
			base(message)
		{
		}
	}
}
