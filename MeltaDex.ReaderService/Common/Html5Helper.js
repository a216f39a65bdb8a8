// Pages a chapter prepared by Html5Helper: the text flows into columns of the height of the view
// inside x-meltadex, and a page is one width of the view. {START} and {ROOT} are filled in.
(function () {
    var box = document.querySelector('x-meltadex'), root = decodeURI('{ROOT}');
    var page = {START}, total = 1, step = 1;
    // window.external is the reader's ScriptingHelper; outside the reader it is missing.
    function call(action) {
        try { action(); } catch (e) { }
    }
    function layout() {
        step = box.clientWidth + {GAP};
        total = Math.max(1, Math.ceil((box.scrollWidth + {GAP}) / step));
        page = Math.max(1, Math.min(page, total));
    }
    function show() {
        layout();
        box.scrollLeft = (page - 1) * step;
        call(function () { window.external.SetPages(page, total); });
    }
    box.nextpage = function () {
        layout();
        if (page < total) { page++; show(); } else { call(function () { window.external.NextChapter(); }); }
    };
    box.prevpage = function () {
        if (page > 1) { page--; show(); } else { call(function () { window.external.PreviousChapter(); }); }
    };
    box.lastpage = function () {
        layout();
        page = total;
        show();
    };
    window.GotoHash = function (hash) {
        var target = document.getElementById(hash.replace(/^#/, ''));
        if (!target) return;
        page = Math.floor((target.getBoundingClientRect().left - box.getBoundingClientRect().left + box.scrollLeft) / step) + 1;
        show();
    };
    // A click on a picture shows it large: its path relative to the book, or its own file path.
    var images = box.getElementsByTagName('img');
    for (var i = 0; i < images.length; i++) {
        images[i].onclick = function () {
            var src = decodeURI(this.src);
            if (src.indexOf(root) === 0) src = src.substr(root.length);
            else if (src.indexOf('file:///') === 0) src = src.substr(8);
            call(function () { window.external.ShowHtmlImage(src); });
        };
    }
    show();
    // Pictures that load later change the number of pages.
    window.onload = show;
})();
