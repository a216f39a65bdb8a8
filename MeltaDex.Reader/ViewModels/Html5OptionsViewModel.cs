/*
 * Shows reading options for an HTML book in a popup and applies each choice to the owning
 * HtmlBookViewModel. Every setter writes its value to SettingsController first and then asks the
 * book view model to reload the current chapter or refresh, so the book reads the new setting.
 * Line height and text alignment each use one stored string shared by a group of bool properties,
 * which a view can bind like radio buttons. AttachView sets up the Popup centred over the book's
 * view. GetView hands back that popup, and Close uses it to hide the popup and give focus back to
 * the book.
 */
using System;
using Caliburn.Micro;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using MeltaDex.ReaderService.Common;
using MeltaDex.Reader.Common;


namespace MeltaDex.Reader.ViewModels
{
    public class Html5OptionsViewModel : Screen, IViewAware
    {
        /// <summary>
        /// Owner of this popup; every option change is sent to it, and its view is the popup's
        /// placement target.
        /// </summary>
        private readonly HtmlBookViewModel htmlBookViewModel;
        /// <summary>
        /// Set only when AttachView receives a Popup and null before that; GetView and Close both
        /// read it.
        /// </summary>
        private Popup popup;


        /// <summary>
        /// Starts with an empty delegate so AttachView can raise it without a null check.
        /// </summary>
        public event EventHandler<ViewAttachedEventArgs> ViewAttached = delegate { };
        public Html5OptionsViewModel(HtmlBookViewModel htmlBookViewModel)
        {
            this.htmlBookViewModel = htmlBookViewModel;
        }

        public void AttachView(object view, object context = null)
        {
            // If the view is not a Popup, the field keeps its earlier value, which may be null,
            // and the event below still fires with that value.
            if (view is Popup)
            {
                popup = view as Popup;                
                // With StaysOpen false, a click outside the popup closes it without calling Close.
                popup.StaysOpen = false;
                popup.Placement = PlacementMode.Center;
                popup.PopupAnimation = PopupAnimation.Fade;
                popup.PlacementTarget = htmlBookViewModel.GetView() as System.Windows.Controls.UserControl;
                popup.AllowsTransparency = true;
            }

            // The event reports the stored popup rather than the raw view argument.
            ViewAttached(this, new ViewAttachedEventArgs { Context = context, View = popup });
        }

        public override object GetView(object context = null)
        {
            return popup;
        }

        #region FONT
        /// <summary>
        /// The size change happens in the book's view; TextZoom is read back from
        /// SettingsController, so the notification makes bindings show whatever value it holds now.
        /// </summary>
        public void IncreaseFont(object obj)
        {
            htmlBookViewModel.IncreaseFont();
            NotifyOfPropertyChange(() => TextZoom);
        }
        public void DecreaseFont()
        {
            htmlBookViewModel.DecreaseFont();
            NotifyOfPropertyChange(() => TextZoom);
        }
        public void ResetFont()
        {
            htmlBookViewModel.ResetFont();
            NotifyOfPropertyChange(() => TextZoom);
        }
        /// <summary>
        /// Read-only and has no backing field; it only changes when something else updates
        /// SettingsController.TextZoom.
        /// </summary>
        public int TextZoom
        {
            get
            {
                return SettingsController.TextZoom;
            }
        }

        public bool IsOneColumn
        {
            get
            {
                return SettingsController.IsOneColumn;
            }
            set
            {
                SettingsController.IsOneColumn = value;
                // The value is stored before the branch, so OneColumn and TwoColumn run against
                // the new setting; both reload the current chapter in the book.
                if (SettingsController.IsOneColumn)
                    OneColumn();
                else
                    TwoColumn();
                NotifyOfPropertyChange(() => IsOneColumn);
            }
        }
        public void OneColumn()
        {
            htmlBookViewModel.OneColumn();
        }
        public void TwoColumn()
        {
            htmlBookViewModel.TwoColumn();
        }

        /// <summary>
        /// The three line-height properties share one string. Only a true assignment writes it, and
        /// all three notify. For example, picking large while small is stored writes "large" and
        /// reloads, and IsSmallLineHeight then reads false.
        /// </summary>
        public bool IsSmallLineHeight
        {
            get
            {
                return SettingsController.LineHeight == "small";
            }
            set
            {
                // A false assignment changes nothing, because the option being selected writes the
                // shared value through its own true setter.
                if (value)
                {
                    SettingsController.LineHeight = "small";
                    htmlBookViewModel.SetLineHeight();
                }
                NotifyOfPropertyChange(() => IsSmallLineHeight);
                NotifyOfPropertyChange(() => IsMediumLineHeight);
                NotifyOfPropertyChange(() => IsLargeLineHeight);
            }
        }
        public bool IsMediumLineHeight
        {
            get
            {
                return SettingsController.LineHeight == "medium";
            }
            set
            {
                if (value)
                {
                    SettingsController.LineHeight = "medium";
                    htmlBookViewModel.SetLineHeight();
                }
                NotifyOfPropertyChange(() => IsSmallLineHeight);
                NotifyOfPropertyChange(() => IsMediumLineHeight);
                NotifyOfPropertyChange(() => IsLargeLineHeight);
            }
        }
        public bool IsLargeLineHeight
        {
            get
            {
                return SettingsController.LineHeight == "large";
            }
            set
            {
                if (value)
                {
                    SettingsController.LineHeight = "large";
                    htmlBookViewModel.SetLineHeight();
                }
                NotifyOfPropertyChange(() => IsSmallLineHeight);
                NotifyOfPropertyChange(() => IsMediumLineHeight);
                NotifyOfPropertyChange(() => IsLargeLineHeight);
            }
        }

