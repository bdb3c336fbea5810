/*
 * End-to-end tests of the account screens: login, signup and its validators, logout, settings and
 * the profile photo. Each test first brings the shared app to a known state with SignOut, SignIn
 * or Home. It then acts through the real pages and checks three places: the app's UI and user, the
 * local database, and the server's data. Screen output is matched only from a Mark taken just
 * before the action, so messages from earlier tests or attempts never satisfy a wait.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Velnefen.Droid;
using Velnefen.Framework;
using Velnefen.Models;
using Velnefen.Views;
using Xamarin.Forms;
using Xunit;
using static Velnefen.Tests.AppFixture;

namespace Velnefen.Tests
{
    [Collection("App")]
    public class AccountTests
    {
        readonly AppFixture _app;

        public AccountTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Signs out first because the toolbar items these tests name belong to the signed-out main
        /// page, whose items are checked at the end of the logout test.
        /// </summary>
        Page OpenFromMainPage<T>(string toolbarItem) where T : Page
        {
            _app.SignOut();
            _app.Home();
            Ui(() => Toolbar(CurrentPage, toolbarItem));
            Until(() => CurrentPage is T);
            return Ui(() => CurrentPage);
        }

        /// <summary>
        /// Waits until the page is no longer busy so an earlier attempt has finished before the
        /// fields are overwritten and Login is clicked again.
        /// </summary>
        void TryLogin(Page page, string username, string password)
        {
            Until(() => !page.IsBusy);
            Ui(() =>
            {
                page.FindByName<Entry>("Username").Text = username;
                page.FindByName<Entry>("Password").Text = password;
                Click(page, "Login");
            });
        }

        [Fact]
        public void LoginStoresTheUserAndTheSyncFollowsIt()
        {
            var page = OpenFromMainPage<LoginView>("ورود");
            Ui(() => page.FindByName<Entry>("Username").Text = "1001");
            // With only the username filled the Login button stays disabled.
            Assert.False(Ui(() => page.FindByName<Button>("Login").IsEnabled));
            // Login is wrapped in Sync because it is followed by a sync, and the local table
            // checks below would otherwise race it.
            _app.Sync(() => TryLogin(page, "1001", "1234"));
            Until(() => CurrentPage is MainView);
            Assert.Equal("1001", Ui(() => DataManager.Current.GetApplicationUser().Username));
            // After login the toolbar holds only the one item that logs out.
            Assert.Equal(new[] { "خروج" }, Ui(() => CurrentPage.ToolbarItems.Select(t => t.Text).ToArray()));
            Assert.Equal(new[] { 1 }, Db(c => c.Table<EventModel>().Select(e => e.Id).ToArray()));
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAnInactiveUserAndAServerThatIsDown()
        {
            var page = OpenFromMainPage<LoginView>("ورود");
            // A fresh mark before each attempt ties each expected alert to that attempt alone.
            var mark = _app.Mark;
            TryLogin(page, "1001", "4321");
            _app.UntilShown("[alert] خطا: نام کاربری یا رمز عبور صحیح نمیباشد", mark);
            mark = _app.Mark;
            TryLogin(page, "1002", "1234");
            _app.UntilShown("[alert] پیام: منتظر تایید شدن کاربر از سوی واحد فناوری اطلاعات باشید", mark);
            // The third attempt has the right credentials but the server is stopped, so the app
            // shows the error HUD, stays on LoginView and leaves no user signed in.
            _app.UntilErrorWhileServerDown(() => TryLogin(page, "1001", "1234"));
            Until(() => !page.IsBusy);
            Assert.False(Ui(() => App.Current.IsAuthenticated));
            Assert.IsType<LoginView>(Ui(() => CurrentPage));
        }

        /// <summary>
        /// Fills every field with a valid value so each validator case can break just one;
        /// GroupPicker index 1 is the entry the success test later expects as GroupId 2.
        /// </summary>
        void FillSignup(Page page, string membershipId)
        {
            Ui(() =>
            {
                page.FindByName<Entry>("MembershipId").Text = membershipId;
                page.FindByName<Entry>("Password").Text = "secret";
                page.FindByName<Entry>("FirstName").Text = "سارا";
                page.FindByName<Entry>("LastName").Text = "نوری";
                page.FindByName<Picker>("GenderPicker").SelectedIndex = 1;
                page.FindByName<Entry>("MobilePhone").Text = "09120000009";
                page.FindByName<Entry>("Email").Text = "sara@example.org";
                page.FindByName<Entry>("Ssid").Text = "0012345678";
                page.FindByName<Picker>("GroupPicker").SelectedIndex = 1;
            });
        }

        Page OpenSignup()
        {
            var page = OpenFromMainPage<SignupView>("ثبت نام");
            // Ready once the group picker holds its two groups and OK is enabled.
            Until(() => page.FindByName<Picker>("GroupPicker").Items.Count == 2 && page.FindByName<Button>("OkButton").IsEnabled);
            return page;
        }

        [Fact]
        public void SignupPostsTheRegistrationAndClosesThePage()
        {
            // Sets DataManager's private _groups to null before the page is opened offline; if the
            // field name stops matching, GetField returns null and SetValue throws.
            typeof(DataManager).GetField("_groups", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(DataManager.Current, null);
            Page offline = null;
            _app.UntilErrorWhileServerDown(() => offline = OpenFromMainPage<SignupView>("ثبت نام"));
            // Even after the offline failure the OK button becomes enabled again.
            Until(() => offline.FindByName<Button>("OkButton").IsEnabled);
            var page = OpenSignup();
            FillSignup(page, "2001");
            // After valid input, the first Image in depth-first order shows the green check icon.
            Assert.Equal("ic_check_circle_green_24dp", Ui(() => ((FileImageSource)All<Image>(page).First().Source).File));
            // Submitting while the server is down gives the error HUD and no registration.
            _app.UntilErrorWhileServerDown(() => Ui(() => Click(page, "OkButton")));
            Until(() => page.FindByName<Button>("OkButton").IsEnabled);
            var mark = _app.Mark;
            Ui(() => Click(page, "OkButton"));
            Until(() => CurrentPage is MainView);
            // Shown, not UntilShown: the success alert must already be on screen by the time
            // MainView is current.
            Assert.True(_app.Shown("[alert] ثبت نام: ثبت نام با موفقیت انجام شد", mark));
            var user = _app.Data.Seed.Users.Single(u => u.Username == "2001");
            // The server keeps the names joined by one space, the account inactive and the second
            // group's id.
            Assert.Equal(("سارا نوری", false, 2), (user.FullName, user.IsActive, user.GroupId));
        }

        /// <summary>
        /// Each row spoils one field of an otherwise valid form; picker rows ignore the value and
        /// clear the selection instead.
        /// </summary>
        [Theory]
        [InlineData("MembershipId", "12a4", "کد عضویت صحیح خود را وارد کنید")]
        [InlineData("Password", "", "رمز عبور را وارد کنید")]
        [InlineData("FirstName", " ", "نام خود را وارد کنید")]
        [InlineData("LastName", "", "نام خانوادگی خود را وارد کنید")]
        [InlineData("GenderPicker", null, "لطفا جنسیت خود را مشخص کنید")]
        [InlineData("Email", "sara@", "آدرس پست الکترونیکی صحیح خود وارد کنید")]
        [InlineData("Ssid", " ", "شماره ملی صحیح خود را وارد کنید")]
        [InlineData("GroupPicker", null, "رشته مهندسی خود را انتخاب کنید")]
        public void SignupIsRefusedByEachValidator(string field, string value, string alert)
        {
            var page = OpenSignup();
            FillSignup(page, "2002");
            Ui(() =>
            {
                // The untyped FindByName decides whether the field is a picker or an entry.
                if (page.FindByName(field) is Picker picker)
                    picker.SelectedIndex = -1;
                else
                    page.FindByName<Entry>(field).Text = value;
            });
            var mark = _app.Mark;
            Ui(() => Click(page, "OkButton"));
            _app.UntilShown("[alert] خطا: " + alert, mark);
            Until(() => page.FindByName<Button>("OkButton").IsEnabled);
            Assert.IsType<SignupView>(Ui(() => CurrentPage));
            // The case must end back on SignupView with the OK button usable and without a user
            // 2002 on the server; 2002 differs from the success test's 2001, so the two tests
            // cannot clash.
            Assert.DoesNotContain(_app.Data.Seed.Users, u => u.Username == "2002");
        }

        [Fact]
        public void LogoutAsksFirstThenClearsTheLocalData()
        {
            _app.SignIn("1001");
            _app.Home();
            var mark = _app.Mark;
            // Declining the confirmation alert must leave the user signed in; the finally block
            // restores true so alerts in later tests are accepted.
            _app.AlertAnswer = false;
            try
            {
                Ui(() => Toolbar(CurrentPage, "خروج"));
                _app.UntilShown("[alert] خروج: آیا مطمئنین که میخواهید خارج شوید؟", mark);
            }
            finally
            {
                _app.AlertAnswer = true;
            }
            Assert.True(Ui(() => App.Current.IsAuthenticated));
            // Confirmed logout is followed by a sync; afterwards the current user is
            // NotAuthenticatedUser, no user is stored locally, and only the message with a null
            // GroupId is left.
            _app.Sync(() => Ui(() => Toolbar(CurrentPage, "خروج")));
            Assert.IsType<NotAuthenticatedUser>(Ui(() => App.Current.CurrentUser));
            Assert.Null(Ui(() => DataManager.Current.GetApplicationUser()));
            Assert.Equal(new int?[] { null }, Db(c => c.Table<MessageModel>().Select(m => m.GroupId).ToArray()));
            // Polled, since the toolbar switches back to the two signed-out items only after the
            // logout.
            Until(() => CurrentPage.ToolbarItems.Select(t => t.Text).SequenceEqual(new[] { "ورود", "ثبت نام" }));
        }

        /// <summary>
        /// Simulates a row tap through ITableViewController; Single throws unless the page has
        /// exactly one TableView.
        /// </summary>
        static void Tap(Page page, string cell)
        {
            Ui(() => ((ITableViewController)All<TableView>(page).Single()).Model.RowSelected(page.FindByName<Cell>(cell)));
        }

        [Fact]
        public void SettingsKeepTheNotificationsChoiceAndEditTheProfile()
        {
            _app.SignIn("1001");
            var page = _app.Open<SettingsView>("Settings");
            // Tapping the notifications cell must turn the option off and persist it to
            // shared_prefs/settings in the device folder; toggling the switch then turns it back
            // on.
            Tap(page, "NotificationsCell");
            Assert.Contains("ShowNotifications=False", File.ReadAllText(Path.Combine(Phone.DeviceDir, "shared_prefs", "settings")));
            Ui(() => page.FindByName<Switch>("ShowNotificationsSwitch").IsToggled = true);
            Assert.True(Ui(() => Settings.Instance.ShowNotifications));

            // Editing the email through ProfileEditView must reach the server, the current user
            // and the stored user.
            Tap(page, "EmailCell");
            Until(() => CurrentPage is ProfileEditView);
            Ui(() =>
            {
                CurrentPage.FindByName<Entry>("Email").Text = "ali.new@example.org";
                Click(CurrentPage, "OkButton");
            });
            Until(() => CurrentPage is SettingsView);
            Assert.Equal("ali.new@example.org", _app.Data.Seed.Users.Single(u => u.Username == "1001").Email);
            Assert.Equal("ali.new@example.org", Ui(() => App.Current.CurrentUser.Email));
            Assert.Equal("ali.new@example.org", Ui(() => DataManager.Current.GetApplicationUser().Email));
        }

        [Fact]
        public void ChangingTheProfilePhotoUploadsTheNewestPicture()
        {
            _app.SignIn("1001");
            var page = _app.Open<SettingsView>("Settings");
            // Puts a three-byte picture in the device Pictures folder; the toolbar action must
            // upload it, and the server's copy must hold the same bytes under the file name now
            // set on the user.
            File.WriteAllBytes(Path.Combine(Phone.DeviceDir, "Pictures", "me.jpg"), new byte[] { 1, 2, 3 });
            var mark = _app.Mark;
            Ui(() => Toolbar(page, "تغییر عکس پروفایل"));
            _app.UntilShown("[hud] success", mark);
            var file = _app.Data.Seed.Users.Single(u => u.Username == "1001").ImageFile;
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(_app.Data.UploadsFolder, file)));
            Assert.Equal(file, Ui(() => App.Current.CurrentUser.ImageFile));
        }
    }
}
