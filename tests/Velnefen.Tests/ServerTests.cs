extern alias server;
using System;
using System.Linq;
using Xunit;
using MessageDto = server::Velnefen.Shared.MessageDto;
using ServerData = server::Velnefen.Server.ServerData;

namespace Velnefen.Tests
{
    public class ServerTests
    {
        readonly ServerData _data = ServerData.Load("seed.json");

        string[] Changes(string username, DateTime from)
        {
            return _data.Changes("messages", username, DateTime.SpecifyKind(from, DateTimeKind.Utc))
                .Cast<MessageDto>().Select(m => m.Id + (m.IsDeleted ? " deleted" : "")).ToArray();
        }

        [Fact]
        public void ChangesAreThoseAfterTheTimeThatTheUsersGroupMaySee()
        {
            Assert.Equal(new[] { "1", "2", "5" }, Changes("1001", DateTime.MinValue));
            Assert.Equal(new[] { "1", "3" }, Changes("1003", DateTime.MinValue));
            Assert.Equal(new[] { "1" }, Changes("", DateTime.MinValue));
            Assert.Equal(new[] { "2", "5" }, Changes("1001", new DateTime(2025, 1, 1, 8, 0, 0)));
        }

        [Fact]
        public void ADeletedItemGoesOnlyToAClientThatMayHoldIt()
        {
            Assert.Equal(new[] { "2", "4 deleted", "5" }, Changes("1001", new DateTime(2025, 1, 1, 10, 0, 0)));
            Assert.Equal(new[] { "2", "5" }, Changes("1001", new DateTime(2025, 1, 1, 8, 30, 0)));
        }
    }
}
