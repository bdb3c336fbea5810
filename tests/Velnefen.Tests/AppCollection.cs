/*
 * Gives every [Collection("App")] class one shared AppFixture and runs them one at a time.
 */
using Xunit;

namespace Velnefen.Tests
{
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
