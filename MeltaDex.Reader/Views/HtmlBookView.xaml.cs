/*
 * Shows one book chapter at a time in a WPF WebBrowser, which follows the CurrentUri of its
 * HtmlBookViewModel. When the control loads, it wires one of two handler sets based on
 * SettingsController.IsHtml5. In HTML5 mode, keys step through pages and chapters, and anchors go
 * to the page script GotoHash. In scrolling mode, a wheel notch at the top or bottom of the
 * document turns the chapter. In both modes non-file links are cancelled, and http, https and www
 * links open through Process.Start. Text zoom is sent to the browser's COM object and stored in
 * SettingsController.TextZoom, and a navigation panel column is shown or collapsed from the view
 * model's TOC flags.
 */
using MeltaDex.Reader.ViewModels;
using MeltaDex.ReaderService.Common;
using MeltaDex.ReaderService.Helpers;
using MeltaDex.Reader.Helpers;
using MeltaDex.Reader.IViews;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Caliburn.Micro;
using mshtml;
using Keyboard = System.Windows.Input.Keyboard;

namespace MeltaDex.Reader.Views
{
    /// <summary>
    /// Interaction logic for HtmlBookView.xaml
    /// </summary>
    public partial class HtmlBookView : UserControl, IHtmlBookView
    {
        /// <summary>
        /// Assigned once, in the Loaded handler, from DataContext; it stays null if DataContext is
        /// not an HtmlBookViewModel, and the key handlers call it without a null check.
        /// </summary>
        HtmlBookViewModel viewModel;
        /// <summary>
        /// Set by WebControl_NavigatingHtml5 when a link points at an anchor in another chapter
        /// file, and cleared by WebControl_LoadCompletedHtml5 once the new page has loaded; hash
        /// holds the fragment with its leading '#', for example "#note1".
        /// </summary>
        private bool isNeedHashNavigated;
        private string hash;
        private bool isScriptInvoked = false;
        /// <summary>
        /// Event sink of the last document loaded in scrolling mode; each load attaches the wheel
        /// handler to the new document.
        /// </summary>
        private HTMLDocumentEvents2_Event iEvent;

        readonly GridLength NAVPANEL_WIDTH_ZERO = new GridLength(0, GridUnitType.Pixel);
        /// <summary>
        /// Remembers the panel width while the panel is collapsed; zero means no width has been
        /// kept yet, so ShowNavPanel falls back to the 300 pixel default.
        /// </summary>
        GridLength navPanelWidth = new GridLength(0, GridUnitType.Pixel);
        readonly GridLength NAVPANEL_WIDTH_MIN = new GridLength(300, GridUnitType.Pixel);
        readonly GridLength NAVPANELSPLITTER_WIDTH_DEFAULT = new GridLength(6, GridUnitType.Pixel);
        readonly GridLength NAVPANEL_WIDTH_MAX = new GridLength(500, GridUnitType.Pixel);

        public HtmlBookView()
        {
            InitializeComponent();
            // Setup waits for Loaded because DataContext and ActualHeight are read there.
            Loaded += HTMLBookViewLoaded;
        }

        public double WebControlWidth
        {
            get
            {
                return WebControl.ActualWidth;
            }
        }

        public double WebControlHeight
        {
            get
            {
                return WebControl.ActualHeight;
            }
        }

        private void HTMLBookViewLoaded(object sender, RoutedEventArgs e)
        {
            // Detached at once so that a later Loaded event does not wire every browser handler a
            // second time.
            Loaded -= HTMLBookViewLoaded;
            // Leaves 80 pixels of the control's height for other content: an ActualHeight of 680.4
            // gives a BodyHeight of 600.
            Html5Helper.BodyHeight = (int) Math.Round((ActualHeight - 80), 0);

            viewModel = DataContext as HtmlBookViewModel;
            WebControl.Navigated += WebControlNavigated;
            if (SettingsController.IsHtml5)
            {
                // Page scripts can reach the view model through this object as window.external.
                WebControl.ObjectForScripting = new ScriptingHelper(viewModel);
                WebControl.Navigating += WebControl_NavigatingHtml5;
                WebControl.LoadCompleted += WebControl_LoadCompletedHtml5;
                WebControl.PreviewKeyDown += WebControl_PreviewKeyDownHtml5;
            }
            else
            {
                // Scrolling mode has no page progress, so the progress bar is hidden.
                progressRead.Visibility = Visibility.Collapsed;
                WebControl.Navigating += WebControl_Navigating;
                WebControl.LoadCompleted += WebControl_LoadCompleted;
                WebControl.PreviewKeyDown += WebControl_PreviewKeyDown;
            }

            if (viewModel != null)
            {
                // Applies the view model's initial panel state before the first page is shown.
                navPaneButton_Click(this, e);
                viewModel.PropertyChanged += ViewModelPropertyChanged;
                // The first navigation happens here because PropertyChanged only reports later
                // changes to CurrentUri.
                NavigateToCurrentUri();
            }
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(HtmlBookViewModel.CurrentUri))
                NavigateToCurrentUri();
        }

