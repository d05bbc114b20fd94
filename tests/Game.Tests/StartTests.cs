/*
 * Starts the program as the host does, then checks that the main scene is up with its game set and
 * that no SceneLoader remains among the root objects.
 */
using System.Linq;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    public class StartTests : TestWorld
    {
        [Fact]
        public void loadingSceneLoadsMainSceneAndGoesAway()
        {
            var scene = startGame();
            Assert.NotNull(scene.game);
            Assert.DoesNotContain(Runtime.rootObjects, go => go.GetComponent<SceneLoader>() != null);
        }
    }
}
