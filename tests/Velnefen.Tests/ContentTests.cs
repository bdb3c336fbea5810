/*
 * End-to-end tests of the content pages: inbox, news, gallery, events and polls. Opening an item
 * must show its page, raise its view count in the server's data and mark the local row read.
 * Joining and voting must reach the server and stay stored locally. Waits use Until because the
 * server and database are updated after the UI acts.
 */
using System.Linq;
using Velnefen.Models;
using Velnefen.Shared;
using Velnefen.Views;
using Xamarin.Forms;
using Xunit;
using static Velnefen.Tests.AppFixture;

namespace Velnefen.Tests
{
    [Collection("App")]
    public class ContentTests
    {
        readonly AppFixture _app;

        public ContentTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Reads the count straight from the server's data; Single throws if no item has that id.
        /// </summary>
        int Views(string kind, int id)
        {
            return _app.Data.Items(kind).Single(x => x.Id == id).Views;
        }

        /// <summary>
        /// Setting SelectedItem on the page's list named "ListView" stands in for a tap.
        /// </summary>
        void Select(Page page, object item)
        {
            Ui(() => page.FindByName<ListView>("ListView").SelectedItem = item);
        }

        [Fact]
        public void InboxShowsTheMessagesAndReadingOneMarksItRead()
        {
            // Signed out, so the inbox's second tab shows NotAuthenticatedView and the general tab
            // holds one message.
            _app.SignOut();
            var inbox = _app.Open<InboxView>("Inbox");
            var general = (GeneralMessagesView)Ui(() => inbox.Children[0]);
            Assert.True(Ui(() => All<NotAuthenticatedView>(inbox.Children[1]).Single().IsVisible));
            Until(() => general.ViewModel.Messages?.Any() == true);
            var message = Ui(() => general.ViewModel.Messages.Single());
            Assert.Equal("پیام عمومی", message.Title);
            Assert.Matches(@"^\d{4}/\d{2}/\d{2}$", message.PrettyDate);
            var list = Ui(() => general.FindByName<ListView>("ListView"));
            // A pull-to-refresh replaces the message object, so the test waits for a different
            // instance and reads it again before selecting it.
            Ui(() => list.BeginRefresh());
            Until(() => !list.IsRefreshing && general.ViewModel.Messages.Single() != message);
            message = Ui(() => general.ViewModel.Messages.Single());
            // Taken before selecting; the view is reported to the server later, so the check polls
            // for a higher count.
            var views = Views("messages", 1);
            Select(general, message);
            Until(() => CurrentPage is MessageDetailsView);
            Assert.Matches(@"^\d{4}/\d{2}/\d{2} - \d{2}:\d{2}:\d{2}$", Ui(() => All<Label>(CurrentPage).First().Text));
            Until(() => Views("messages", 1) > views);
            Assert.True(Db(c => c.Find<MessageModel>(1).IsRead));
            _app.Home();
            inbox = _app.Open<InboxView>("Inbox");
            // The signup button inside the signed-out tab must open SignupView.
            Ui(() => ((IButtonController)All<NotAuthenticatedView>(inbox.Children[1]).Single().FindByName<Button>("Signup")).SendClicked());
            Until(() => CurrentPage is SignupView);
        }

        [Fact]
        public void NewsShowsTheNewsAndReadingOneTellsTheServer()
        {
            _app.SignOut();
            var news = _app.Open<NewsMainView>("News");
            var general = (GeneralNewsView)Ui(() => news.Children[0]);
            Until(() => general.ViewModel.News?.Any() == true);
            var views = Views("news", 1);
            Select(general, Ui(() => general.ViewModel.News.Single()));
            Until(() => CurrentPage is NewsDetailsView);
            Until(() => Views("news", 1) > views);
            Assert.True(Db(c => c.Find<NewsModel>(1).IsRead));
        }

