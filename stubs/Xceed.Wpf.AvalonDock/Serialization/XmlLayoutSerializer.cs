// Stand-in for AvalonDock's XmlLayoutSerializer: keeps which anchorables are hidden.
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout.Serialization
{
    public class XmlLayoutSerializer
    {
        private readonly DockingManager manager;

        public XmlLayoutSerializer(DockingManager manager)
        {
            this.manager = manager;
        }

        public void Serialize(string filepath)
        {
            new XDocument(new XElement("Layout", manager.Layout.Descendents().Select(a =>
                new XElement("Anchorable", new XAttribute("ContentId", a.ContentId ?? string.Empty), new XAttribute("IsHidden", a.IsHidden)))))
                .Save(filepath);
        }

        public void Deserialize(string filepath)
        {
            foreach (var element in XDocument.Load(filepath).Root.Elements("Anchorable"))
            {
                var anchorable = manager.Layout.Descendents().FirstOrDefault(a => a.ContentId == (string)element.Attribute("ContentId"));
                if (anchorable == null)
                {
                    continue;
                }
                if ((bool)element.Attribute("IsHidden"))
                {
                    anchorable.Hide();
                }
                else
                {
                    anchorable.Show();
                }
            }
        }
    }
}
