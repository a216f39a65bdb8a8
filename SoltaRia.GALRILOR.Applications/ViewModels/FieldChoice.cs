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
        /// The fields of each transfer option (the settings' and TransferOptionsViewModel's
        /// properties of the option's name).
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
            foreach (string option in options.Keys)
            {
                SetOption(option, settings[option]);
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
            foreach (string option in options.Keys)
            {
                settings[option] = Option(option);
            }
        }

        /// <summary>
        /// A transfer option (Transfer_*) is on when its fields are chosen.
        /// </summary>
        public bool Option(string option)
        {
            return this[options[option][0]];
        }

        public void SetOption(string option, bool value)
        {
            foreach (string field in options[option])
            {
                this[field] = value;
            }
        }
    }
}
