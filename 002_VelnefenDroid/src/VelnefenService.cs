/*
 * Runs as an Android background service that polls the server for messages, news, gallery images,
 * events and polls, mirrors them into the local SQLite database and shows one summary notification
 * for newly arrived items. OnCreate loads the saved per-feed timestamps and the current user, then
 * a timer triggers Update every five minutes on the main looper. Update runs the five feed fetches
 * together; each advances its own SynchronizationInfo timestamp and queues new items. Update then
 * saves the timestamps, builds the notification from the queues and tells the app to refresh. A
 * user change through MessagingCenter clears the timestamps and queues so that everything is
 * requested again.
 */
namespace Velnefen.Droid
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using Android.App;
    using Android.Content;
    using Android.Net;
    using Android.OS;
    using Android.Support.V4.App;
    using Models;
    using ModernHttpClient;
    using Newtonsoft.Json;
    using SQLite;
    using Shared;
    using Xamarin.Forms;

    [Service]
    public class VelnefenService : Service
    {
        /// <summary>
        /// Notify and Cancel share this id, so each new summary replaces the previous one and
        /// CancelNotifications removes it.
        /// </summary>
        public const int NotificationId = 1111;

        public const string UpdatedAction = "VelnefenUpdated";
        public const string NotifyAction = "ShouldNotify";

        /// <summary>
        /// Sync state keyed by feed name (Messages, News, GalleryImages, Events, Polls). Each
        /// entry's DateTime is the newest ModifiedOn seen and is sent as modifiedfrom. The Update
        /// methods change the entry objects in place.
        /// </summary>
        IDictionary<string, SynchronizationInfo> _synchronizationDictionary = new Dictionary<string, SynchronizationInfo>();
        readonly HttpClient _httpClient = new HttpClient(new NativeMessageHandler());
        /// <summary>
        /// Sent in place of a null timestamp, so a feed with no sync state asks for everything
        /// since DateTime.MinValue.
        /// </summary>
        readonly DateTime _baseTime = DateTime.MinValue;
        /// <summary>
        /// Items new to the local database build up across update cycles until CancelNotifications
        /// clears them. Their counts become the notification lines.
        /// </summary>
        readonly IList<MessageModel> _messagesToNotify = new List<MessageModel>();
        readonly IList<NewsModel> _newsToNotify = new List<NewsModel>();
        readonly IList<GalleryImageModel> _galleryImagesToNotify = new List<GalleryImageModel>();
        readonly IList<EventModel> _eventsToNotify = new List<EventModel>();
        readonly IList<PollModel> _pollsToNotify = new List<PollModel>();
        Timer _timer;
        Database _database;
        SQLiteAsyncConnection _connection;
        /// <summary>
        /// Set while an update cycle runs, so that later calls return at once instead of
        /// overlapping.
        /// </summary>
        bool _isBusy;
        string _username;
        /// <summary>
        /// Raised when any feed returns at least one item, including edits and deletions. It is
        /// cleared only once NotifyToUser gets past the settings check.
        /// </summary>
        bool _shouldNotify;

        public override void OnCreate()
        {
            base.OnCreate();
            // The short-lived synchronous connection reads saved state before the first update.
            // The async connection is kept for all later reads and writes.
            _database = new Database();
            _connection = _database.GetAsyncConnection();
            using (var connection = _database.GetConnection())
            {
                foreach (var syncInfo in connection.Table<SynchronizationInfo>().ToList())
                    _synchronizationDictionary.Add(syncInfo.Key, syncInfo);
                // The username has to be known before the first Update, because Events and Polls
                // are skipped without it.
                _username = connection.Table<UserModel>().FirstOrDefault()?.Username;
            }
            // The timer is due at 0 and repeats every 300000 ms (5 minutes). Its callback runs on
            // a thread-pool thread, so Update is posted to the main looper, where _isBusy is
            // checked and set.
            _timer = new Timer(state =>
            {
                new Handler(Looper.MainLooper).Post(Update);
            }, null, 0, 5 * 60 * 1000);
            // Starts a sync right away. The timer's first tick, also due at once, is posted and
            // returns at the _isBusy check if this cycle is still running.
            Update();
            // The handler resets state for the new user whenever the App posts CurrentUserChanged.
            MessagingCenter.Subscribe<App>(this, "CurrentUserChanged", app =>
            {
                OnCurrentUserChanged();
            });
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Stops further ticks. A cycle already in progress is not cancelled.
            _timer.Dispose();
            MessagingCenter.Unsubscribe<App>(this, "CurrentUserChanged");
        }

        void OnCurrentUserChanged()
        {
            // Dropping the timestamps makes every feed restart from DateTime.MinValue, so all
            // items are requested again for the new user. The saved rows are overwritten by key on
            // the next save.
            _synchronizationDictionary.Clear();
            CancelNotifications();
            // A signed-out user gives null here, which makes the next cycle skip Events and Polls.
            _username = App.Current.CurrentUser?.Username;
            // If a cycle is still running, this posted call returns at the _isBusy check.
            new Handler(Looper.MainLooper).Post(Update);
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Every start request dismisses the summary and empties the queues. Sticky asks
            // Android to recreate the service if it is killed.
            CancelNotifications();
            return StartCommandResult.Sticky;
        }

        public async void Update()
        {
            if (_isBusy)
                return;
            _isBusy = true;
            // Each async method runs up to its first await as the list is built, so the five
            // requests proceed at the same time. Each method catches its own exceptions.
            var tasks = new List<Task>
            {
                UpdateMessages(),
                UpdateNews(),
                UpdateGalleryImages(),
                UpdateEvents(),
                UpdatePolls()
            };
            try
            {
                // Timestamps are saved only after all feeds finish, so any feed that failed has
                // already rolled its timestamp back.
                await Task.WhenAll(tasks);
                await UpdateSynchronizationInfos();
                NotifyToUser();
                // Skipped when App.Current is null.
                App.Current?.OnApplicationUpdated();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Reset in finally so that a failure while saving or notifying does not block
                // every later cycle.
                _isBusy = false;
            }
        }

        private async Task UpdateSynchronizationInfos()
        {
            // ToList takes a snapshot because OnCurrentUserChanged may clear the dictionary
            // between awaits. ContainsKey then skips entries removed in the meantime.
            foreach (var syncInfo in _synchronizationDictionary.Values.ToList())
                if (_synchronizationDictionary.ContainsKey(syncInfo.Key))
                    await _connection.InsertOrReplaceAsync(syncInfo);
        }

        async Task UpdateMessages()
        {
            // Every feed follows the same steps: request the changes since the stored timestamp,
            // apply them, advance the timestamp, and restore it if anything fails.
            var syncInfo = GetSynchronizationInfo("Messages");
            // Kept so the timestamp can be rolled back if any step below throws, which means the
            // items are requested again next cycle.
            var modifiedFrom = syncInfo.DateTime;
            // A null _username becomes an empty query value, so this feed is still requested when
            // no user is signed in.
            var url = $"{Settings.ServerBaseUrl}/api/messages?username={_username}&modifiedfrom={GetStandardTimeString(syncInfo.DateTime)}";

            try
            {
                var response = await _httpClient.GetAsync(url);
                // A non-success status throws nothing, leaves the timestamp unchanged and applies
                // no items.
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    var messages = JsonConvert.DeserializeObject<IEnumerable<MessageDto>>(json);
                    foreach (var dto in messages)
                    {
                        var message = new MessageModel
                        {
                            Id = dto.Id,
                            Title = dto.Title,
                            Content = dto.Content,
                            ImageFile = dto.ImageFile,
                            CreatedOn = dto.CreatedOn,
                            ModifiedOn = dto.ModifiedOn,
                            GroupId = dto.GroupId
                        };
                        // Tracks the largest ModifiedOn in the batch whatever its order. With
                        // 10:00 stored and items at 10:05 then 10:03, it ends at 10:05, and the
                        // next request asks from there.
                        if (syncInfo.DateTime == null || message.ModifiedOn > syncInfo.DateTime.Value)
                            syncInfo.DateTime = message.ModifiedOn;

                        // The lookup before writing tells new items from existing ones. Deleted
                        // and present removes the row, not deleted upserts it, and deleted but
                        // absent does nothing.
                        var currentMessage = await _connection.FindAsync<MessageModel>(dto.Id);
                        if (currentMessage != null && dto.IsDeleted)
                            await _connection.DeleteAsync(currentMessage);
                        else if (!dto.IsDeleted)
                            await _connection.InsertOrReplaceAsync(message);
                        // Only rows absent before this change count as new. Edits to existing
                        // items are written but not announced.
                        if (currentMessage == null && !dto.IsDeleted)
                            _messagesToNotify.Add(message);
                        _shouldNotify = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Restores the timestamp from before the request even if some items were already
                // written. Those items are fetched and upserted again next cycle.
                syncInfo.DateTime = modifiedFrom;
            }
        }

        async Task UpdateNews()
        {
            // Same flow as UpdateMessages, under the News key.
            var syncInfo = GetSynchronizationInfo("News");
            var modifiedFrom = syncInfo.DateTime;
            var url = $"{Settings.ServerBaseUrl}/api/news?username={_username}&modifiedfrom={GetStandardTimeString(syncInfo.DateTime)}";

            try
            {
                var response = await _httpClient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    var news = JsonConvert.DeserializeObject<IEnumerable<NewsDto>>(json);
                    foreach (var dto in news)
                    {
                        var instance = new NewsModel
                        {
                            Id = dto.Id,
                            Title = dto.Title,
                            Content = dto.Content,
                            ImageFile = dto.ImageFile,
                            CreatedOn = dto.CreatedOn,
                            ModifiedOn = dto.ModifiedOn,
                            GroupId = dto.GroupId
                        };
                        if (syncInfo.DateTime == null || instance.ModifiedOn > syncInfo.DateTime.Value)
                            syncInfo.DateTime = instance.ModifiedOn;

                        var currentInstance = await _connection.FindAsync<NewsModel>(instance.Id);
                        if (currentInstance != null && dto.IsDeleted)
                            await _connection.DeleteAsync(currentInstance);
                        else if (!dto.IsDeleted)
                            await _connection.InsertOrReplaceAsync(instance);
                        if (currentInstance == null && !dto.IsDeleted)
                            _newsToNotify.Add(instance);
                        _shouldNotify = true;
                    }
                }
            }
            catch (Exception ex)
            {
                syncInfo.DateTime = modifiedFrom;
            }
        }

        async Task UpdateGalleryImages()
        {
            // Gallery images carry no Content or GroupId; otherwise the flow matches
            // UpdateMessages.
            var syncInfo = GetSynchronizationInfo("GalleryImages");
            var modifiedFrom = syncInfo.DateTime;
            var url = $"{Settings.ServerBaseUrl}/api/galleryimages?username={_username}&modifiedfrom={GetStandardTimeString(syncInfo.DateTime)}";

            try
            {
                var response = await _httpClient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    var galleryImages = JsonConvert.DeserializeObject<IEnumerable<GalleryImageDto>>(json);
                    foreach (var dto in galleryImages)
                    {
                        var galleryImage = new GalleryImageModel
                        {
                            Id = dto.Id,
                            Title = dto.Title,
                            ImageFile = dto.ImageFile,
                            CreatedOn = dto.CreatedOn,
                            ModifiedOn = dto.ModifiedOn
                        };
                        if (syncInfo.DateTime == null || galleryImage.ModifiedOn > syncInfo.DateTime.Value)
                            syncInfo.DateTime = galleryImage.ModifiedOn;

                        var currentGalleryImage = await _connection.FindAsync<GalleryImageModel>(dto.Id);
                        if (currentGalleryImage != null && dto.IsDeleted)
                            await _connection.DeleteAsync(currentGalleryImage);
                        else if (!dto.IsDeleted)
                            await _connection.InsertOrReplaceAsync(galleryImage);
                        if (currentGalleryImage == null && !dto.IsDeleted)
                            _galleryImagesToNotify.Add(galleryImage);
                        _shouldNotify = true;
                    }
                }
            }
            catch (Exception ex)
            {
                syncInfo.DateTime = modifiedFrom;
            }
        }

        async Task UpdateEvents()
        {
            // Without a username, no request is made and no Events entry is created.
            if (_username == null)
                return;
            var syncInfo = GetSynchronizationInfo("Events");
            var modifiedFrom = syncInfo.DateTime;
            var url = $"{Settings.ServerBaseUrl}/api/events?username={_username}&modifiedfrom={GetStandardTimeString(syncInfo.DateTime)}";

            try
            {
                var response = await _httpClient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    var events = JsonConvert.DeserializeObject<IEnumerable<EventDto>>(json);
                    foreach (var dto in events)
                    {
                        // Joined is copied from the server, so each sync overwrites the stored
                        // flag with the server's value.
                        var instance = new EventModel
                        {
                            Id = dto.Id,
                            Title = dto.Title,
                            Content = dto.Content,
                            ImageFile = dto.ImageFile,
                            CreatedOn = dto.CreatedOn,
                            ModifiedOn = dto.ModifiedOn,
                            GroupId = dto.GroupId,
                            Joined = dto.Joined
                        };
                        if (syncInfo.DateTime == null || instance.ModifiedOn > syncInfo.DateTime.Value)
                            syncInfo.DateTime = instance.ModifiedOn;

                        var currentInstance = await _connection.FindAsync<EventModel>(instance.Id);
                        if (currentInstance != null && dto.IsDeleted)
                            await _connection.DeleteAsync(currentInstance);
                        else if (!dto.IsDeleted)
                            await _connection.InsertOrReplaceAsync(instance);
                        if (currentInstance == null && !dto.IsDeleted)
                            _eventsToNotify.Add(instance);
                        _shouldNotify = true;
                    }
                }
            }
            catch (Exception ex)
            {
                syncInfo.DateTime = modifiedFrom;
            }
        }

        async Task UpdatePolls()
        {
            // Without a username, no request is made and no Polls entry is created.
            if (_username == null)
                return;
            var syncInfo = GetSynchronizationInfo("Polls");
            var modifiedFrom = syncInfo.DateTime;
            var url = $"{Settings.ServerBaseUrl}/api/polls?username={_username}&modifiedfrom={GetStandardTimeString(syncInfo.DateTime)}";

            try
            {
                var response = await _httpClient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    var json = await response.Content.ReadAsStringAsync();
                    var polls = JsonConvert.DeserializeObject<IEnumerable<PollDto>>(json);
                    foreach (var dto in polls)
                    {
                        var poll = new PollModel
                        {
                            Id = dto.Id,
                            Title = dto.Title,
                            ImageFile = dto.ImageFile,
                            CreatedOn = dto.CreatedOn,
                            ModifiedOn = dto.ModifiedOn,
                            GroupId = dto.GroupId,
                        };
                        // Options are mapped into new PollOptionModel objects on the poll. A null
                        // Options list throws here, which rolls back the Polls timestamp in the
                        // catch below.
                        poll.Options =
                            dto.Options.Select(x => new PollOptionModel
                            {
                                Id = x.Id,
                                Option = x.Option
                            })
                            .ToList();
                        if (syncInfo.DateTime == null || poll.ModifiedOn > syncInfo.DateTime.Value)
                            syncInfo.DateTime = poll.ModifiedOn;

                        var currentPoll = await _connection.FindAsync<PollModel>(dto.Id);
                        if (currentPoll != null && dto.IsDeleted)
                            await _connection.DeleteAsync(currentPoll);
                        else if (!dto.IsDeleted)
                            await _connection.InsertOrReplaceAsync(poll);

                        if (currentPoll == null && !dto.IsDeleted)
                            _pollsToNotify.Add(poll);
                        _shouldNotify = true;
                    }
                }
            }
            catch (Exception ex)
            {
                syncInfo.DateTime = modifiedFrom;
            }
        }

        string GetStandardTimeString(DateTime? dt)
        {
            // Uses the round-trip "O" format, so null gives 0001-01-01T00:00:00.0000000, while a
            // UTC value ends in Z.
            return (dt ?? _baseTime).ToString("O");
        }

        /// <summary>
        /// On first use, creates and stores an entry with a null DateTime. The new feed then
        /// requests from the base time, and its entry is saved along with the others.
        /// </summary>
        public SynchronizationInfo GetSynchronizationInfo(string key)
        {
            SynchronizationInfo syncInfo;
            if (!_synchronizationDictionary.TryGetValue(key, out syncInfo))
            {
                syncInfo = new SynchronizationInfo { Key = key };
                _synchronizationDictionary[key] = syncInfo;
            }
            return syncInfo;
        }

        public override IBinder OnBind(Intent intent)
        {
            // Start-only service: returning null means clients cannot bind to it.
            return null;
        }

        public void NotifyToUser()
        {
            // With notifications off, the queues are emptied too, so items that arrive while
            // disabled are never announced later.
            if (!Settings.Instance.ShowNotifications)
            {
                CancelNotifications();
                return;
            }

            if (!_shouldNotify)
                return;
            _shouldNotify = false;

            var lines = new List<string>();
            // Counts add up from the last cancel: 2 new messages in one cycle and 1 in the next
            // give a line showing 3.
            if (_messagesToNotify.Count > 0)
                lines.Add(_messagesToNotify.Count + " پیام جدید");
            if (_newsToNotify.Count > 0)
                lines.Add(_newsToNotify.Count + " خبر جدید");
            if (_galleryImagesToNotify.Count > 0)
                lines.Add(_galleryImagesToNotify.Count + " تصویر جدید");
            if (_eventsToNotify.Count > 0)
                lines.Add(_eventsToNotify.Count + " رویداد جدید");
            if (_pollsToNotify.Count > 0)
                lines.Add(_pollsToNotify.Count + " نظرسنجی جدید");

            // When all queues are empty, as after a cycle of only edits or deletions, no
            // notification is posted.
            if (!lines.Any())
                return;
            var notification = BuildNotification(lines.ToArray());
            // Reusing NotificationId replaces any previous summary instead of adding another.
            NotificationManagerCompat.From(Android.App.Application.Context).Notify(NotificationId, notification);
        }

        public void CancelNotifications()
        {
            // Called on start, on user change and when notifications are disabled, so the counts
            // restart from zero each time.
            _messagesToNotify.Clear();
            _newsToNotify.Clear();
            _galleryImagesToNotify.Clear();
            _eventsToNotify.Clear();
            _pollsToNotify.Clear();
            NotificationManagerCompat.From(Android.App.Application.Context).Cancel(NotificationId);
        }

        public Notification BuildNotification(string[] lines)
        {
            // ClearTop with SingleTop brings an existing MainActivity to the front instead of
            // stacking a new one.
            var intent = new Intent(Android.App.Application.Context, typeof(MainActivity));
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            // Request code 0 with UpdateCurrent reuses one PendingIntent and updates it rather
            // than creating another.
            var pendingIntent = PendingIntent.GetActivity(Android.App.Application.Context, 0, intent, PendingIntentFlags.UpdateCurrent);
            // Inbox style shows each count line as its own row.
            var inboxStyle = new NotificationCompat.InboxStyle();
            foreach (var line in lines)
                inboxStyle.AddLine(line);
            // AutoCancel dismisses the summary when the user taps it.
            return new NotificationCompat.Builder(Android.App.Application.Context)
                    .SetAutoCancel(true)
                    .SetContentIntent(pendingIntent)
                    .SetContentTitle("نمسا")
                    .SetSmallIcon(Resource.Drawable.Icon)
                    .SetStyle(inboxStyle)
                    .Build();
        }
    }
}
