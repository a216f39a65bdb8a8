using System.Collections.Generic;

namespace AmazonHelper
{
    public interface IPluginBase
    {
        bool IsAdvancedSearch { get; set; }

        bool IsGetSubjects { get; set; }

        bool IsGetTags { get; set; }

        bool IsJumbo { get; set; }

        bool IsSearchAuthors { get; set; }

        /// <summary>
        /// The page of results to request.
        /// </summary>
        int ItemPage { get; set; }

        /// <summary>
        /// Results has only a getter, so callers can read or change the list but never replace it.
        /// </summary>
        List<WebBook> Results { get; }

        /// <summary>
        /// Returns nothing, so the outcome is read afterwards from Results, TotalPages and
        /// TotalBaseBookInfos.
        /// </summary>
        void Searching(string searchquery);

        int TotalBaseBookInfos { get; set; }

        int TotalPages { get; set; }

        bool IsChecked { get; set; }

        /// <summary>
        /// Сайт, на котором ищется книга
        /// </summary>
        string Site { get; set; }

        /// <summary>
        /// Картинка 30 на 30 пикселей, PNG, например, флаг страны 
        /// </summary>
        byte[] Icon { get; }

        /// <summary>
        /// Имя плагина для отображения, например, - Amazon (British)
        /// </summary>
        string Key { get; set; }

        /// <summary>
        /// Имя плагина неизменяемое, например, - england.Пользователь не будет его изменять, должна выдерживаться уникальность имён плагинов
        /// </summary>
        string Name { get; }
    }
}
