using System;
using System.Collections.Generic;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Applications.Services;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// Which fields of a web book are taken, by the field's name: the check boxes of the web
    /// dialogs bind to Fields[name]. All fields are chosen at first, or those the transfer options
    /// of the settings choose.
    /// </summary>
    public class FieldChoice : Model
    {
        /// <summary>
        /// The fields of each transfer option of the settings, as TransferOptionsViewModel's
        /// properties of the option's name set them.
        /// </summary>
        private static readonly Dictionary<string, string[]> options = new Dictionary<string, string[]>
        {
            ["Transfer_ratetitle"] = new[] { "Title" }, ["Transfer_Split"] = new[] { "SubTitle" }, ["Transfer_Binding"] = new[] { "Binding" },
            ["Transfer_Weight"] = new[] { "Weight" }, ["Transfer_Price"] = new[] { "Price" }, ["Transfer_Size"] = new[] { "Height", "Width", "Length" },
            ["Transfer_Snapshot"] = new[] { "Description" }, ["Transfer_WebLinks"] = new[] { "Link" }, ["Transfer_Thumbs"] = new[] { "Thumb" },
            ["Transfer_Authors"] = new[] { "Authors" }, ["Transfer_Genres"] = new[] { "Genres" }, ["Transfer_Publisher"] = new[] { "Publisher" },
            ["Transfer_Publish_Date"] = new[] { "Date" }, ["Transfer_ISBN"] = new[] { "ISBN10" }, ["Transfer_EAN13"] = new[] { "ISBN13" },
            ["Transfer_Pages"] = new[] { "Pages" }, ["Transfer_Edition"] = new[] { "Edition" }, ["Transfer_Cover_Front"] = new[] { "FrontCover" },
            ["Transfer_Cover_Back"] = new[] { "BackCover" }
        };

        public FieldChoice()
        {
        }

        public FieldChoice(IUserSettingsService settings)
        {
            foreach (var option in options)
            {
                foreach (var field in option.Value)
                {
                    this[field] = settings[option.Key];
                }
            }
        }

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

        /// <summary>
        /// Keeps the choice in the transfer options of the settings.
        /// </summary>
        public void Keep(IUserSettingsService settings)
        {
            foreach (var option in options)
            {
                settings[option.Key] = this[option.Value[0]];
            }
        }
    }
}
