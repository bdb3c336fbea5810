using System.Text.Json;
using Velnefen.Shared;

namespace Velnefen.Server
{
    // The server's data and rules; each method answers an HTTP status or null for "not found".
    public class ServerData
    {
        private readonly object _lock = new object();

        public ServerData(Seed seed, string uploadsFolder)
        {
            Seed = seed;
            UploadsFolder = uploadsFolder;
            foreach (var item in new[] { "messages", "news", "galleryimages", "events", "polls" }.SelectMany(Items))
            {
                item.CreatedOn = ToUtc(item.CreatedOn);
                item.ModifiedOn = ToUtc(item.ModifiedOn);
            }
        }

        public Seed Seed { get; }

        public string UploadsFolder { get; }

        public static ServerData Load(string seedFile)
        {
            var path = Path.GetFullPath(seedFile);
            var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(path), JsonSerializerOptions.Web);
            return new ServerData(seed, Path.Combine(Path.GetDirectoryName(path), "uploads"));
        }

        private static DateTime ToUtc(DateTime time)
        {
            return time.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(time, DateTimeKind.Utc) : time.ToUniversalTime();
        }

        public List<SeedItem> Items(string kind)
        {
            switch (kind)
            {
                case "messages": return Seed.Messages;
                case "news": return Seed.News;
                case "galleryimages": return Seed.GalleryImages;
                case "events": return Seed.Events;
                case "polls": return Seed.Polls;
                default: return null;
            }
        }

        private SeedUser FindUser(string username)
        {
            return Seed.Users.FirstOrDefault(u => u.Username == username);
        }

        private SeedItem Find(string kind, int id)
        {
            return Items(kind)?.FirstOrDefault(x => x.Id == id && !x.IsDeleted);
        }

        public UserDto Login(string username, string password)
        {
            lock (_lock)
            {
                var user = FindUser(username);
                if (user == null || password == null || user.Password != password)
                    return null;
                return new UserDto
                {
                    Username = user.Username,
                    FullName = user.FullName,
                    Gender = user.Gender,
                    GroupId = user.GroupId,
                    GroupName = Seed.Groups.FirstOrDefault(g => g.Id == user.GroupId)?.Name,
                    IsAdmin = user.IsAdmin,
                    IsActive = user.IsActive,
                    ImageFile = user.ImageFile,
                    Email = user.Email,
                    MobilePhone = user.MobilePhone
                };
            }
        }

        public int Register(RegisterUserDto dto)
        {
            lock (_lock)
            {
                if (dto == null || string.IsNullOrEmpty(dto.Username) || string.IsNullOrEmpty(dto.Password)
                    || !Enum.IsDefined(typeof(Gender), dto.Gender) || Seed.Groups.All(g => g.Id != dto.GroupId))
                    return 400;
                if (FindUser(dto.Username) != null)
                    return 409;
                Seed.Users.Add(new SeedUser
                {
                    Username = dto.Username,
                    Password = dto.Password,
                    FullName = dto.FirstName + " " + dto.LastName,
                    Gender = (Gender)dto.Gender,
                    GroupId = dto.GroupId,
                    Email = dto.Email,
                    MobilePhone = dto.MobilePhone,
                    MembershipId = dto.MembershipId,
                    Ssid = dto.Ssid,
                    HasLicense = dto.HasLicense
                });
                return 200;
            }
        }

        public UserProfileEditDto GetProfile(string username)
        {
            lock (_lock)
            {
                var user = FindUser(username);
                return user == null ? null : new UserProfileEditDto
                {
                    Username = user.Username,
                    Email = user.Email,
                    MobilePhone = user.MobilePhone,
                    ImageFile = user.ImageFile
                };
            }
        }

        public int UpdateProfile(UserProfileEditDto dto)
        {
            lock (_lock)
            {
                if (dto == null)
                    return 400;
                var user = FindUser(dto.Username);
                if (user == null)
                    return 404;
                user.Email = dto.Email;
                user.MobilePhone = dto.MobilePhone;
                user.ImageFile = dto.ImageFile;
                return 200;
            }
        }

