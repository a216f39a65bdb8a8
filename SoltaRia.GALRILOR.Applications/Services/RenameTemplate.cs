using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The name templates of the file renaming: the one in use and those saved in the scheme
    /// file, each under its name. Both rename windows share it.
    /// </summary>
    [Export]
    public class RenameTemplate
    {
        private readonly string schemeFile;
        private readonly Dictionary<string, string> names = new Dictionary<string, string>();

        public RenameTemplate() : this(Path.Combine(Constants.AEMDATA_PATH, "RenameTemplates.txt"))
        {
        }

        /// <summary>
        /// Reads the saved templates, one "name TAB template" a line, the last used first.
        /// </summary>
        internal RenameTemplate(string schemeFile)
        {
            this.schemeFile = schemeFile;
            if (File.Exists(schemeFile))
            {
                foreach (string[] line in File.ReadAllLines(schemeFile).Select(l => l.Split('\t')).Where(l => l.Length == 2))
                {
                    Templates.Add(line[1]);
                    names[line[1]] = line[0];
                }
            }
            Template = Templates.FirstOrDefault();
        }

        public ObservableCollection<string> Templates { get; } = new ObservableCollection<string>();

        /// <summary>
        /// The name the template in use is saved under; the template itself when it is empty.
        /// </summary>
        public string Name { get; set; }

        public string Template { get; set; }

        /// <summary>
        /// Saves the template in use first among the saved ones, and writes the scheme file.
        /// </summary>
        public void WriteSchemeFile()
        {
            string current = Template;
            if (!string.IsNullOrWhiteSpace(current))
            {
                Templates.Remove(current);
                Templates.Insert(0, current);
                names[current] = string.IsNullOrEmpty(Name) ? current : Name;
            }
            Write();
        }

        /// <summary>
        /// Forgets the saved template of this text or name.
        /// </summary>
        public void DeleteTemplate(string nameOrTemplate)
        {
            foreach (string saved in Templates.Where(t => t == nameOrTemplate || names[t] == nameOrTemplate).ToList())
            {
                Templates.Remove(saved);
                names.Remove(saved);
            }
            Write();
        }

        private void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(schemeFile));
            File.WriteAllLines(schemeFile, Templates.Select(t => names[t] + "\t" + t));
        }
    }
}
