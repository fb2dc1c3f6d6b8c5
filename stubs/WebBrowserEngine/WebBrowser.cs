// Stand-in for the engine behind Mono's Windows Forms WebBrowser. Mono looks for one when
// MONO_BROWSER_ENGINE=webkit names it: an assembly mono-webkit with a class Mono.WebKit.WebBrowser.
// Debian ships no engine, and Mono's own fallback throws a NullReferenceException as soon as any
// browser has shut down and a dialog disables the window. This one renders nothing: it keeps the
// address it was sent to, so the preview pane stays blank but the program runs.
namespace Mono.WebKit
{
    using System;

    using Mono.WebBrowser;
    using Mono.WebBrowser.DOM;

#pragma warning disable 67 // the events of the engine interface: a blank page raises none of them
    public class WebBrowser : IWebBrowser
    {
        private Navigation _navigation = new Navigation();
        private bool _initialized;
        private bool _offline;

        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseClick;
        public event NodeEventHandler MouseDoubleClick;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        public bool Initialized
        {
            get { return _initialized; }
        }

        public IWindow Window
        {
            get { return null; }
        }

        public IDocument Document
        {
            get { return null; }
        }

        public bool Offline
        {
            get { return _offline; }
            set { _offline = value; }
        }

        public INavigation Navigation
        {
            get { return _navigation; }
        }

        public bool Load(IntPtr handle, int width, int height)
        {
            _initialized = true;
            return true;
        }

        public void Shutdown()
        {
            _initialized = false;
        }

        public void FocusIn(FocusOption focus)
        {
        }

        public void FocusOut()
        {
        }

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        public void Resize(int width, int height)
        {
        }

        public void Render(byte[] data)
        {
        }

        public void Render(string html)
        {
        }

        public void Render(string html, string uri, string contentType)
        {
        }

        public void ExecuteScript(string script)
        {
        }
    }
#pragma warning restore 67

    /// <summary>
    /// Keeps the address last gone to; there is no history to move through.
    /// </summary>
    public class Navigation : INavigation
    {
        private string _location;

        public bool CanGoBack
        {
            get { return false; }
        }

        public bool CanGoForward
        {
            get { return false; }
        }

        public int HistoryCount
        {
            get { return _location == null ? 0 : 1; }
        }

        public bool Back()
        {
            return false;
        }

        public bool Forward()
        {
            return false;
        }

        public void Home()
        {
        }

        public void Reload()
        {
        }

        public void Reload(ReloadOption option)
        {
        }

        public void Stop()
        {
        }

        public void Go(int index)
        {
        }

        public void Go(int index, bool relative)
        {
        }

        public void Go(string url)
        {
            _location = url;
        }

        public void Go(string url, LoadFlags flags)
        {
            _location = url;
        }
    }
}
