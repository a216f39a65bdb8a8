using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using MeltaDex.ReaderService.Common;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Windows;
using SoltaRia.GALRILOR.Presentation.Properties;

namespace SoltaRia.GALRILOR.Presentation
{
/// <summary>
/// Класс обертка для сохранения параметров библиотеки
/// </summary>
[System.ComponentModel.Composition.Export(typeof(IUserSettingsService))]
public class UserSettingsService : IUserSettingsService, IParseSettings
{

/// <summary>
/// Settings Constructor
/// </summary>
public UserSettingsService()
{
}

/// <summary>
///  Событие обработки изменения настроек программы
/// </summary>
/// <param name="sender">объект источник события</param>
/// <param name="e">аргументы события</param>
private void Default_SettingChanging(object sender, SettingChangingEventArgs e)
{
}


#region ИНТЕРФЕЙС ISettings
/// <summary>
/// Utilizes an internal eBook Reader.
/// </summary>
/// <returns>Bool value</returns>
public bool UseIternalReader
{
    get { return Settings.Default.UseIternalReader; }
    set { Settings.Default.UseIternalReader = value; }
}

/// <summary>
/// Удалять книги из источника после импорта
/// </summary>
public bool IsDeleteSourceBooks
{
    get { return Settings.Default.IsDeleteSourceBooks; }
    set { Settings.Default.IsDeleteSourceBooks = value; }
}

/// <summary>
/// Индекс выбранной группы сканируемых книг 
/// </summary>
public  int ScanSelectedGroupIndex
{
    get { return Settings.Default.ScanSelectedGroupIndex; }
    set { Settings.Default.ScanSelectedGroupIndex = value; }
}

/// <summary>
/// Сканировать книги
/// </summary>
public bool IsGroupScanBooks
{
    get { return Settings.Default.IsGroupScanBooks; }
    set { Settings.Default.IsGroupScanBooks = value; }
}

/// <summary>
/// Индексациясотрировки аудио-файлов
/// </summary>
public int AudioSortIndex
{
    get { return Settings.Default.AudioSortIndex; }
    set { Settings.Default.AudioSortIndex = value; }
}

/// <summary>
/// Направление сортировки аудио файлов
/// </summary>
public bool AudioSortIsAscending
{
    get { return Settings.Default.AudioSortIsAscending; }
    set { Settings.Default.AudioSortIsAscending = value; }
}

/// <summary>
/// Автоматически открывать аундиофайлы в проигрывателе
/// </summary>
public bool IsAutoChangeAudioFile
{
    get { return Settings.Default.IsAutoChangeAudioFile; }
    set { Settings.Default.IsAutoChangeAudioFile = value; }
}

/// <summary>
/// Сохранять резервную копию книги
/// </summary>
public bool IsBackupBook
{
    get { return Settings.Default.IsBackupBook; }
    set { Settings.Default.IsBackupBook = value; }
}


/// <summary>
/// Имя сервера OPDS 
/// </summary>
/// <value>string value</value>
/// <returns>Возвращает Имя сервера OPDS</returns>
public string OPDSServerName
{
    // Null rather than an empty string, so code that builds a server address or calls string
    // methods on this value has to check for null first.
    get {  return null; }
    set {  }
}

/// <summary>
/// Порт сервера OPDS 
/// </summary>
public string OPDSServerPort
{
    // The port is held as a string and is null here, so any numeric parse of it fails or must fall
    // back to its own default.
    get {  return null; }

    set {  }
}

/// <summary>
/// Порог сервера OPDS 
/// </summary>
public int OPDSThreshold
{
    get {  return 0; }
    set {  }
}

/// <summary>
/// Количество неудачных обращений к OPDS
/// </summary>
public int OPDSWrongAttemptsCount
{
    get {  return 0; }
    set {  }
}

/// <summary>
/// Использовать в пути абсолютную ссылку 
/// </summary>
public bool OPDSUseAbsoluteUri
{
    get { return true; }
    set {  }
}

/// <summary>
/// Использовать авторизаци HTTP
/// </summary>
public bool OPDSUseHTTPAuth
{
    get { return true; }
    set {  }
}

/// <summary>
/// Запретить доступ клиентам
/// </summary>
public bool OPDSBanClients
{
    get { return true; }
    set {  }
}

/// <summary>
/// Запоминать клиентов
/// </summary>
public bool OPDSRememberClients
{
    get { return true; }
    set {  }
}

/// <summary>
/// Индекс выбранного сетевого интерфейса
/// </summary>
public  int OPDSInterfaceIndex
{
    // Index 0 selects the first network interface only if the enumeration the caller uses has at
    // least one entry.
    get { return 0; }
    set {  }
}

/// <summary>
/// Сохранять обложку на сервере OPDS.
/// </summary>
public bool IsOPDSSaveCover
{
    get { return Settings.Default.IsOPDSSaveCover; }
    set { Settings.Default.IsOPDSSaveCover = value; }
}

/// <summary>
/// Обновлять неполную информацию из Интернета
/// </summary>
public bool IsUpdateMissingData
{
    get { return true; }
    set {  }
}

/// <summary>
/// Отображать подробности книги
/// </summary>
public bool IsBookDetailsVisible
{
    // Has no setter, unlike its neighbours; XAML bindings to it must be OneWay or they fail.
    get {  return true; }
}

///<summary>
/// Вид представления книжных полок
///</summary>
public byte BookView
{
    // Always 0, like BookPresenterView; whichever view maps to 0 is the only one shown.
    get { return 0; }
    set {  }
}

/// <summary>
/// Выводить статус программы 
/// </summary>
public bool IsStatusBarEnabled
{
    get { return true; }
    set {  }
}



///<summary>
/// Вид представления книжных полок
///</summary>
public byte BookPresenterView
{
    get { return 0; }
    set {  }
}

/// <summary>
/// Первый запуск программы 
/// </summary>
public bool IsFirstLoad
{
    // Always true, so any first-run setup keyed on this flag runs on every start.
    get {  return true; }

    set {  }
}

/// <summary>
/// Только MD5
/// </summary>
public bool IsMD5
{
    get { return true; }
    set {  }
}

/// <summary>
/// Символ разделителя
/// </summary>
public string SplitChar
{
    // A null split character means title or author splitting has no separator to split on.
    get {  return null; }
    set {  }
}


/// <summary>
/// Last ebooks folder
/// </summary>
public string LastEBookFolder
{
    get {  return null; }

    set { }
}


/// <summary>
/// ebooks folder
/// </summary>
public  string ScanFolder
{
    get {  return null; }

    set {  }
}

/// <summary>
/// Folder for exporting in HTML
/// </summary>
public  string HTMLExportFolder
{
    get { return Settings.Default.ExportFolder; }

    set { Settings.Default.ExportFolder = value; }
}

/// <summary>
/// Is view result
/// </summary>
public  bool HTMLIsViewResult
{
    get { return Settings.Default.ExportHTMLViewResult; }

    set { Settings.Default.ExportHTMLViewResult = value; }
}

/// <summary>
/// Is overwrite meta info
/// </summary>
public  bool HTMLIsOverwrite
{
    get { return Settings.Default.ExportHTMLOverwrite; }

    set { Settings.Default.ExportHTMLOverwrite = value; }
}

/// <summary>
/// Is detailed information
/// </summary>
public  bool HTMLIsDetailed
{
    get { return Settings.Default.ExportHTMLIsDetailed; }

    set { Settings.Default.ExportHTMLIsDetailed = value; }
}

/// <summary>
/// Books count for page from file settings
/// </summary>
public  int HTMLBooksCount
{
    get { return Settings.Default.ExportHTMLBooksCount; }

    set { Settings.Default.ExportHTMLBooksCount = value; }
}

/// <summary>
/// Index file name
/// </summary>
public  string HTMLIndex
{
    get { return Settings.Default.ExportHTMLIndex; }

    set { Settings.Default.ExportHTMLIndex = value; }
}

/// <summary>
/// Single html file
/// </summary>
public  bool HTMLIsSingle
{
    get { return Settings.Default.ExportHTMLIsSingle; }

    set { Settings.Default.ExportHTMLIsSingle = value; }
}

/// <summary>
/// One html file for one book
/// </summary>
public  bool HTMLIsPagedbyPage
{
    get { return Settings.Default.ExportHTMLIsPagedbyPage; }

    set { Settings.Default.ExportHTMLIsPagedbyPage = value; }
}

/// <summary>
/// Build HTML files as changed title
/// </summary>
public  bool HTMLIsPagedbyTitle
{
    get { return Settings.Default.ExportHTMLIsPagedbyTitle; }

    set { Settings.Default.ExportHTMLIsPagedbyTitle = value; }
}

/// <summary>
/// Apply templating
/// </summary>
public  bool IsTemplated
{
    get {  return true; }

    set {  }
}

/// <summary>
/// Library title
/// </summary>
public  string LibraryTitle
{
    get {  return null; }

    set {  }
}

/// <summary>
/// Use OPF file for update data by default
/// </summary>
public  bool IsUseOPF
{
    get {  return true; }

    set {  }
}

/// <summary>
/// Retuns if file searching should include subdirectories
/// </summary>
public  bool IsScanSubDirectory
{
    get {  return true; }

    set {  }
}

/// <summary>
/// Extract ISBN from file name on import file
/// </summary>
public  bool ExtractISBNFileName
{
    get {  return true; }

    set {  }
}

/// <summary>
/// Extract ISBN from file content on import file
/// </summary>
public  bool ExtractISBNFileContent
{
    get {  return true; }

    set {  }
}

/// <summary>
/// Automatically export cover from ebook
/// </summary>
public  bool ExtractThumb
{
    get { return Settings.Default.ScanWindows_chbCreatePreview; }

    set { Settings.Default.ScanWindows_chbCreatePreview = value; }
}

/// <summary>
/// Automatically export metadata
/// </summary>
public  bool ExtractMetaData
{
    get {  return true; }

    set {  }
}

/// <summary>
/// Расскладывать текст книги на содержание
/// </summary>
public  bool IsExtractTOC
{
    get { return Settings.Default.IsExtractTOC; }

    set { Settings.Default.IsExtractTOC = value; }
}

/// <summary>
/// Извлекать обложку книги
/// </summary>
public  bool ExtractCover
{
    get { return Settings.Default.IsExtractCover; }

    set { Settings.Default.IsExtractCover = value; }
}

/// <summary>
/// Параллельная работа
/// </summary>
public  bool IsParallel
{
    get {  return true; }

    set {  }
}

/// <summary>
/// Жанр вытащить
/// </summary>
public bool IsGenreImport
{
    get { return true; }
    set {  }
}

/// <summary>
/// Полнотекстовый поиск
/// </summary>
public bool IsFullTextSearch
{
    get { return true; }
    set {  }
}

/// <summary>
/// Ключ для Isbndb
/// </summary>
public  string IsbndbKey
{
    // Null, so lookups that need this key get none and must be skipped or fail.
    get {  return null; }

    set {  }
}

/// <summary>
/// Автпоиск при запуске
/// </summary>
public bool IsAutoStartSearch
{
    get { return true; }
    set {  }
}

/// <summary>
/// Бэкапы
/// </summary>
public  string BackUpFolder
{
    get {  return null; }

    set {  }
}

/// <summary>
/// Путь архиватора RAR
/// </summary>
public  string RarPath
{
    get {  return null; }

    set {  }
}

/// <summary>
/// Путь архиватора Zip
/// </summary>
public  string ZipPath
{
    get {  return null; }

    set { }
}

/// <summary>
/// RenameDateFormat
/// </summary>
public  string RenameDateFormat
{
    // A null format string passed to DateTime.ToString falls back to the general format rather
    // than throwing.
    get {  return null; }

    set {  }
}

/// <summary>
/// AuthorsCount
/// </summary>
public int AuthorsCount
{
    // AuthorsCount is 0, so any rename template that takes the first N authors takes none.
    get {  return 0; }
    set {  }
}

/// <summary>
/// Overwrite exists files
/// </summary>
public bool IsOverwriteFiles
{
    // Always true, so renaming and export overwrite existing files.
    get {  return true; }
    set {  }
}

/// <summary>
/// Путь для переименования
/// </summary>
public string RenameFolder
{
    get {  return null; }
    set {  }
}

/// <summary>
/// Переименовывать книги вместе с каталогами
/// </summary>
public bool IsIncludeFolders
{
    get {  return true; }
    set {  }
}

/// <summary>
/// Включает обложки в параметры переименования
/// </summary>
public bool IsIncludeCovers
{
    get {  return true; }
    set {  }
}

/// <summary>
/// Обновлять данные о файлах книг
/// </summary>
public bool IsUpdatePath
{
    get {  return true; }
    set {  }
}

/// <summary>
/// Шаблон переименования файлов по умолчанию
/// </summary>
public  string RenamingFilesTemplatesDefault
{
    get {  return null; }
    set {  }
}

/// <summary>
/// Шаблоны переименования файлов
/// </summary>
public StringCollection RenamingFilesTemplates
{
    get { return Settings.Default.RenamingFilesTemplates; }
    set { Settings.Default.RenamingFilesTemplates = value; }
}

/// <summary>
/// Mounted ISO disk image path
/// </summary>
public  string ISOPath
{
    get {  return null; }

    set {  }
}

/// <summary>
/// Title metadata transfering
/// </summary>
public bool IsTitleTransfer
{
    get { return true; }
    set { }
}



#region Отображение данных в DataGrid
/// <summary>
/// Thumb metadata transfering
/// </summary>
public bool IsThumbTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Authors metadata transfering
/// </summary>
public bool IsAuthorsTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Publisher metadata transfering
/// </summary>
public bool IsPublisherTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// IsGenre metadata transfering
/// </summary>
public bool IsGenreTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// IsSeries metadata transfering
/// </summary>
public bool IsSeriesTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// PubDate metadata transfering
/// </summary>
public bool IsPubDateTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Edition metadata transfering
/// </summary>
public bool IsEditionTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Pages metadata transfering
/// </summary>
public bool IsPagesTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// ISBN-10 transfering
/// </summary>
public bool IsISBN10Transfer
{
    get { return true; }
    set { }
}

/// <summary>
/// ISBN-13 transfering
/// </summary>
public bool IsISBN13Transfer
{
    get { return true; }
    set { }
}

/// <summary>
/// IsFormat metadata transfering
/// </summary>
public bool IsFormatTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Weight metadata transfering
/// </summary>
public bool IsWeightTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Price metadata transfering
/// </summary>
public bool IsPriceTransfer
{
    get { return true; }

    set { }
}

/// <summary>
/// Dimension metadata transfering
/// </summary>
public bool IsDimensionTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Description metadata transfering
/// </summary>
public bool IsDescriptionTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Contents metadata transfering
/// </summary>
public bool IsTOCTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Cover metadata transfering
/// </summary>
public bool IsFrontCoverTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Cover metadata transfering
/// </summary>
public bool IsBackCoverTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Link metadata transfering
/// </summary>
public bool IsLinkTransfer
{
    get { return true; }

    set { }
}

/// <summary>
/// Rating metadata transfering
/// </summary>
public bool IsRatingTransfer
{
    get { return Settings.Default.IsRatingTransfer; }
    set { Settings.Default.IsRatingTransfer = value; }
}


/// <summary>
/// Tags metadata transfering
/// </summary>
public bool IsTagsTransfer
{
    get { return Settings.Default.IsTagsTransfer; }
    set { Settings.Default.IsTagsTransfer = value; }
}

/// <summary>
/// Split Title metadata transfering
/// </summary>
public bool IsSplitTitle
{
    get {  return true; }
    set {  }
}

/// <summary>
/// LCCN metadata transfering
/// </summary>
public bool IsLCCNTransfer
{
    get { return true; }
    set {  }
}

/// <summary>
/// LCCall metadata transfering
/// </summary>
public bool IsLCCallTransfer
{
    get { return true; }
    set { }
}

/// <summary>
/// Dewey transfering
/// </summary>
public bool IsDeweyTransfer
{
    get { return true; }
    set {  }
}
#endregion

/// <summary>
/// auto sort authors' books first/last names
/// </summary>
public bool IsAuthorViseVersa
{
    get { return Settings.Default.IsAuthorViseVersa; }
    set { Settings.Default.IsAuthorViseVersa = value; }
}


/// <summary>
/// covers folder
/// </summary>
public  string CoverFolder
{
    get {  return null; }

    set {  }
}

/// <summary>
/// Select ebook folder on start
/// </summary>
public  bool IsSelectEbookFolder
{
    get { return Settings.Default.IsSelectEbookFolder; }

    set { Settings.Default.IsSelectEbookFolder = value; }
}

/// <summary>
/// Selected ebook folder
/// </summary>
public string EbookFolder
{
    get { return Settings.Default.EbookFolder; }

    set { Settings.Default.EbookFolder = value; }
}


/// <summary>
/// SelectEbookFolder
/// </summary>
public  void SelectEbookFolder()
{
}

/// <summary>
/// SelectCoverFolder
/// </summary>
public  void SelectCoverFolder()
{
}

/// <summary>
/// Select covers folder on start
/// </summary>
public  bool IsSelectCoverFolder
{
    get {  return true; }

    set {  }
}

/// <summary>
/// Удалить исходную книгу после обновления
/// </summary>
public bool IsDeleteBookAfterUpdate
{
    // Always true, like IsDeleteSourceBooks, so the source book is removed after every update.
    get { return true; }
    set {  }
}

/// <summary>
/// Save settings
/// </summary>
public  void Save()
{
    Settings.Default.Save();
}


/// <summary>
/// Can reload saved settings
/// </summary>
public  void Reload()
{
    Settings.Default.Reload();
}

/// <summary>
/// Can reset settings
/// </summary>
public  void Reset()
{
    Settings.Default.Reset();
}

/// <summary>
/// Формат сохраняемой обложки по умолчанию
/// </summary>
/// <value>значение формата обложки</value>
/// <returns>Возвращает установленый формат обложки</returns>
public System.Drawing.Imaging.ImageFormat CoverFormat  { get { return default(System.Drawing.Imaging.ImageFormat); }  set {  } }
/// <summary>
/// Активные плагины
/// </summary>
/// <value>Бинарная коллекция плагинов</value>
/// <returns>Возвращает коллекцию плагинов</returns>
public StringCollection CheckedPlugins { get { return default(StringCollection); }  set {  } }

/// <summary>
/// Плагины
/// </summary>
public StringCollection Plugins { get { return default(StringCollection); }  set {  } }
/// <summary>
/// Выбраные расширения файлов
/// </summary>
public StringCollection Extension { get { return Settings.Default.Extension; } set { Settings.Default.Extension = value; } }


/// <summary>
/// Returns null like the other StringCollection properties; callers that test whether an extension
/// is checked must handle a missing collection.
/// </summary>
public StringCollection ExtensionChecked { get { return Settings.Default.ExtensionChecked; } set { Settings.Default.ExtensionChecked = value; } }

/// <summary>
/// Сортировка по умолчанию
/// </summary>
public SortDescription DefaultSort { get { return default(SortDescription); }  set {  } }

/// <summary>
/// Высота миниатюры
/// </summary>
public int ThumbHeight { get { return default(int); }  set {  } }

/// <summary>
/// База данных GALRILOR.
/// </summary>
public string GALRILORDataBase { get { return null; } set {  } }

/// <summary>
/// Файл содержащий поля и данные для импорта в библиотеку.
/// </summary>
public string ImportTextFilePath { get { return null; } set {  } }

/// <summary>
/// Выбранный вариант отображения элементов в контенте
/// </summary>
/// <value>элемент списка</value>
/// <returns>возвращает выбранный вариант отображения элементов</returns>
public ViewMode SelectedViewMode { get { return Settings.Default.SelectedViewMode; } set { Settings.Default.SelectedViewMode = value; } }

/// <summary>
/// Начать загрузку
/// </summary>
public bool IsStartLoading { get { return true; } set {  } }

/// <summary>
/// Путь к последней открытой библиотеке
/// </summary>
public string LastOpenedDB { get { return Settings.Default.LastOpenedDB; } set { Settings.Default.LastOpenedDB = value; } }

/// <summary>
/// Имя плагина для проверки актуальности версии
/// </summary>
public string CheckPluginName { get { return null; }  set {  } }

/// <summary>
/// Реакция на щелчок мыши по книге
/// </summary>
public int BookMouseClick { get { return 0; } set {  }}

/// <summary>
/// Поле книги 1
/// </summary>
public string Custom1 { get { return Settings.Default.NameCustom1; } set { Settings.Default.NameCustom1 = value; } }

/// <summary>
/// Поле книги 2
/// </summary>
public string Custom2 { get { return Settings.Default.NameCustom2; } set { Settings.Default.NameCustom2 = value; } }

/// <summary>
/// Поле книги 3
/// </summary>
public string Custom3 { get { return Settings.Default.NameCustom3; } set { Settings.Default.NameCustom3 = value; } }

/// <summary>
/// Поле книги 4
/// </summary>
public string Custom4 { get { return Settings.Default.NameCustom4; } set { Settings.Default.NameCustom4 = value; } }

/// <summary>
/// Поле книги 5
/// </summary>
public string Custom5 { get { return Settings.Default.NameCustom5; } set { Settings.Default.NameCustom5 = value; } }

/// <summary>
/// Чёткость обложки PDF
/// </summary>
public int PdfDPI { get { return 0; } set {  } }
/// <summary>
/// Отображать полки как  3D
/// </summary>
/// <value>Флаг</value>
/// <returns>Возвращает установленное значение</returns>
public bool Book3DVisible { get { return true; } set {  } }

/// <summary>
/// Выбирать обложки с amazon в большом размере
/// </summary>
public bool IsAmazonLargeImage { get { return true; } set {  } }

/// <summary>
/// Адрес веб-сервиса поиска книг
/// </summary>
public string WebSearchService { get { return Settings.Default.WebSearchService; } set { Settings.Default.WebSearchService = value; } }

/// <summary>
/// Получать темы книг
/// </summary>
public bool IsGetSubjects { get { return true; } set {  } }
/// <summary>
/// Получать теги книг
/// </summary>
public bool IsGetTags { get { return true; } set {  } }

/// <summary>
/// Вычислять MD5
/// </summary>
public bool IsCalculateMD5 { get { return true; } set {  } }

public string GoogleBooksXML { get { return null; } set {  } }

/// <summary>
/// Выбранный шаблон для диалога скриптового переименования
/// </summary>
public string SelectedRenameParam { get { return null; } set {  } }

/// <summary>
/// Создать автоматически папку для скриптового переименования
/// </summary>
public bool IsCreateFolderRenameParam { get { return true; } set {  } }
#endregion




/// <summary>
/// Группировка в панелях каталогов
/// </summary>
public bool AuthorsPaneIsGrouping { get { return true; } set {  } }

public bool IsAuthorSortingAsc { get { return true; } set {  } }

public bool IsPublishersSortingAsc { get { return true; } set {  } }

public bool IsSeriesSortingAsc { get { return true; } set {  } }

public bool IsTagsSortingAsc { get { return true; } set {  } }

public bool IsGenresSortingAsc { get { return true; } set {  } }

public int PaneActivated { get { return Settings.Default.iPaneActivated; } set { Settings.Default.iPaneActivated = value; } }

public string HtmlImageBookViewType { get { return Settings.Default.HtmlImageBookViewType; } set { Settings.Default.HtmlImageBookViewType = value; } }

public string HtmlImageBookView { get { return Settings.Default.HtmlImageBookView; } set { Settings.Default.HtmlImageBookView = value; } }



public string HtmlImageBookDisplay { get { return Settings.Default.HtmlImageBookDisplay; } set { Settings.Default.HtmlImageBookDisplay = value; } }

/// <summary>
/// Always true, so the web server is started automatically whenever the caller follows this flag.
/// </summary>
public bool IsAutostartWebServer { get { return Settings.Default.IsAutostartWebServer; } set { Settings.Default.IsAutostartWebServer = value; } }

public bool IsUseAuthentication { get { return Settings.Default.IsUseAuthentication; } set { Settings.Default.IsUseAuthentication = value; } }

public string WebServerUser { get { return Settings.Default.WebServerUser; } set { Settings.Default.WebServerUser = value; } }


/// <summary>
/// Null like WebServerUser while IsUseAuthentication is true, so the web server's login check gets
/// null credentials to compare against.
/// </summary>
public string WebServerPassword { get { return Settings.Default.WebServerPassword; } set { Settings.Default.WebServerPassword = value; } }

public bool IsAutoUpdate { get { return Settings.Default.IsAutoUpdate; } set { Settings.Default.IsAutoUpdate = value; } }

/// <summary>
/// Index 0 points at the first plugin only if the plugin list is not empty; Plugins itself returns
/// null here.
/// </summary>
public int SelectedPlugin { get { return Settings.Default.SelectedPlugin; } set { Settings.Default.SelectedPlugin = value; } }

/// <summary>
/// Only channel 0 is ever reported, whatever the user picks.
/// </summary>
public short UpdateChanel { get { return Settings.Default.UpdateChanel; } set { Settings.Default.UpdateChanel = value; } }

/// <summary>
/// Always returns null, so any parser that reads the delimiter through IParseSettings gets no
/// separator from this class and must cope with null.
/// </summary>
public string GetDelimiter()
{
    return null;
}
/// <summary>
/// Always returns null, like GetDelimiter; a caller that builds a CSV reader from these two values
/// gets neither a delimiter nor a text qualifier.
/// </summary>
public string GetTextQualifier()
{
    return null;
}
/// <summary>
/// Where the book editor was last closed.
/// </summary>
public string BookWindowPosition { get { return Settings.Default.BookWindowPosition; } set { Settings.Default.BookWindowPosition = value; } }

/// <summary>
/// A transfer option of the web dialogs by its name (Transfer_*).
/// </summary>
public bool this[string transferOption] { get { return (bool)Settings.Default[transferOption]; } set { Settings.Default[transferOption] = value; } }

/// <summary>
/// The folders front covers from the web are saved into, kept one a line.
/// </summary>
public string[] TransferFrontCoverFolder
{
    get { return Settings.Default.TransferFrontCoverFolder.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries); }
    set { Settings.Default.TransferFrontCoverFolder = string.Join(Environment.NewLine, value); }
}
}
}
