// Stand-in for the mshtml interop interfaces: the browser document, its elements and its events,
// with the members the reader calls. These are plain interfaces, not COM imports, so the real
// browser's objects don't cast to them and the code that reads them finds nothing.
namespace mshtml
{
    public interface HTMLDocument
    {
        IHTMLElement documentElement { get; }

        IHTMLElement body { get; }

        IHTMLElementCollection getElementsByTagName(string v);
    }

    public interface IHTMLElement
    {
    }

    public interface IHTMLElement2
    {
        int scrollHeight { get; }

        int scrollTop { get; set; }
    }

    public interface HTMLHtmlElement : IHTMLElement, IHTMLElement2
    {
        int clientHeight { get; }
    }

    public interface IHTMLElementCollection
    {
        dynamic item(object name, object index);
    }

    public interface IHTMLEventObj
    {
        int wheelDelta { get; }
    }

    public delegate bool HTMLDocumentEvents2_onmousewheelEventHandler(IHTMLEventObj pEvtObj);

    public interface HTMLDocumentEvents2_Event
    {
        event HTMLDocumentEvents2_onmousewheelEventHandler onmousewheel;
    }
}
