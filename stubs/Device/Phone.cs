// Stand-in for the phone (the Android host of the app), headless: with public members of Xamarin.Forms
// 5.0.0.2662 it gives the app a UI thread, timers and platform services, enables its pages, shows them
// (Appearing/Disappearing) and records its alerts, action sheets and opened URIs. The start and the tests drive it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIns
{
    public record Dialog(string Kind, string Title, string Message, string[] Buttons, object Answer);

    public partial class Phone : IPlatformServices, ISystemResourcesProvider, IDeserializer, IDisposable
    {
        // One UI thread per process, as on a phone; Xamarin.Forms' own state is process-wide too.
        static readonly UiLoop Loop = new UiLoop();
        static int http;
        static readonly HttpRequests HttpCounter = new HttpRequests();

        public Application App { get; private set; }
        public readonly List<Dialog> Dialogs = new List<Dialog>();
        public readonly ConcurrentQueue<object> Answers = new ConcurrentQueue<object>();
        public readonly List<Uri> OpenedUris = new List<Uri>();
        public readonly List<Exception> Errors = new List<Exception>();
        public Action<string> Log = Console.WriteLine;
        public Func<Page> TopPopup = () => null;
        public int TimeoutMs = 20000;
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        Page shown, shownPopup;

        public Phone()
        {
            Device.PlatformServices = this;
            Device.Info = new ScreenInfo();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
            DependencyService.RegisterSingleton<IDeserializer>(this);
            Loop.Error = e => { Errors.Add(e); Log("[error] " + e); };
            Loop.AfterEach = Show;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, a) =>
                Ask("alert", a.Title, a.Message, new[] { a.Accept, a.Cancel }, x => a.SetResult(x is bool b ? b : Equals(x, a.Accept))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, a) =>
                Ask("sheet", a.Title, null, a.Buttons.Append(a.Destruction).Append(a.Cancel).ToArray(), x => a.SetResult(x as string ?? a.Cancel)));
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
        }

        /// <summary>Starts the app as a phone does: new app, SendStart, MainPage.SendAppearing; then waits until idle.</summary>
        public void Start(Func<Application> newApp) => Run(() =>
        {
            App = newApp();
            App.DescendantAdded += (s, e) => { if (e.Element is Page p) p.IsPlatformEnabled = true; };
            App.SendStart();
            if (App.MainPage == null) return;
            App.MainPage.IsPlatformEnabled = true;
            App.MainPage.SendAppearing();
        });

        /// <summary>The next alert or action sheet gets this answer (bool or button text); with none queued, cancel.</summary>
        public void Answer(object answer) => Answers.Enqueue(answer);

        void Ask(string kind, string title, string message, string[] buttons, Action<object> answer)
        {
            Answers.TryDequeue(out var x);
            buttons = buttons.Where(b => b != null).ToArray();
            Dialogs.Add(new Dialog(kind, title, message, buttons, x));
            Log($"[{kind}] {title}: {message} [{string.Join(" | ", buttons)}] -> {x ?? "cancel"}");
            Loop.Post(_ => answer(x), null);
        }

        /// <summary>Runs the action on the UI thread, then waits until the app is idle.</summary>
        public void Run(Action action)
        {
            if (Thread.CurrentThread == Loop.Thread) { action(); return; }
            Get(() => { action(); return 0; });
            Idle();
        }

        /// <summary>Reads something on the UI thread.</summary>
        public T Get<T>(Func<T> read)
        {
            if (Thread.CurrentThread == Loop.Thread) return read();
            var done = new TaskCompletionSource<T>();
            Loop.Post(_ => { try { done.SetResult(read()); } catch (Exception e) { done.SetException(e); } }, null);
            if (Task.WaitAny(done.Task, Task.Delay(TimeoutMs)) != 0) throw new TimeoutException("the UI thread is stuck");
            return done.Task.GetAwaiter().GetResult();
        }

        /// <summary>Waits until nothing is queued on the UI thread, no HTTP request is open and no async handler
        /// runs (an async handler that waits for the user counts as idle after 8 s of quiet, longer than any of its pauses between toasts or polls). False on timeout.</summary>
        public bool Idle(int timeoutMs = 0)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs > 0 ? timeoutMs : TimeoutMs);
            var quiet = DateTime.UtcNow;
            for (long ran = -1; DateTime.UtcNow < end; Thread.Sleep(10))
            {
                if (Loop.Pending > 0 || http > 0 || Loop.Ran != ran) { ran = Loop.Ran; quiet = DateTime.UtcNow; continue; }
                var ms = (DateTime.UtcNow - quiet).TotalMilliseconds;
                if (ms > 50 && Loop.Operations == 0 || ms > 8000) return true;
            }
            return false;
        }

        /// <summary>Waits (running nothing) until the condition, read on the UI thread, holds. False on timeout.</summary>
        public bool WaitFor(Func<bool> condition, int timeoutMs = 0)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs > 0 ? timeoutMs : TimeoutMs);
            while (!Get(condition)) { if (DateTime.UtcNow > end) return false; Thread.Sleep(20); }
            return true;
        }

        /// <summary>The page on the screen: the top popup, else the top modal page, else MainPage, down to the current child.</summary>
        public Page CurrentPage => Get(() => TopPopup() ?? BasePage());

        Page BasePage()
        {
            var page = App?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? App?.MainPage;
            while (page is IPageContainer<Page> c && c.CurrentPage != null) page = c.CurrentPage;
            return page;
        }

        // What the platform does after every piece of UI work: the page now on screen is enabled and appears.
        void Show()
        {
            if (App == null) return;
            Show(ref shown, BasePage());
            Show(ref shownPopup, TopPopup());
        }

        void Show(ref Page current, Page top)
        {
            if (top == current) return;
            current?.SendDisappearing();
            current = top;
            if (top == null) return;
            for (Element e = top; e is Page p; e = e.Parent) p.IsPlatformEnabled = true;
            top.SendAppearing();
            Log($"[page] {top.GetType().Name} \"{top.Title}\"");
        }

        /// <summary>The visible texts of a page (default: the current one): its title, toolbar items, labels,
        /// buttons, entries (text or placeholder), pickers and the items of lists (built from their templates).</summary>
        public List<string> Texts(Page page = null) => Get(() =>
            Views(page ?? CurrentPage).Select(TextOf).Where(t => !string.IsNullOrEmpty(t)).ToList());

        public string Screen() => Get(() => { var p = CurrentPage; return p == null ? "(no page)" : $"{p.GetType().Name}: {string.Join(" | ", Texts(p))}"; });

        static string TextOf(Element e) => e switch
        {
            Page p => p.Title,
            Label l => l.Text ?? l.FormattedText?.ToString(),
            Button b => b.Text,
            Entry x => string.IsNullOrEmpty(x.Text) ? x.Placeholder : x.Text,
            Editor x => string.IsNullOrEmpty(x.Text) ? x.Placeholder : x.Text,
            Picker x => x.SelectedItem?.ToString() ?? x.Title,
            DatePicker x => x.Date.ToString(x.Format),
            TextCell x => x.Text,
            MenuItem x => x.Text,
            _ => null
        };

        /// <summary>The visible elements under root, depth first, with each list's items built from its template.</summary>
        public static IEnumerable<Element> Views(Element root)
        {
            if (root == null || root is VisualElement v && !v.IsVisible) yield break;
            yield return root;
            var children = ((IElementController)root).LogicalChildren.AsEnumerable();
            if (root is Page p) children = p.ToolbarItems.Concat(children);
            foreach (var c in children.Concat(Items(root)))
                foreach (var d in Views(c)) yield return d;
        }

        static IEnumerable<Element> Items(Element list)
        {
            var t = list.GetType();
            if (!(t.GetProperty("ItemTemplate")?.GetValue(list) is DataTemplate template) || !(t.GetProperty("ItemsSource")?.GetValue(list) is IEnumerable items)) yield break;
            foreach (var item in items)
                if ((template is DataTemplateSelector s ? s.SelectTemplate(item, list) : template).CreateContent() is Element e)
                {
                    e.BindingContext = item;
                    yield return e;
                }
        }

        /// <summary>A view of the current page by its x:Name (or StyleId), or null.</summary>
        public T Find<T>(string name) where T : Element => Get(() => Named<T>(CurrentPage, name));

        static T Named<T>(Page page, string name) where T : Element =>
            NameScope.GetNameScope(page)?.FindByName(name) as T ?? Views(page).OfType<T>().FirstOrDefault(e => e.StyleId == name);

        /// <summary>Taps the view named so (x:Name) or showing that text on the current page: a button's click,
        /// a toolbar item's activation, else the nearest tap gesture recognizer (command and Tapped handler).</summary>
        public void Tap(string nameOrText) => Run(() =>
        {
            var page = CurrentPage;
            Tap(Named<Element>(page, nameOrText) ?? Views(page).FirstOrDefault(e => !(e is Page) && TextOf(e) == nameOrText)
                ?? throw new InvalidOperationException($"nothing named or showing '{nameOrText}' on {Screen()}"));
        });

        public void Tap(Element view) => Run(() =>
        {
            switch (view)
            {
                case Button b: b.SendClicked(); return;
                case ImageButton b: b.SendClicked(); return;
                case IMenuItemController m: m.Activate(); return;
            }
            for (var e = view; e != null; e = e.Parent)
                if (e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer g) { g.SendTapped(v); return; }
            throw new InvalidOperationException($"{view} takes no tap");
        });

        /// <summary>Taps a row of a ListView: selects its item and raises ItemSelected and ItemTapped.</summary>
        public void TapRow(string listName, int index) => Run(() => Find<ListView>(listName).NotifyRowTapped(index, null));

        /// <summary>Types into the Entry or Editor named so.</summary>
        public void Type(string name, string text) => Run(() =>
        {
            var view = Find<InputView>(name) ?? throw new InvalidOperationException($"no input '{name}' on {Screen()}");
            view.Text = text;
        });

        public void Execute(System.Windows.Input.ICommand command, object parameter = null) => Run(() => command.Execute(parameter));

        // Counts HttpClient sends from start to stop; a send stops only once its reply's body is read, so the
        // gap before the app's continuation is queued on the UI thread is not taken for idle.
        class HttpRequests : EventListener
        {
            protected override void OnEventSourceCreated(EventSource source)
            {
                if (source.Name == "System.Net.Http") EnableEvents(source, EventLevel.Informational);
            }

            protected override void OnEventWritten(EventWrittenEventArgs e)
            {
                if (e.EventName == "RequestStart") Interlocked.Increment(ref http);
                else if (e.EventName == "RequestStop") Interlocked.Decrement(ref http);
            }
        }

        // IPlatformServices: what Device.* asks of the host.
        bool IPlatformServices.IsInvokeRequired => Thread.CurrentThread != Loop.Thread;
        string IPlatformServices.RuntimePlatform => Device.Android;
        OSAppTheme IPlatformServices.RequestedTheme => OSAppTheme.Light;
        void IPlatformServices.BeginInvokeOnMainThread(Action action) => Loop.Post(_ => action(), null);
        Ticker IPlatformServices.CreateTicker() => new LoopTicker();
        Assembly[] IPlatformServices.GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        string IPlatformServices.GetHash(string input) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        string IPlatformServices.GetMD5Hash(string input) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        Color IPlatformServices.GetNamedColor(string name) => Color.Default;
        SizeRequest IPlatformServices.GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        Task<Stream> IPlatformServices.GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("the phone stand-in loads no images");
        IIsolatedStorageFile IPlatformServices.GetUserStoreForApplication() => new Storage();
        void IPlatformServices.QuitApplication() { }
        void IPlatformServices.OpenUriAction(Uri uri) { OpenedUris.Add(uri); Log("[open] " + uri); }
        void IPlatformServices.StartTimer(TimeSpan interval, Func<bool> callback) =>
            Task.Delay(interval).ContinueWith(_ => Loop.Post(s => { if (callback()) Device.StartTimer(interval, callback); }, null));
        double IPlatformServices.GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small => 12, NamedSize.Caption => 12, NamedSize.Subtitle => 16,
            NamedSize.Medium => 17, NamedSize.Header => 19, NamedSize.Large => 22, NamedSize.Title => 24, _ => 14
        };

        IResourceDictionary ISystemResourcesProvider.GetSystemResources() => new ResourceDictionary();

        // Application.Properties live as long as the phone.
        Task<IDictionary<string, object>> IDeserializer.DeserializePropertiesAsync() =>
            Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(properties));
        Task IDeserializer.SerializePropertiesAsync(IDictionary<string, object> values)
        {
            properties.Clear();
            foreach (var kv in values) properties[kv.Key] = kv.Value;
            return Task.CompletedTask;
        }

        // The app's isolated storage (UriImageSource keeps its image cache there): a folder in the phone's data folder.
        class Storage : IIsolatedStorageFile
        {
            static string Full(string path) => Path.Combine(PhoneState.DataFolder, "IsolatedStorage", path);
            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
        }

        class ScreenInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        // Animation frames every 16 ms on the UI thread while Xamarin.Forms wants them.
        class LoopTicker : Ticker
        {
            bool on;
            protected override void EnableTimer() { on = true; Device.StartTimer(TimeSpan.FromMilliseconds(16), () => { if (on) SendSignals(16); return on; }); }
            protected override void DisableTimer() => on = false;
        }

        // The UI thread: a queue of work run one at a time, which is also the SynchronizationContext that the
        // app's awaits return to; it counts queued work and running async void handlers so Idle can tell.
        class UiLoop : SynchronizationContext
        {
            readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
            int pending, operations;
            public long Ran;
            public readonly Thread Thread;
            public Action<Exception> Error = Console.WriteLine;
            public Action AfterEach = () => { };

            public UiLoop()
            {
                Thread = new Thread(() =>
                {
                    SetSynchronizationContext(this);
                    foreach (var (work, state) in queue.GetConsumingEnumerable())
                    {
                        try { work(state); AfterEach(); }
                        catch (Exception e) { Error(e); }
                        Interlocked.Increment(ref Ran);
                        Interlocked.Decrement(ref pending);
                    }
                }) { IsBackground = true, Name = "UI" };
                Thread.Start();
            }

            public int Pending => pending;
            public int Operations => operations;
            public override void Post(SendOrPostCallback work, object state) { Interlocked.Increment(ref pending); queue.Add((work, state)); }
            public override void Send(SendOrPostCallback work, object state)
            {
                if (Thread.CurrentThread == Thread) { work(state); return; }
                using var done = new ManualResetEventSlim();
                Post(s => { try { work(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
            public override void OperationStarted() => Interlocked.Increment(ref operations);
            public override void OperationCompleted() => Interlocked.Decrement(ref operations);
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
