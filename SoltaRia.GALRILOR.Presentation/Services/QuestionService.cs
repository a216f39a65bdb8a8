/*
 * Implements the application's dialog service with WPF message boxes, Win32 file dialogs, WinForms
 * folder browsers, a splash window and the clipboard. Every message box follows one recipe: the
 * text goes through Resources.QuestionTexts.ShowQuestion, the caption is the assembly title unless
 * a title is passed, and MessageBoxOptions adds right-to-left layout where the culture needs it.
 * The answer-returning questions show their box on the calling thread, while ShowExclamationOk,
 * ShowMessage and both ShowError overloads marshal onto the application dispatcher. Two fields
 * carry state between calls: splash, opened by ShowSplashMessage and closed by SplashEndDisplay,
 * and fbd, the latest folder dialog from CopyMoveFile.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Reflection;

using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications;

using System.Resources;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Presentation;
using MainWindow = SoltaRia.GALRILOR.Presentation.Views.ShellWindow;

using MessageBox = System.Windows.MessageBox;
using MessageBoxOptions = System.Windows.MessageBoxOptions;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using Application = System.Windows.Forms.Application;


namespace SoltaRia.GALRILOR.Presentation.Services
{
    /// <summary>
    /// Exported through MEF. Captions default to the title of MainWindow's assembly. Message text
    /// is passed through Resources.QuestionTexts.ShowQuestion before display.
    /// </summary>
    [Export(typeof(IQuestionService))]
    public class QuestionService : IQuestionService
    {
        /// <summary>
        /// Each CreateExport call yields a new splash view; it is called only when no splash is
        /// open.
        /// </summary>
        [Import]
        private ExportFactory<IStartRootView> startRootView;

        /// <summary>
        /// Null while no splash is shown. ShowSplashMessage sets it and SplashEndDisplay clears it,
        /// so a later message opens a fresh splash.
        /// </summary>
        private IStartRootView splash;

        /// <summary>
        /// Closes the splash window; the main window, open by then, becomes the application's.
        /// </summary>
        public void SplashEndDisplay()
        {
            // With no splash open this does nothing, so it may be called more than once.
            if (splash == null)
                return;
            splash.Close();
            // WPF makes the first window created the application's MainWindow, which is the splash
            // when it opened first. The closed splash has left Application.Windows, so the first
            // remaining window takes its place, or null if none is open.
            if (System.Windows.Application.Current.MainWindow == splash)
                System.Windows.Application.Current.MainWindow = System.Windows.Application.Current.Windows.OfType<Window>().FirstOrDefault();
            splash = null;
        }

        /// <summary>
        /// Shows the message in the splash window, which opens with the first message, and lets
        /// it be drawn before the start goes on.
        /// </summary>
        public void ShowSplashMessage(string mess)
        {
            if (splash == null)
            {
                splash = startRootView.CreateExport().Value;
                splash.Show();
            }
            splash.SetMessage(mess, true);
            // Invoking an empty action at Background priority blocks until the dispatcher has run
            // all higher-priority work, including layout and rendering. The new text is therefore
            // painted even though startup keeps the thread busy.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { }));
        }

        /// <summary>
        /// Shared by every message box here. A right-to-left current culture gives RightAlign |
        /// RtlReading; any other culture gives 0, the default left-to-right layout.
        /// </summary>
        private static MessageBoxOptions MessageBoxOptions
        {
            get
            {
                bool isRightToLeft = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.IsRightToLeft;
                return isRightToLeft ? System.Windows.MessageBoxOptions.RightAlign | System.Windows.MessageBoxOptions.RtlReading : 0;
            }
        }

        public bool? ShowQuestion(string message)
        {
            return null;
        }

        public bool ShowYesNoQuestion(string message)
        {
           
             // Yes is the default button. Only a Yes answer returns true; No or closing the box
             // returns false.
             if (System.Windows.MessageBox.Show(Resources.QuestionTexts.ShowQuestion(message),
                 Assembly.GetAssembly(typeof(MainWindow)).AssemblyTitle(),
             MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, MessageBoxOptions) == MessageBoxResult.Yes)
             {
                 return true;
               
             }
            return false;
        }
        public bool ShowYesNoQuestion(string message,string title)
        {

            // Same as the overload above but with the caller's title as caption. The parameter
            // order is message then title, the reverse of ShowError(title, message).
            if (System.Windows.MessageBox.Show(Resources.QuestionTexts.ShowQuestion(message),
                title,
            MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, MessageBoxOptions) == MessageBoxResult.Yes)
            {
                return true;

            }
            return false;
        }

        public MessageBoxResult ShowYesNoCancelQuestion(string message)
        {
            // Returns the raw result: Yes, No, or Cancel, which is also what closing the box
            // gives. It shows a warning icon rather than a question mark.
            return MessageBox.Show(Resources.QuestionTexts.ShowQuestion(message), 
                Assembly.GetAssembly(typeof(MainWindow)).AssemblyTitle(),
             MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Yes, MessageBoxOptions);
        }

        public bool ShowExclamation(string message)
        {
            // OK is the default. The result is true only when OK is pressed and false for Cancel
            // or closing.
            return MessageBox.Show(Resources.QuestionTexts.ShowQuestion(message), 
                Assembly.GetAssembly(typeof(MainWindow)).AssemblyTitle(),
                MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions) == MessageBoxResult.OK;
        }

        public void ShowExclamationOk(string message)
        {
            // Dispatcher.Invoke runs the box on the UI thread and blocks the caller until it is
            // dismissed, so this can be called from worker threads. Called on the UI thread, it
            // runs directly.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                MessageBox.Show(Resources.QuestionTexts.ShowQuestion(message),
                    Assembly.GetAssembly(typeof(MainWindow)).AssemblyTitle(),
                    MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions);
            });
        }

        public void ShowError(string message)
        {
            // Same marshalling as ShowExclamationOk, with the error icon and the assembly title as
            // caption.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                MessageBox.Show(Resources.QuestionTexts.ShowQuestion(message), 
                    Assembly.GetAssembly(typeof(MainWindow)).AssemblyTitle(),
                    MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions);
            });
        }
        public void ShowError(string title,string message)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // Only the message goes through ShowQuestion; the caption is the given title as it
                // is.
                MessageBox.Show(Resources.QuestionTexts.ShowQuestion(message),title,
                    MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions);
            });
        }

       

        public void ShowMessage(string message)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // Same buttons, icon, caption and marshalling as ShowExclamationOk.
                MessageBox.Show(Resources.QuestionTexts.ShowQuestion(message),
                    Assembly.GetAssembly(typeof(MainWindow)).AssemblyTitle(), 
                    MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions);
            });
        }
        public string SelectFile(string filepath, string title,bool isImage)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Database files are the default filter. isImage swaps in image types plus an All
            // Files entry, and JPG, being first, is the preselected filter.
            openFileDialog.Filter = "Lê file (*.db)|*.db";
            if (isImage)
            {
                openFileDialog.Filter = "JPG file (*.jpg,*.jpeg)|*.jpg;*.jpeg|GIF file (*.gif)|*.gif|PNG file (*.png)|*.png|All Files|*.*";
            }
            
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion(title);
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so browsing does not change how relative paths resolve.
            openFileDialog.RestoreDirectory = true;
            // Pre-fills only when the folder part of filepath exists: folder\a.db opens in folder
            // with a.db filled in. A null path gives a null folder, which Directory.Exists reports
            // as missing.
            if (Directory.Exists(Path.GetDirectoryName(filepath)))
            {
                openFileDialog.InitialDirectory = Path.GetDirectoryName(filepath);
                openFileDialog.FileName = Path.GetFileName(filepath);
            }
            // ShowDialog returns a nullable bool whose Value is true only when a file was
            // accepted; cancelling makes the method return null.
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        /// <summary>
        /// Same pre-fill rule as SelectFile. With multiselect on, it returns every chosen path from
        /// FileNames, or null on cancel.
        /// </summary>
        public string[] SelectFiles(string filepath, string title)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Lê file (*.db)|*.db";
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion(title);
            openFileDialog.Multiselect = true;
            if (Directory.Exists(Path.GetDirectoryName(filepath)))
            {
                openFileDialog.InitialDirectory = Path.GetDirectoryName(filepath);
                openFileDialog.FileName = Path.GetFileName(filepath);
            }
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileNames;
            }
            return null;
        }
        public string SelectISOFile()
        {
            // Like most pickers below, this uses a fixed filter and a title passed through
            // ShowQuestion, and returns the single chosen path or null on cancel.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Lê file (*.iso)|*.iso";
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion("Chọn file cấu hình thiết bị");
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        public string SelectDBFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Lê file (*.data)|*.data";
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion("Chọn file cấu hình thiết bị");
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        public string SelectBookCatDataBase()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Bookcat file (*.data)|*.data";
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion("Chọn fire dữ liệu");
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        public string SelectCalibreDataBase()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Calibre database (*.db)|*.db";
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion("Chọn fire dữ liệu");
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        public string SelectTXTFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Text file (*.txt)|*.txt";
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion("Chọn file dữ liệu thanh toán");
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        public string SelectXMLFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "XML file (*.xml)|*.xml";
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion("Chọn file dữ liệu thanh toán");
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        public string OpenXMLFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Pdplanhdao file (*.xml)|*.xml";
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion("Chọn file chỉ đạo");
            // Browsing starts in the executable's folder, taken from the Windows Forms
            // Application.StartupPath.
            openFileDialog.InitialDirectory = Application.StartupPath;
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        public string SelectCSVFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "CSV file (*.csv)|*.csv";
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion("Chọn file dữ liệu");
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        public string SaveCSVFile(string title)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "CSV file (*.csv)|*.csv";
            saveFileDialog.Title = Resources.QuestionTexts.ShowQuestion(title);
            // Returns the chosen target path or null. The save dialog does not create the file;
            // writing it is up to the caller.
            if (saveFileDialog.ShowDialog().Value)
            {
                return saveFileDialog.FileName;
            }
            return null;
        }
        public string OpenSDFFile(string title)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Sdf file (*.sdf)|*.sdf";
            // The title is shown as given, without going through ShowQuestion.
            openFileDialog.Title = title;
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        public string OpenTXTCSVFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "CSV, TXT file (*.csv,*.txt)|*.csv;*.txt";
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion("Chọn file dữ liệu");
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        public string SelectImageFile(string filename)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "JPG file (*.jpg,*.jpeg)|*.jpg;*.jpeg|GIF file (*.gif)|*.gif|PNG file (*.png)|*.png|All Files|*.*";
            openFileDialog.Multiselect = false;
            // filename is appended before translation, so ShowQuestion receives the combined
            // title.
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion("Chọn ảnh cho " + filename);
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }
        public string SelectEbookFile(string filename,string folder)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "xml, isf,.ibf,.ict file (*.xml, *.ict, *.ibf, *.isf)|*.xml;*.isf;*.ict;*.ibf;";
            openFileDialog.Multiselect = false;
            openFileDialog.Title = Resources.QuestionTexts.ShowQuestion("Chọn file " + filename);
            // Browsing starts in folder. A single file is returned, or null on cancel.
            openFileDialog.InitialDirectory = folder;
            if (openFileDialog.ShowDialog().Value)
            {
                return openFileDialog.FileName;
            }
            return null;
        }

        /// <summary>
        /// The most recent dialog from either CopyMoveFile overload, exposed as IComponent through
        /// FolderDialog. It is null until one of them runs and is replaced on each call.
        /// </summary>
        FolderBrowserDialog fbd ;

        public IComponent FolderDialog
        {
            get { return fbd; }
        }

        /// <summary>
        /// Copy Move File
        /// </summary>
        /// <param name="isCopy">true if copy,false if move</param>
        public string CopyMoveFile(bool isCopy, string file, object owner)
        {
            // Only asks for a destination folder and returns it, or null on cancel. Nothing is
            // copied or moved here; isCopy only picks the prompt text.
            fbd = new FolderBrowserDialog();
            fbd.Description = (isCopy ? Resources.QuestionTexts.CopyTo : Resources.QuestionTexts.MoveTo) + "?";
            // owner must be a WPF Window, because the hard cast throws otherwise. WindowWrapper
            // hands its handle to WinForms, so the folder browser is modal to that window.
            System.Windows.Forms.IWin32Window iWind = new WindowWrapper((System.Windows.Window)owner);
            if (fbd.ShowDialog(iWind) == DialogResult.OK)
            {
                return fbd.SelectedPath;
            }
            return null;
        }
        public string GetCopyMoveFolder()
        {
            return null;
        }
        public string CopyMoveFile(bool isCopy,string file,string folder,object owner)
        {
            // Starts at folder and shows no description. Cancelling returns an empty string rather
            // than null, so callers must test for emptiness.
            fbd = new FolderBrowserDialog();
            fbd.SelectedPath = folder;
            System.Windows.Forms.IWin32Window iWind = new WindowWrapper((System.Windows.Window)owner);
            if (fbd.ShowDialog(iWind) == DialogResult.OK)
            {
                return fbd.SelectedPath;
            }
            return "";
        }
        public string SelectFolder(string dir)
        {
            // Opens without an owner window, starting at dir, and returns null on cancel.
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = Resources.QuestionTexts.SelectFolder;
            dlg.SelectedPath = dir;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                return dlg.SelectedPath;
            }
            return null;

        }
        public void CopyToClipboard(string text)
        {
            // Old clipboard content is cleared before the text is set. Clipboard access needs an
            // STA thread such as the UI thread, and SetText rejects null.
            System.Windows.Clipboard.Clear();
            System.Windows.Clipboard.SetText(text);
        }
        public string ProductName
        {
            get
            {
                try
                {
                    // GetCustomAttribute returns null when the assembly has no product attribute,
                    // and reading Product then throws. The catch turns that into the name of the
                    // WPF resource assembly.
                    return ((System.Reflection.AssemblyProductAttribute)Attribute.GetCustomAttribute(System.Reflection.Assembly.GetAssembly(typeof(Applications.ViewModels.ShellViewModel)), typeof(System.Reflection.AssemblyProductAttribute), false)).Product;
                }
                catch
                {
                    return System.Windows.Application.ResourceAssembly.GetName().Name;
                }
            }
        }
        public string Version
        {
            get
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof(Applications.ViewModels.ShellViewModel));
                try
                {
                    return assembly.GetName().Version.ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
        // Get version information about an application
        public static string ProgramVersion
        {
            get
            {
                string version = null;
                try
                {
                    // Get a reference to the assembly the type is defined in, 
                    // and use it to retrieve AssemblyName object from it
                    System.Reflection.AssemblyName assemblyName =
                        (System.Reflection.Assembly.GetAssembly(typeof(Applications.ViewModels.ShellViewModel))).GetName();
                    // Get the version from the AssemblyName object
                    version = assemblyName.Version.ToString();
                    int len = version.IndexOf(".");
                    if (len > 0)
                    {
                        string firstVersion = version.Substring(0, len);
                        string others = version.Substring(len, version.Length - len);

                        return firstVersion + others;
                    }
                    else
                        return version;
                }
                catch { }
 

                // Return the version, which may still be null
                return version;
            }
        } // ProgramVersion

        /// <summary>
        /// Copies the file in CopyFileWindow, which shows the progress and can cancel the copy.
        /// </summary>
        public bool CopyFile(string source, string destination, object owner)
        {
            // A non-Window owner becomes a null Owner. ShowDialog blocks until the window closes,
            // and the result is the window's IsComplete flag.
            var window = new CopyFileWindow(source, destination) { Owner = owner as System.Windows.Window };
            window.ShowDialog();
            return window.IsComplete;
        }
    }
    /// <summary>
    /// Adapts a WPF Window to the Windows Forms IWin32Window so WinForms dialogs can take it as
    /// owner.
    /// </summary>
    class WindowWrapper : System.Windows.Forms.IWin32Window 
    {
        public WindowWrapper(System.Windows.Window window) 
        { 
            // The handle is read once here; a window whose native handle does not exist yet gives
            // IntPtr.Zero.
            _hwnd = new System.Windows.Interop.WindowInteropHelper(window).Handle; 
        } 
        public IntPtr Handle 
        { 
            get { return _hwnd; } 
        } 
        private IntPtr _hwnd; 
    
    }
}
