/*
 * View model holding a Text string and a GetXamlCommand, which is created in the constructor and
 * whose can-execute check always returns true.
 */
using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls.EditableRichTextBox
{
    public class PageViewModel:ObservableBase
    {
        private DelegateCommand getXamlCommand;

        public DelegateCommand GetXamlCommand
        {
            get { return getXamlCommand; }
            private set { getXamlCommand = value; }
        }        
       
        private string text;

        public PageViewModel()
        {
            getXamlCommand = new DelegateCommand(GetXaml, () => true);
       }
          
        /// <summary>
        /// A plain field-backed property; its setter does not call RaisePropertyChanged.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
     }

        private void GetXaml()
        {

        }

    }
}
