using System;
using System.Linq;
using System.ComponentModel;

namespace SoltaRia.GALRILOR.Presentation
{
	[AttributeUsage(AttributeTargets.All, Inherited=false, AllowMultiple=true)]
	public sealed class LocalizableDescriptionAttribute 
		: DescriptionAttribute
	{
		private readonly Type _resourcesType;
		
		private bool _isLocalized;
		
		public override string Description 
		{
    		get 
    		{
				return null;
    		}
		}
	}
}
