/*
 * Runs the app end to end against the server in the same process. It points the app at that server
 * and a per-run device folder through environment variables. Console output is kept as screen
 * lines, and alerts and action sheets are answered with settable values. Every
 * "ApplicationUpdated" message from the app is counted. Tests use Ui to run code on the app side,
 * Until to poll, Mark with UntilShown to wait for new output, and Sync to wait for the sync that
 * follows a change. The server, screen lines and sync count live for the whole collection, so each
 * test sets up its own user and page.
 */
extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Android.App;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using SQLite;
using Velnefen.Droid;
using Velnefen.Framework;
using Velnefen.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ServerData = server::Velnefen.Server.ServerData;

namespace Velnefen.Tests
{
    // The server replacement on a free loopback port with the tests' seed, and the app started from its icon, storing in a temporary folder.
    public class AppFixture : IDisposable
    {
        /// <summary>
        /// Written by ScreenWriter and read by Mark and Shown; all three lock on the list itself.
        /// </summary>
        readonly List<string> _screen = new List<string>();
        readonly string _folder = Path.Combine(Path.GetTempPath(), "velnefen-tests-" + Guid.NewGuid().ToString("N"));
        readonly int _port;
        WebApplication _server;
        /// <summary>
        /// Raised with Interlocked from the MessagingCenter callback and read by Until, Sync and
        /// Restart.
        /// </summary>
        int _syncs;

