/*
 * Checks the sync between the app's local database and the server seed data. The first sync stores
 * only the items the signed-in user may see. Later syncs pull only what changed since the stored
 * time and replace the earlier notification. The extern alias pulls SeedItem from the server
 * assembly, so a test can edit the server's data before restarting the app. A try/finally puts the
 * notification setting back, so the tests that follow in the shared "App" collection start with
 * notifications on.
 */
extern alias server;
using System;
using System.Linq;
using Android.Support.V4.App;
using Velnefen.Droid;
using Velnefen.Models;
using Xunit;
using static Velnefen.Tests.AppFixture;
using SeedItem = server::Velnefen.Server.SeedItem;

namespace Velnefen.Tests
{
    [Collection("App")]
    public class SyncTests
    {
        readonly AppFixture _app;

        public SyncTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Reads every row of T and fetches its Id by reflection, so any model with an int Id
        /// property fits. The ids are sorted, so the order the rows were stored in does not matter.
        /// </summary>
        static int[] Ids<T>() where T : new()
        {
            return Db(c => c.Table<T>().ToList()
                .Select(x => (int)typeof(T).GetProperty("Id").GetValue(x)).OrderBy(i => i).ToArray());
        }

        [Fact]
        public void SyncStoresWhatTheUserMaySeeThenOnlyWhatChanged()
        {
            // Signing out first makes the sign-in below start a fresh sync for user 1001.
            _app.SignOut();
            _app.SignIn("1001");
            // Only messages 1, 2 and 5 are stored, so the seed messages outside this list are kept
            // from this user.
            Assert.Equal(new[] { 1, 2, 5 }, Ids<MessageModel>());
            Assert.Equal(new[] { 1, 2 }, Ids<NewsModel>());
            Assert.Equal(new[] { 1, 2 }, Ids<GalleryImageModel>());
            Assert.Equal(new[] { 1 }, Ids<EventModel>());
            Assert.Equal(new[] { 1 }, Ids<PollModel>());
            Assert.Equal(new DateTime(2025, 1, 5, 8, 0, 0), Db(c => c.Find<SynchronizationInfo>("Messages").DateTime));
            // Notification 1111 holds one line per kind, and each count matches the stored ids:
            // three messages (1, 2, 5), two news items and so on.
            Assert.Equal(new[] { "3 پیام جدید", "2 خبر جدید", "2 تصویر جدید", "1 رویداد جدید", "1 نظرسنجی جدید" }, NotificationManagerCompat.Shown[1111].Lines);

            // All edits share one timestamp, so the stored sync time after the restart can be
            // compared to it exactly.
            var now = DateTime.UtcNow;
            var messages = _app.Data.Items("messages");
            messages.Single(m => m.Id == 5).Title = "پیام تازه شده";
            messages.Single(m => m.Id == 5).ModifiedOn = now;
            messages.Single(m => m.Id == 2).IsDeleted = true;
            messages.Single(m => m.Id == 2).ModifiedOn = now;
            // Message 4 is touched but stays out of the local table below, so a change does not
            // widen what the user may see.
            messages.Single(m => m.Id == 4).ModifiedOn = now;
            messages.Add(new SeedItem { Id = 6, GroupId = 1, Title = "پیام نو", Content = "متن", CreatedOn = now, ModifiedOn = now });
            var mark = _app.Mark;
            _app.Restart();

            // Restarting cancels the old notification before a new one is shown.
            Assert.True(_app.Shown("[notification 1111] cancelled", mark));
            // Message 2 is gone because it was flagged deleted, 5 was updated and 6 was added.
            Assert.Equal(new[] { 1, 5, 6 }, Ids<MessageModel>());
            Assert.Equal("پیام تازه شده", Db(c => c.Find<MessageModel>(5).Title));
            // The Messages sync time moves forward to the newest change pulled.
            Assert.Equal(now.Ticks, Db(c => c.Find<SynchronizationInfo>("Messages").DateTime.Value.Ticks));
            // The new notification has exactly one message line, for this sync's changes.
            Assert.Single(NotificationManagerCompat.Shown[1111].Lines, line => line.EndsWith(" پیام جدید"));
        }

        [Fact]
        public void NoNotificationWhenTheUserTurnedThemOff()
        {
            _app.SignOut();
            // The setting is turned off before signing in, so the first sync for 1003 already sees
            // it.
            Ui(() => Settings.Instance.ShowNotifications = false);
            try
            {
                _app.SignIn("1003");
                Assert.False(NotificationManagerCompat.Shown.ContainsKey(VelnefenService.NotificationId));
                _app.Restart();
                // The setting survives a restart.
                Assert.False(Ui(() => Settings.Instance.ShowNotifications));
            }
            finally
            {
                // Restored even if an assertion fails.
                Ui(() => Settings.Instance.ShowNotifications = true);
            }
        }
    }
}