        // Visible items modified after "from", oldest first; deleted ones only to a client that may hold them.
        public List<object> Changes(string kind, string username, DateTime from)
        {
            lock (_lock)
            {
                var groupId = FindUser(username)?.GroupId;
                return Items(kind)
                    .Where(x => (x.GroupId == null || x.GroupId == groupId) && x.ModifiedOn > from && (!x.IsDeleted || x.CreatedOn <= from))
                    .OrderBy(x => x.ModifiedOn)
                    .ThenBy(x => x.Id)
                    .Select(x => ToDto(kind, x, username))
                    .ToList();
            }
        }

        private static object ToDto(string kind, SeedItem x, string username)
        {
            switch (kind)
            {
                case "messages":
                    return new MessageDto { Id = x.Id, GroupId = x.GroupId, Title = x.Title, Content = x.Content, ImageFile = x.ImageFile, CreatedOn = x.CreatedOn, ModifiedOn = x.ModifiedOn, IsDeleted = x.IsDeleted };
                case "news":
                    return new NewsDto { Id = x.Id, GroupId = x.GroupId, Title = x.Title, Content = x.Content, ImageFile = x.ImageFile, CreatedOn = x.CreatedOn, ModifiedOn = x.ModifiedOn, IsDeleted = x.IsDeleted };
                case "galleryimages":
                    return new GalleryImageDto { Id = x.Id, Title = x.Title, ImageFile = x.ImageFile, CreatedOn = x.CreatedOn, ModifiedOn = x.ModifiedOn, IsDeleted = x.IsDeleted };
                case "events":
                    return new EventDto { Id = x.Id, GroupId = x.GroupId, Title = x.Title, Content = x.Content, ImageFile = x.ImageFile, CreatedOn = x.CreatedOn, ModifiedOn = x.ModifiedOn, IsDeleted = x.IsDeleted, Joined = username != null && x.Joined.Contains(username) };
                default:
                    return new PollDto { Id = x.Id, GroupId = x.GroupId, Title = x.Title, ImageFile = x.ImageFile, CreatedOn = x.CreatedOn, ModifiedOn = x.ModifiedOn, IsDeleted = x.IsDeleted, Options = x.Options };
            }
        }

        public int View(string kind, int id)
        {
            lock (_lock)
            {
                var item = Find(kind, id);
                if (item == null)
                    return 404;
                item.Views++;
                return 200;
            }
        }

        public int Join(string username, int id, bool join)
        {
            lock (_lock)
            {
                var item = Find("events", id);
                if (item == null || FindUser(username) == null)
                    return 404;
                if (join)
                    item.Joined.Add(username);
                else
                    item.Joined.Remove(username);
                return 200;
            }
        }

        public bool? IsVoted(int id, string username)
        {
            lock (_lock)
            {
                var poll = Find("polls", id);
                if (poll == null || FindUser(username) == null)
                    return null;
                return poll.Votes.ContainsKey(username);
            }
        }

        public int Vote(PollVoteDto dto)
        {
            lock (_lock)
            {
                if (dto == null)
                    return 400;
                var poll = Find("polls", dto.PollId);
                if (poll == null || FindUser(dto.Username) == null)
                    return 404;
                if (poll.Options.All(o => o.Id != dto.PollOptionsId))
                    return 400;
                if (poll.Votes.ContainsKey(dto.Username))
                    return 409;
                poll.Votes[dto.Username] = dto.PollOptionsId;
                return 200;
            }
        }

        public PollDetailsDto Details(int id)
        {
            lock (_lock)
            {
                var poll = Find("polls", id);
                if (poll == null)
                    return null;
                var total = poll.Votes.Count;
                return new PollDetailsDto
                {
                    Title = poll.Title,
                    TotalVotes = total,
                    Options = poll.Options.Select(o =>
                    {
                        var count = poll.Votes.Values.Count(v => v == o.Id);
                        return new PollOptionDetailsDto { Id = o.Id, Option = o.Option, VoteCount = count, VotePercentage = total == 0 ? 0 : (double)count / total };
                    }).ToList()
                };
            }
        }
    }
}
