/*
 * Contract for a paged search results view, exposing the search term, title, page number and size,
 * totals, the current and to-add result lists, and finished and integer update event providers.
 */
using com.amazon.foundation;
using com.amazon.kcp.Internal.webservices;

namespace App.Search
{
	internal interface ISearchResultsView
	{
		IEventProvider getFinishedEvent();

		int getModelType();

		int getPageNumber();

		int getPageSize();

		WebServiceObjectList getResultList();

		WebServiceObjectList getResultListToAdd();

		string getSearchTerm();

		int getTotalBooks();

		int getTotalItems();

		int getTotalPages();

		int getTotalReceived();

		IIntEventProvider getUpdateEvent();

		string getViewTitle();

		bool hasResults();

		void listModified();
	}
}