        public AppFixture()
        {
            Directory.CreateDirectory(_folder);
            File.Copy("seed.json", Path.Combine(_folder, "seed.json"));
            // Binding port 0 lets the OS pick a free loopback port, which is released and handed
            // to every later StartServer so the URL given to the app stays valid across server
            // restarts.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            StartServer();
            Environment.SetEnvironmentVariable("VELNEFEN_SERVER_URL", "http://127.0.0.1:" + _port);
            Environment.SetEnvironmentVariable("VELNEFEN_DEVICE_DIR", Path.Combine(_folder, "device"));
            Console.SetOut(new ScreenWriter(_screen));
            // Subscriptions come before TapIcon, so the first sync is counted and any alert shown
            // at startup is answered; the constructor then waits for that first sync.
            MessagingCenter.Subscribe<App>(this, "ApplicationUpdated", app => Interlocked.Increment(ref _syncs));
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, a) => a.SetResult(AlertAnswer));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, a) => a.SetResult(SheetAnswer));
            Phone.TapIcon(typeof(MainActivity).Assembly);
            Until(() => _syncs > 0);
        }

        /// <summary>
        /// True by default so every confirmation is accepted unless a test changes it for a moment.
        /// </summary>
        public bool AlertAnswer { get; set; } = true;

        public string SheetAnswer { get; set; }

        /// <summary>
        /// Resolved from the current _server each time, so after a restart it reads the new
        /// server's data.
        /// </summary>
        public ServerData Data => _server.Services.GetRequiredService<ServerData>();

        /// <summary>
        /// Number of screen lines so far; pass it to Shown or UntilShown so only later output
        /// counts.
        /// </summary>
        public int Mark
        {
            get { lock (_screen) return _screen.Count; }
        }

        public static RootView Root => (RootView)Xamarin.Forms.Application.Current.MainPage;

        public static Page CurrentPage => ((NavigationPage)Root.Detail).CurrentPage;

        public void StartServer()
        {
            // Builds a new WebApplication on each call and blocks until it has started.
            _server = server::Velnefen.Server.Program.Create(new[] { "--urls", "http://127.0.0.1:" + _port, "--seed", Path.Combine(_folder, "seed.json") });
            _server.StartAsync().GetAwaiter().GetResult();
        }

        public void StopServer()
        {
            _server.StopAsync().GetAwaiter().GetResult();
        }

        // Does what fails for want of the server while it is down, then waits for the error the app shows.
        public void UntilErrorWhileServerDown(Action action)
        {
            // Mark is taken before the stop so only an error caused by the action counts; the
            // finally block restarts the server even when the wait times out, keeping it up for
            // later tests.
            var mark = Mark;
            StopServer();
            try
            {
                action();
                UntilShown("[hud] error", mark);
            }
            finally
            {
                StartServer();
            }
        }

        public void Restart()
        {
            // Counting from the value before the stop means only a sync of the new app instance
            // ends the wait.
            var before = _syncs;
            Phone.Stop();
            Phone.TapIcon(typeof(MainActivity).Assembly);
            Until(() => _syncs > before);
        }

        // Does what changes the user or the data, then waits for the sync that follows.
        public void Sync(Action action)
        {
            // The count is read before the action so a sync that completes during it still ends
            // the wait.
            var before = _syncs;
            action();
            Until(() => _syncs > before);
        }

        public void SignIn(string username)
        {
            // Does nothing if that user is already current, saving a logout, login and two syncs.
            if (Ui(() => App.Current.CurrentUser.Username) == username)
                return;
            SignOut();
            // Ui hands back the task and .Result blocks outside it, so the UI side is not held
            // while the user is fetched with the tests' password 1234.
            var user = Ui(() => DataManager.Current.GetUser(username, "1234")).Result;
            Sync(() => Ui(() => App.Current.Login(user)));
        }

        public void SignOut()
        {
            // Only when someone is signed in, so Sync waits only where there is a user to log out.
            if (Ui(() => App.Current.IsAuthenticated))
                Sync(() => Ui(() => App.Current.Logout()));
        }

        public T Open<T>(string menuItem) where T : Page
        {
            Ui(() =>
            {
                var menu = (MenuView)Root.Master;
                // First throws if no menu item has that Name.
                menu.FindByName<ListView>("MenuListView").SelectedItem = menu.ViewModel.Items.First(i => i.Name == menuItem);
            });
            Until(() => CurrentPage is T);
            return Ui(() => (T)CurrentPage);
        }

        public void Home()
        {
            // The GoHome task is waited on outside Ui, then the wait goes on until MainView is on
            // top.
            Ui(() => Root.GoHome()).Wait();
            Until(() => CurrentPage is MainView);
        }

        public bool Shown(string text, int from = 0)
        {
            // Searches lines from index from onward; WriteLine(null) stores null, hence the check.
            lock (_screen)
                return _screen.Skip(from).Any(line => line != null && line.Contains(text));
        }

        public void UntilShown(string text, int from)
        {
            Until(() => Shown(text, from));
        }

        public static T Db<T>(Func<SQLiteConnection, T> query)
        {
            // The connection is disposed after the query, so queries must materialize their
            // result, for example with ToArray, before returning.
            using (var connection = DependencyService.Get<IDatabase>().GetConnection())
                return query(connection);
        }

        public static T Ui<T>(Func<T> func)
        {
            // Blocks the test thread until Phone.Invoke has run the function and rethrows its
            // exception.
            return Phone.Invoke(func).GetAwaiter().GetResult();
        }

        public static void Ui(Action action)
        {
            Phone.Invoke(action).GetAwaiter().GetResult();
        }

        public static void Until(Func<bool> condition)
        {
            // Up to 200 checks 50 ms apart, so roughly 10 seconds plus the time of the checks
            // before TimeoutException.
            for (var i = 0; i < 200; i++)
            {
                if (Ui(condition))
                    return;
                Thread.Sleep(50);
            }
            throw new TimeoutException("The app did not get there in time.");
        }

        public static IEnumerable<T> All<T>(Element element)
        {
            // Depth-first over logical children with the element itself first, so First() returns
            // the earliest match in that order.
            if (element is T found)
                yield return found;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in All<T>(child))
                    yield return descendant;
        }

        public static void Click(Page page, string button)
        {
            ((IButtonController)page.FindByName<Button>(button)).SendClicked();
        }

        public static void Toolbar(Page page, string item)
        {
            ((IMenuItemController)page.ToolbarItems.First(t => t.Text == item)).Activate();
        }

        public void Dispose()
        {
            // Stops the app before the server and only then deletes the temporary folder holding
            // the seed copy and the device folder.
            Phone.Stop();
            StopServer();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Records each WriteLine(string) call as one screen line; the other Write overloads are
        /// not overridden here.
        /// </summary>
        class ScreenWriter : TextWriter
        {
            readonly List<string> _lines;

            public ScreenWriter(List<string> lines)
            {
                _lines = lines;
            }

            public override Encoding Encoding => Encoding.UTF8;

            public override void WriteLine(string value)
            {
                lock (_lines)
                    _lines.Add(value);
            }
        }
    }
}