        /// <summary>
        /// WebBrowser.Source is no dependency property, so the browser follows the view model's
        /// CurrentUri here. A file path keeps a '#' in its name, so the anchor is split off first.
        /// </summary>
        private void NavigateToCurrentUri()
        {
            if (string.IsNullOrEmpty(viewModel.CurrentUri)) return;
            var parts = viewModel.CurrentUri.Split(new[] { '#' }, 2);
            var address = new Uri(parts[0]);
            WebControl.Navigate(parts.Length == 2 ? new Uri(address.AbsoluteUri + "#" + parts[1]) : address);
        }

        /// <summary>
        /// Scrolling mode: the wheel turns the chapter at either end of the page.
        /// </summary>
        private void WebControl_LoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // The cast gives null when the document is not an MSHTML document, and then no wheel
            // handler is attached.
            iEvent = WebControl.Document as HTMLDocumentEvents2_Event;
            if (iEvent != null) iEvent.onmousewheel += EventOnmousewheel;
        }

        /// <summary>
        /// HTML5 mode: an anchor kept from a link into another chapter is shown by the page script,
        /// and after PreviousChapter the chapter opens at its last page.
        /// </summary>
        private void WebControl_LoadCompletedHtml5(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            if (isNeedHashNavigated)
            {
                isNeedHashNavigated = false;
                // The fragment is escaped because it is placed inside a single-quoted script
                // literal.
                InvokeScript(string.Format("GotoHash('{0}');", EscapeScriptString(hash)));
            }
            // Runs after every completed load, whether or not an anchor script ran just before it.
            viewModel?.LastPage();
        }

        private void WebControl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Returns keyboard focus to the page after each key release.
            Focus();
        }

        public void Refresh
            ()
        {
            // Before the first navigation Source is null and there is nothing to reload.
            if (WebControl.Source != null) WebControl.Refresh();
        }

        public void Focus()
        {
         
            // TabInto moves focus into the hosted browser content, and WebControl.Focus then gives
            // the WPF element focus too, so later keys reach the page.
            IKeyboardInputSink sink = WebControl;
            sink.TabInto(new TraversalRequest(FocusNavigationDirection.First));
            WebControl.Focus();
        }

        private void WebControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down, Up, Space, Page Up and Page Down return without setting Handled, so the
            // browser scrolls the page itself.
            if (e.Key == Key.Down)
            {
                return;
            }

            if (e.Key == Key.Up)
            {
                return;
            }

            if (e.Key == Key.Space)
            {
                return;
            }

            if (e.Key == Key.Prior)
            {
                return;
            }

            if (e.Key == Key.Next)
            {
                return;
            }

            // Every other key, mapped or not, reaches e.Handled = true below, so the browser never
            // receives it.
            if (e.Key == Key.Left)
            {
                viewModel.PreviousChapter();
            }
            else if (e.Key == Key.Right)
            {
                viewModel.NextChapter();
            }
            else if (e.Key == Key.Escape || Keyboard.IsKeyDown(Key.Back))
            {
                viewModel.Back();
            }
            else if (e.Key == Key.O && Keyboard.Modifiers == ModifierKeys.Control)
            {
                viewModel.ShowOptions();
            }
            else if (e.Key == Key.OemPlus || Keyboard.IsKeyDown(Key.Add))
            {
                viewModel.IncreaseFont();
            }
            else if (e.Key == Key.OemMinus || Keyboard.IsKeyDown(Key.Subtract))
            {
                viewModel.DecreaseFont();
            }
            e.Handled = true;
        }

        private void WebControl_PreviewKeyDownHtml5(object sender, KeyEventArgs e)
        {
            // Ctrl+Left and Ctrl+Right are tested before plain Left and Right; in the other order
            // the chapter shortcuts would only turn a page.
            if (e.Key == Key.Down)
            {
                viewModel.NextPage();
            }
            else if (e.Key == Key.Up)
            {
                viewModel.PreviousPage();
            }
            else if (e.Key == Key.Prior)
            {
                viewModel.PreviousChapter();
            }
            else if (e.Key == Key.Next)
            {
                viewModel.NextChapter();
            }
            else if (e.Key == Key.Left && Keyboard.Modifiers == ModifierKeys.Control)
            {
                viewModel.PreviousChapter();
            }
            else if (e.Key == Key.Right && Keyboard.Modifiers == ModifierKeys.Control)
            {
                viewModel.NextChapter();
            }
            else if (e.Key == Key.Left)
            {
                viewModel.PreviousPage();
            }
            else if (e.Key == Key.Right)
            {
                viewModel.NextPage();
            }
            else if (e.Key == Key.Escape || Keyboard.IsKeyDown(Key.Back))
            {
                viewModel.Back();
            }
            else if (e.Key == Key.O && Keyboard.Modifiers == ModifierKeys.Control)
            {
                viewModel.ShowOptions();
            }
            else if (e.Key == Key.OemPlus || Keyboard.IsKeyDown(Key.Add))
            {
                viewModel.IncreaseFont();
            }
            else if (e.Key == Key.OemMinus || Keyboard.IsKeyDown(Key.Subtract))
            {
                viewModel.DecreaseFont();
            }
            // Focus is restored after every key so that the next key press also reaches this
            // handler.
            Focus();
            e.Handled = true;
        }

        private void WebControl_Navigating( object sender, System.Windows.Navigation.NavigatingCancelEventArgs e )
        {
            // Local files load normally; every other navigation is cancelled, and web addresses
            // open outside the control.
            if (e.Uri != null && e.Uri.IsFile)
            {
            }
            else
            {
                
                if (e.Uri != null && (((e.Uri.AbsoluteUri.StartsWith("http://"))
                    || (e.Uri.AbsoluteUri.StartsWith("https://"))) || e.Uri.AbsoluteUri.StartsWith("www.")))
                {
                    Process.Start(e.Uri.AbsoluteUri);
                }
                e.Cancel = true;
            }
        }

        private void WebControl_NavigatingHtml5(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            // Only file URIs with a fragment are changed, and only once a page is loaded; the
            // first navigation and plain file links go through unchanged.
            if (e.Uri != null && e.Uri.IsFile)
            {
                if (WebControl.Source != null)
                {
                    if (!String.IsNullOrEmpty(e.Uri.Fragment))
                    {
                        // Uri.Equals ignores the fragment, so a link to another anchor in the
                        // current file compares equal and is handled by the script branch instead
                        // of a reload.
                        if (!WebControl.Source.Equals(e.Uri))
                        {
                            var filePart = Uri.UnescapeDataString(e.Uri.AbsolutePath);
                                WebControl.Navigate(filePart);
                            isNeedHashNavigated = true;
                            hash = e.Uri.Fragment;
                        }
                        else
                        {
                            // Jumping inside the loaded chapter is left to the page script, and
                            // the browser navigation is cancelled.
                            InvokeScript(string.Format("GotoHash('{0}');", EscapeScriptString(e.Uri.Fragment)));
                            e.Cancel = true;
                        }
                    }
                }

            }
            else
            {
                
                if (e.Uri != null && (((e.Uri.AbsoluteUri.StartsWith("http://"))
                    || (e.Uri.AbsoluteUri.StartsWith("https://"))) || e.Uri.AbsoluteUri.StartsWith("www.")))
                {
                    Process.Start(e.Uri.AbsoluteUri);
                }
                e.Cancel = true;
            }
        }

        /// <summary>
        /// On .NET Framework this attribute lets the catch below receive corrupted-state exceptions
        /// raised by the COM browser.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        void WebControlNavigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            if (e.Uri != null && e.Uri.IsFile)
            {
                if (WebControl.Source != null)
                {
                    
                    string[] parts = e.Uri.ToString().Split(new char[] { '#' });

                    if (parts.Count() == 2)
                    {
                        if (WebControl.Source.ToString() != parts[0])
                        {
                            if (!isScriptInvoked)
                            {
                                isScriptInvoked = true;
                            }
                        }
                    }
                }
            }
            // The stored zoom is applied again after each navigation, so every newly loaded
            // document opens at the saved zoom level; any exception here is caught and discarded.
            try
            {
                Focus();
                Zoom(WebControl, SettingsController.TextZoom);
            }
            catch (Exception exception)
            {
                var mess = exception.Message;
            }
        }

        private static string EscapeScriptString(string value)
        {
            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')
                    || c == '#' || c == '-' || c == '_' || c == '.')
                {
                    sb.Append(c);
                }
                else
                {
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                }
            }
            return sb.ToString();
        }

        public void InvokeScript(string script)
        {
            // Execute.OnUIThread runs the script on the UI thread, so callers on other threads can
            // use this method; "execScript" evaluates the string in the page window.
            Execute.OnUIThread(() =>
            {
                WebControl.InvokeScript("execScript", script);
            });
        }

        private void WebControlUnloaded(object sender, RoutedEventArgs e)
        {
		    HTMLDocument doc = WebControl.Document as HTMLDocument;
		    if (viewModel != null && doc != null)
		    {
                HTMLHtmlElement htmlElement = doc.documentElement as HTMLHtmlElement;
                if (htmlElement != null)
                {
                    int clientHeight = htmlElement.clientHeight;
                    int scrollTop = htmlElement.scrollTop;
                    if (clientHeight == 0)
                    {
                        IHTMLElementCollection allElements = doc.getElementsByTagName("html");
                        var htmlEl = allElements.item(null, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether the document is scrolled to its bottom, with a 2 pixel tolerance:
        /// scrollHeight 3000, scrollTop 2398 and clientHeight 600 give 600 &gt;= 600, which is
        /// true.
        /// </summary>
        private bool IsMoveToNextPage()
        {
            try
            {
                var doc = this.WebControl.Document as HTMLDocument;
                if (doc != null)
                {
                    var html = doc.documentElement as HTMLHtmlElement;
                    if (html != null)
                    {

                        var clientHeight = html.clientHeight;
                        var scrollHeight = html.scrollHeight;
                        var scrollTop = html.scrollTop;

                        if (clientHeight >= scrollHeight - scrollTop - 2)
                        {
                            return true;
                        }

                        // When the html element reports no client height, the html element's
                        // scrollHeight is compared with the space left below the body's scroll
                        // position.
                        if (clientHeight == 0)
                        {
                            IHTMLElementCollection allElements = doc.getElementsByTagName("html");
                            if (allElements != null)
                            {

                                var htmlEl = allElements.item(null, 0);
                                IHTMLElement2 body = doc.body as IHTMLElement2;
                       
                                if (htmlEl != null)
                                {
                                    var height = htmlEl.scrollHeight;
                                    if (body != null && height >= body.scrollHeight - body.scrollTop - 2)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure while reading the document counts as not at the bottom.
                var mess = exception.Message;
            }
		    return false;
        }

        /// <summary>
        /// Reports whether the document is at its top: the html element's scrollTop is 0, and, when
        /// that element has no client height, the body's scrollTop is 0 as well.
        /// </summary>
        private bool IsMoveToPreviousPage()
        {
            try
            {
                var doc = WebControl.Document as HTMLDocument;
                if (doc != null)
                {
                    IHTMLElementCollection coll = doc.getElementsByTagName("html");
                    if (coll != null)
                    {

                        var htmlEl = coll.item(null, 0);
                        if (htmlEl != null)
                        {
                            var htmlScrollTop = htmlEl.scrollTop;
                            HTMLHtmlElement html = doc.documentElement as HTMLHtmlElement;
                            if (html != null)
                            {
                                var clientHeight = html.clientHeight;

                                if (htmlScrollTop == 0)
                                {
                                    var body = doc.body as IHTMLElement2;
                                    var scrollTop = body != null ? body.scrollTop : 0;
                                    if (clientHeight == 0)
                                    {
                                        if (scrollTop == 0)
                                            return true;
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure while reading the document counts as not at the top.
                var mess = exception.Message;
            }
            return false;

        }

        void IncreaseFont_OnClick(object sender, RoutedEventArgs e)
        {
            IncreaseFont();
        }

        public void ResetFont()
        {
            SettingsController.TextZoom = 100;
            Zoom(WebControl, SettingsController.TextZoom);
        }

        public void IncreaseFont()
        {
            Zoom(WebControl, SettingsController.TextZoom + 10);
        }

        public void DecreaseFont()
        {
            Zoom(WebControl, SettingsController.TextZoom - 10);
        }

        void DecreaseFont_OnClick(object sender, RoutedEventArgs e)
        {
            DecreaseFont();
        }

        private bool EventOnmousewheel( IHTMLEventObj pEvtObj )
        {
            // With either Ctrl key held, the wheel never turns a chapter.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) return true;
            
		    if(pEvtObj != null)
		    {
			    int wheelDelta = pEvtObj.wheelDelta;
			    // Only a delta of exactly 120 in either direction is acted on. A negative delta
			    // (scrolling down) at the bottom goes to the next chapter, and a positive delta at
			    // the top goes to the previous one.
			    if(Math.Abs(wheelDelta) == 120)
			    {
				    if(wheelDelta < 0)
				    {
					    if(IsMoveToNextPage()) 
						    viewModel.NextChapter();
				    }
				    else if(wheelDelta > 0)
				    {
					    if(IsMoveToPreviousPage())
						    viewModel.PreviousChapter();
				    }
			    }
		    }
		    return true;
	    }

        /// <summary>
        /// Sets the browser zoom in percent and stores it only when the COM call is reached. A
        /// missing document, or a value of 0 or less, does nothing, so DecreaseFont at 10 is
        /// ignored. IncreaseFont at 100 asks for 110.
        /// </summary>
        private void Zoom( WebBrowser webbrowser, int iZoom )
        {
            if ( webbrowser == null || webbrowser.Document == null || iZoom <= 0 )
            {
                return;
            }

            // The COM browser object is read from a non-public field of WebBrowser by reflection;
            // if the field is not found, zoom is skipped without an error.
            FieldInfo fiComWebBrowser = WebControl.GetType().GetField( "_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic );
            if ( fiComWebBrowser == null )
            {
                return;
            }

            object objComWebBrowser = fiComWebBrowser.GetValue( webbrowser );
            if ( objComWebBrowser == null )
            {
                return;
            }

            // ExecWB is called late-bound with the optical zoom command, and DONTPROMPTUSER keeps
            // any dialog from being shown.
            objComWebBrowser.GetType().InvokeMember( "ExecWB", BindingFlags.InvokeMethod, null, objComWebBrowser, new object[] { ExecCommands.OLECMDID_OPTICAL_ZOOM, ExecOpts.OLECMDEXECOPT_DONTPROMPTUSER, iZoom, IntPtr.Zero } );
            SettingsController.TextZoom = iZoom;
        }

        public void HideScriptErrors( bool hide )
        {
            // Setting Silent on the same COM object turns the browser's script error dialogs on or
            // off.
            FieldInfo fiComWebBrowser = WebControl.GetType().GetField( "_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic );
            if ( fiComWebBrowser == null )
            {
                return;
            }

            object objComWebBrowser = fiComWebBrowser.GetValue( WebControl );
            if ( objComWebBrowser != null )
                objComWebBrowser.GetType().InvokeMember( "Silent", BindingFlags.SetProperty, null, objComWebBrowser, new object[] { hide } );
        }

        GridLength NavPanelWidth
        {
            get
            {
                return navPanelWidth;
            }
            set
            {
                navPanelWidth = value;
            }
        }

        private void HideNavPanel()
        {
            // MinWidth is lowered first so the column can reach zero; the current width is kept
            // for ShowNavPanel, and if the panel is already hidden, zero is kept and the default
            // is used later.
            NavPanelColumn.MinWidth = NAVPANEL_WIDTH_ZERO.Value;
            NavPanelWidth = NavPanelColumn.Width;
            NavPanelColumn.Width = NAVPANEL_WIDTH_ZERO;
            NavPanelSplitterColumn.Width = NAVPANEL_WIDTH_ZERO;
        }

        private void ShowNavPanel()
        {
            // Restores the kept width, or 300 pixels if none was kept, together with a 6 pixel
            // splitter.
            NavPanelColumn.MinWidth = NAVPANEL_WIDTH_MIN.Value;
            if (NavPanelWidth.Value <= 0)
            {
                NavPanelWidth = getDefaultNavPanelWidth();
            }
            NavPanelColumn.Width = NavPanelWidth;
            NavPanelSplitterColumn.Width = NAVPANELSPLITTER_WIDTH_DEFAULT;
        }

        /// <summary>
        /// Reads the panel state instead of toggling it: the panel is shown only when both
        /// IsTOCEnabled and IsNavPanelVisible are true, and hidden in every other case.
        /// </summary>
        private void navPaneButton_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel.IsTOCEnabled)
            {
                if (!viewModel.IsNavPanelVisible)
                {
                    HideNavPanel();
                }
                else
                {
                    ShowNavPanel();
                }
            }
            else
            {
                HideNavPanel();
            }
        }

        private GridLength getDefaultNavPanelWidth()
        {
            return new GridLength(NAVPANEL_WIDTH_MIN.Value, GridUnitType.Pixel);
        }

        /// <summary>
        /// Values passed to ExecWB in Zoom; Zoom uses only the optical zoom command with the
        /// no-prompt option.
        /// </summary>
        private enum ExecCommands
        {
            OLECMDID_OPTICAL_ZOOM = 63,
        }

        private enum ExecOpts
        {
            OLECMDEXECOPT_DODEFAULT = 0,
            OLECMDEXECOPT_PROMPTUSER = 1,
            OLECMDEXECOPT_DONTPROMPTUSER = 2,
            OLECMDEXECOPT_SHOWHELP = 3,
        }
    }
}