        [Fact]
        public void GalleryOpensTheCarouselAtTheTappedImage()
        {
            var page = _app.Open<GalleryImagesView>("GalleryImages");
            Until(() => page.ViewModel.GalleryImages?.Count() == 2);
            var views = Views("galleryimages", 1);
            Select(page, Ui(() => page.ViewModel.GalleryImages.Single(i => i.Id == 1)));
            // Tapping the image with id 1 must open the carousel titled "2 از 2", the tapped
            // image's position among the two.
            Until(() => CurrentPage is GalleryImagesCarouselView carousel && carousel.Title == "2 از 2");
            Until(() => Views("galleryimages", 1) > views);
            Assert.True(Db(c => c.Find<GalleryImageModel>(1).IsRead));
        }

        [Fact]
        public void JoiningAnEventTellsTheServerAndIsKept()
        {
            _app.SignIn("1001");
            var page = _app.Open<EventsView>("Events");
            Until(() => page.ViewModel.Events?.Any() == true);
            Select(page, Ui(() => page.ViewModel.Events.Single()));
            Until(() => CurrentPage is EventDetailsView);
            var joinSwitch = Ui(() => CurrentPage.FindByName<Switch>("JoinSwitch"));
            // With the server down the toggle fails: the switch must turn itself off, become
            // enabled again and leave the model not joined.
            _app.UntilErrorWhileServerDown(() => Ui(() => joinSwitch.IsToggled = true));
            Until(() => !joinSwitch.IsToggled && joinSwitch.IsEnabled);
            Assert.False(Ui(() => ((EventModel)CurrentPage.BindingContext).Joined));
            // With the server up the same toggle must be stored locally and list 1001 among the
            // event's Joined users on the server.
            Ui(() => joinSwitch.IsToggled = true);
            Until(() => Db(c => c.Find<EventModel>(1).Joined));
            Assert.Contains("1001", _app.Data.Items("events").Single().Joined);
        }

        [Fact]
        public void VotingShowsTheResults()
        {
            _app.SignIn("1001");
            var page = _app.Open<PollsView>("Polls");
            Until(() => page.ViewModel.Polls?.Any() == true);
            // The action sheet will be answered with this option; the finally block resets it to
            // null so later sheets get no answer.
            _app.SheetAnswer = "عصر";
            try
            {
                Select(page, Ui(() => page.ViewModel.Polls.Single()));
                Until(() => CurrentPage is PollDetailsView && CurrentPage.BindingContext is PollDetailsDto);
            }
            finally
            {
                _app.SheetAnswer = null;
            }
            var details = Ui(() => (PollDetailsDto)CurrentPage.BindingContext);
            Assert.Equal(2, details.TotalVotes);
            // With this vote and one other, the total is 2 and each option has 1 vote, so each
            // percentage is the fraction 1 / 2 = 0.5, not 50.
            Assert.Equal(new[] { "صبح 1 0.5", "عصر 1 0.5" }, details.Options.Select(o => $"{o.Option} {o.VoteCount} {o.VotePercentage}"));
            // The server stores user 1001's vote as option id 12.
            Assert.Equal(12, _app.Data.Items("polls").Single().Votes["1001"]);
            Until(() => Db(c => c.Find<PollModel>(1).IsRead));
        }

        [Fact]
        public void AVotedPollShowsItsResultsWithoutAskingAgain()
        {
            _app.SignIn("1003");
            var page = _app.Open<PollsView>("Polls");
            Until(() => page.ViewModel.Polls?.Any() == true);
            var mark = _app.Mark;
            Select(page, Ui(() => page.ViewModel.Polls.Single()));
            Until(() => CurrentPage is PollDetailsView);
            // No action sheet since the mark: user 1003's poll opens its results without asking.
            Assert.False(_app.Shown("[action sheet]", mark));
            // Opening the details directly while the server is down gives the error and leaves the
            // page with no binding context.
            _app.UntilErrorWhileServerDown(() => Ui(() => RootView.Instance.Navigate(new PollDetailsView(1))));
            Assert.Null(Ui(() => CurrentPage.BindingContext));
        }
    }
}