        /// <summary>
        /// Same pattern as line height, with four values ("justify", "left", "center", "right")
        /// kept in one string; every setter notifies all four properties.
        /// </summary>
        public bool IsJustifyTextAlign
        {
            get
            {
                return SettingsController.TextAlign == "justify";
            }
            set
            {
                if (value)
                {
                    SettingsController.TextAlign = "justify";
                    htmlBookViewModel.SetTextAlign();
                }
                NotifyOfPropertyChange(() => IsJustifyTextAlign);
                NotifyOfPropertyChange(() => IsLeftTextAlign);
                NotifyOfPropertyChange(() => IsCenterTextAlign);
                NotifyOfPropertyChange(() => IsRightTextAlign);
            }
        }

        public bool IsLeftTextAlign
        {
            get
            {
                return SettingsController.TextAlign == "left";
            }
            set
            {
                if (value)
                {
                    SettingsController.TextAlign = "left";
                    htmlBookViewModel.SetTextAlign();
                }
                NotifyOfPropertyChange(() => IsJustifyTextAlign);
                NotifyOfPropertyChange(() => IsLeftTextAlign);
                NotifyOfPropertyChange(() => IsCenterTextAlign);
                NotifyOfPropertyChange(() => IsRightTextAlign);
            }
        }

        public bool IsCenterTextAlign
        {
            get
            {
                return SettingsController.TextAlign == "center";
            }
            set
            {
                if (value)
                {
                    SettingsController.TextAlign = "center";
                    htmlBookViewModel.SetTextAlign();
                }
                NotifyOfPropertyChange(() => IsJustifyTextAlign);
                NotifyOfPropertyChange(() => IsLeftTextAlign);
                NotifyOfPropertyChange(() => IsCenterTextAlign);
                NotifyOfPropertyChange(() => IsRightTextAlign);
            }
        }

        public bool IsRightTextAlign
        {
            get
            {
                return SettingsController.TextAlign == "right";
            }
            set
            {
                if (value)
                {
                    SettingsController.TextAlign = "right";
                    htmlBookViewModel.SetTextAlign();
                }
                NotifyOfPropertyChange(() => IsJustifyTextAlign);
                NotifyOfPropertyChange(() => IsLeftTextAlign);
                NotifyOfPropertyChange(() => IsCenterTextAlign);
                NotifyOfPropertyChange(() => IsRightTextAlign);
            }
        }

        public string[] Fonts
        {
            get
            {
                return SettingsController.Fonts;
            }
        }

        /// <summary>
        /// Order matters here: the typeface is stored and notified first, and ChangeFont then reads
        /// CurrentFont back from SettingsController.
        /// </summary>
        public string CurrentFont
        {
            get
            {
                return SettingsController.Typeface;
            }
            set
            {
                SettingsController.Typeface = value;
                NotifyOfPropertyChange(() => CurrentFont);
                ChangeFont();
            }
        }

        public void ChangeFont()
        {
            htmlBookViewModel.ChangeFont(CurrentFont);
        }


        /// <summary>
        /// Each of these four toggles stores its flag and calls the book's Refresh, which reloads
        /// the current chapter and redraws the view; none of them raises a change notification
        /// here.
        /// </summary>
        public bool IsUseIternalCss
        {
            get
            {
                return SettingsController.IsUseIternalCss;

            }
            set
            {
                SettingsController.IsUseIternalCss = value;
                htmlBookViewModel.Refresh();
            }
        }

        public bool IsUseFonttype
        {
            get
            {
                return SettingsController.IsUseFonttype;
            }
            set
            {
                SettingsController.IsUseFonttype = value;
                htmlBookViewModel.Refresh();
            }
        }

        public bool IsUseLineHeight
        {
            get
            {
                return SettingsController.IsUseLineHeight;
            }
            set
            {
                SettingsController.IsUseLineHeight = value;
                htmlBookViewModel.Refresh();
            }
        }

        public bool IsUseTextAlignment
        {
            get
            {
                return SettingsController.IsUseTextAlignment;
            }
            set
            {
                SettingsController.IsUseTextAlignment = value;
                htmlBookViewModel.Refresh();
            }
        }


        /// <summary>
        /// Switching mode closes this popup and leaves the book through Back, which saves the
        /// position on a background task. It then publishes ViewBook with the book's file path, on
        /// a background task, so the book is opened again under the new mode.
        /// </summary>
        public bool IsHtml5
        {
            get { return SettingsController.IsHtml5; }
            set
            {
                SettingsController.IsHtml5 = value;
                Close();
                htmlBookViewModel.Back();
                IoC.Get<IEventAggregator>()
                   .Publish(new BookMessage(Messages.ViewBook, htmlBookViewModel.Book.FilePath),
                   action => Task.Factory.StartNew(action));
            }
        }


        #endregion

        public void Close()
        {
            // The view is null if no Popup was ever attached; focus still goes back to the book
            // view in either case.
            var view = GetView() as Popup;
            if (view != null)
                view.IsOpen = false;
            htmlBookViewModel.GotViewVocus();

        }
    }
}
