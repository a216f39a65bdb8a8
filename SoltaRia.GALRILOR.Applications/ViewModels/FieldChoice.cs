using System;
using System.Collections.Generic;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Applications.Services;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// Which fields of a web book are taken, by the field's name: the check boxes of the web
    /// dialogs bind to Fields[name]. All fields are chosen at first.
    /// </summary>
    public class FieldChoice : Model
    {
        public ISet<WebField> Chosen { get; } = WebBookTransfer.AllFields;

        public bool this[string name]
        {
            get { return Chosen.Contains((WebField)Enum.Parse(typeof(WebField), name)); }
            set
            {
                var field = (WebField)Enum.Parse(typeof(WebField), name);
                if (value ? Chosen.Add(field) : Chosen.Remove(field))
                {
                    RaisePropertyChanged("Item[]");
                }
            }
        }
    }
}
