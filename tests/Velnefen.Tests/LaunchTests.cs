/*
 * Drives the running app through its pages and checks what the user sees at launch: the main page,
 * the side menu with unread counts, and the About pages with their link and dial buttons. It also
 * checks which font files the custom label renderer picks. Each test receives the shared
 * AppFixture and uses the fixture's static helpers, imported with using static, to sign in or out,
 * open pages and read the database. A test can read log lines taken after a Mark, so it sees only
 * entries from its own actions.
 */
using System.Linq;
using Velnefen.Controls;
using Velnefen.Droid;
using Velnefen.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static Velnefen.Tests.AppFixture;

namespace Velnefen.Tests
{
    [Collection("App")]
    public class LaunchTests
    {
        readonly AppFixture _app;

        public LaunchTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void LaunchShowsTheMainPageAndTheMenuAndStartsTheSync()
        {
            // Signing out and then going Home gives a known starting point, whatever page an
            // earlier test left open.
            _app.SignOut();
            _app.Home();
            Assert.IsType<MenuView>(Ui(() => Root.Master));
            Assert.StartsWith("Velnefen version ", Ui(() => CurrentPage.FindByName<Label>("Version").Text));
            // Signed out, the toolbar holds exactly the two account items, in this order.
            Assert.Equal(new[] { "ورود", "ثبت نام" }, Ui(() => CurrentPage.ToolbarItems.Select(t => t.Text).ToArray()));
            Assert.True(_app.Shown("[page] صفحه اصلی"));
            // A stored SynchronizationInfo row shows that a sync ran at launch even with no user
            // signed in.
            Assert.NotNull(Db(c => c.Table<Models.SynchronizationInfo>().FirstOrDefault()));
        }

        [Fact]
        public void MenuShowsEachSectionWithItsUnreadCountAndOpensIt()
        {
            // Signing in as 1001 pulls that user's data. Signing out afterwards leaves the unread
            // counts in place for the menu to show.
            _app.SignIn("1001");
            _app.SignOut();
            // Each entry is the item name, a space and its tag. Sections with nothing unread end
            // in a bare space.
            var expected = new[] { "Home ", "Inbox 1", "News 1", "GalleryImages 2", "Events ", "Polls ", "Settings ", "AboutOrganization ", "About " };
            // Until polls, because the counts appear only after the sync catches up.
            Until(() => ((MenuView)Root.Master).ViewModel.Items.Select(i => i.Name + " " + i.Tag).SequenceEqual(expected));
            _app.Open<EventsView>("Events");
            _app.Open<AboutView>("About");
            _app.Open<AboutView>("About");
            // Three openings leave only two pages on the stack, so reopening the section already
            // shown adds nothing.
            Assert.Equal(2, Ui(() => Root.Detail.Navigation.NavigationStack.Count));
        }

        [Fact]
        public void AboutOpensTheWebsiteAndDialsEachNumber()
        {
            var page = _app.Open<AboutView>("About");
            // Taking the mark before the clicks limits the later log checks to entries caused by
            // these clicks.
            var mark = _app.Mark;
            Ui(() =>
            {
                // The cast to IButtonController lets SendClicked raise each button's Clicked event
                // as a tap would.
                foreach (IButtonController button in All<ButtonEx>(page))
                    button.SendClicked();
            });
            _app.UntilShown("[link] http://www.company.example/", mark);
            _app.UntilShown("[dial] tel:08400000001", mark);
            _app.UntilShown("[dial] tel:08400000002", mark);
        }

        [Fact]
        public void MenuOpensAboutTheOrganisation()
        {
            var mark = _app.Mark;
            _app.Open<AboutOrganizationView>("AboutOrganization");
            Assert.True(_app.Shown("[page] درباره سازمان", mark));
        }

        [Fact]
        public void LabelsAreDrawnInTheBoldOrLightFont()
        {
            _app.Home();
            // If the renderer is not a CustomLabelRenderer, the as cast yields null and the next
            // line fails.
            var version = Ui(() => Platform.GetRenderer(CurrentPage.FindByName<Label>("Version")) as CustomLabelRenderer);
            Assert.Equal("IRANSans-Light-web.ttf", version.Control.Typeface.Name);
            // This label is on no page, so it has no renderer yet. The registrar supplies one, and
            // SetElement binds it so its typeface gets chosen.
            var bold = new Label { FontAttributes = FontAttributes.Bold };
            var renderer = (CustomLabelRenderer)Registrar.Registered.GetHandlerForObject<IRegisterable>(bold);
            Ui(() => renderer.SetElement(bold));
            Assert.Equal("IRANSans-Bold-web.ttf", renderer.Control.Typeface.Name);
        }
    }
}
