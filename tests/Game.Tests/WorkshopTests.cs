/*
 * End-to-end workshop tests that play several machines against one server. Each machine is its own
 * GAME_DATA_PATH folder under dataPath, and all of them share the server folder set in the
 * constructor. A test uploads a pool as one user through startAs, openWorkshop and upload. It then
 * restarts as another user, or as a guest, to search, download, cancel a download, comment or
 * delete. The helpers poll with until rather than waiting fixed frames, because the UI objects
 * appear only after network replies.
 */
using System;
using System.IO;
using NitoriNetwork.Common;
using UnityStandIn;
using Xunit;
using static Host.Program;

namespace Game.Tests
{
    public class WorkshopTests : TestWorld
    {
        const string W = "MainSceneCtrl/_workshop/_ui/";
        /// <summary>
        /// Replaced by each startAs call, so later steps always act on the most recently started
        /// machine.
        /// </summary>
        Controllers.MainSceneCtrl scene;

        public WorkshopTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_PATH", Path.Combine(dataPath, "server"));
        }

        public override void Dispose()
        {
            // Cleared so later tests do not inherit this test's server folder, and only then is
            // the base cleaned up.
            Environment.SetEnvironmentVariable("GAME_SERVER_PATH", null);
            base.Dispose();
        }

        static bool shown(string path)
        {
            // find throws ArgumentException for a path that does not exist yet, and that counts as
            // not shown, so until can poll for objects created later.
            try { return find(path).activeInHierarchy; } catch (ArgumentException) { return false; }
        }

        /// <summary>Starts the game in its own data folder (one machine) and logs the user in, registering them first.</summary>
        void startAs(string machine, string name)
        {
            // Set before startGame so the new game instance reads and writes this machine's
            // folder.
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(dataPath, machine));
            scene = startGame();
            Runtime.runFrames(3);
            var net = scene.game.network;
            // A null name means log in as a guest instead of as a registered user.
            if (name == null)
            {
                Assert.True(wait(net.guestLogin()));
                return;
            }
            var mail = name.ToLowerInvariant() + "@example.org";
            // A registration error is ignored, so a user who already exists can still log in
            // below.
            try { wait(net.register(new AccountInfo("secret", mail, name, "zh-CN"))); } catch (NetClientException) { }
            Assert.True(wait(net.login(mail, "secret")));
        }

        void openWorkshop()
        {
            act("click " + MENU + "_workshopButton");
            // Waits for the browse page to show and for its loading indicator to be gone or
            // absent.
            until(() => shown(W + "_browsePage") && !shown(W + "_browsePage/_loadingObject"));
        }

        /// <summary>Uploads the only local pool through the upload panels and closes the dialog that answers.</summary>
        string upload()
        {
            act("click " + W + "_uploadButton");
            // The first cloned pool entry is taken as the pool to upload.
            until(() => shown(W + "_selectUploadPoolPanel/_pools/_selectUploadPoolTemplate(Clone)"));
            act("click " + W + "_selectUploadPoolPanel/_pools/_selectUploadPoolTemplate(Clone)");
            until(() => shown(W + "_uploadPoolPanel"));
            act("type " + W + "_uploadPoolPanel/_descriptionInput Fairies of the lake", "toggle " + W + "_uploadPoolPanel/_agreeRuleToggle",
                "click " + W + "_uploadPoolPanel/_uploadConfirmButton");
            until(() => shown(DIALOG + "Content"));
            // The dialog text is read before Confirm closes the dialog.
            var answer = text(DIALOG + "Content");
            act("click " + DIALOG + "Buttons/Confirm");
            return answer;
        }

        void viewFirstHotPool()
        {
            until(() => shown(W + "_browsePage/_hotList/_hotItemTemplate(Clone)"));
            act("click " + W + "_browsePage/_hotList/_hotItemTemplate(Clone)");
            until(() => shown(W + "_cardPoolDetailsPage"));
        }

        string[] filesIn(string machine, string folder)
        {
            var dir = Path.Combine(dataPath, machine, folder);
            // A missing folder yields an empty array, so zero-file assertions hold before anything
            // is written.
            return Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
        }

        [Fact]
        public void poolUploadedByOneUserIsFoundBySearchAndDownloadedByAnother()
        {
            startAs("ann", "Ann");
            var info = createPool(scene.game.card);
            openWorkshop();
            Assert.Equal("卡池上传成功，请等待工作人员进行审核。", upload());

            startAs("bob", "Bob");
            openWorkshop();
            act("type " + W + "_browsePage/_searchInput fairies");
            until(() => shown(W + "_browsePage/_hotList/_hotItemTemplate(Clone)"));
            // The hot-list entry text begins with the rank, the pool name and the uploader's name.
            Assert.StartsWith("1. 测试卡池 - Ann", text(W + "_browsePage/_hotList/_hotItemTemplate(Clone)"));
            viewFirstHotPool();
            act("click " + W + "_downloadButton");
            until(() => shown(W + "_hintText"));

            var card = scene.game.card;
            var poolRef = card.getLocalCardPoolReference(info.cardPoolId);
            // The downloaded pool keeps the uploader's edit time as its version.
            Assert.Equal(info.editTime, poolRef.CardPoolVersion);
            var (_, pool) = wait(card.getOrLoadCardPool(poolRef));
            Assert.Equal(2, pool.cardDefineList.Count);
            var image = wait(card.loadCardImage(poolRef, 2, false)).texture;
            Assert.Equal((8, 8), (image.width, image.height));
            // Exactly two files end up in Bob's texture folder.
            Assert.Equal(2, filesIn("bob", "Textures").Length);
        }

        [Fact]
        public void cancelledDownloadLeavesNoWrittenFile()
        {
            startAs("ann", "Ann");
            var info = createPool(scene.game.card);
            openWorkshop();
            upload();

            startAs("bob", "Bob");
            openWorkshop();
            viewFirstHotPool();
            run("click " + W + "_downloadButton");
            until(() => filesIn("bob", "Textures").Length > 0);
            // A second click while files are being written cancels the download.
            run("click " + W + "_downloadButton");
            // The button label reverting marks the end of the cancel.
            until(() => text(W + "_downloadButton/_downloadButtonText") == "下载");

            // Cancelling must remove both the pool file and any textures that were already
            // written, and must leave no local pool info.
            Assert.Empty(filesIn("bob", "CardPools"));
            Assert.Empty(filesIn("bob", "Textures"));
            Assert.Null(scene.game.card.getLocalCardPoolInfo(info.cardPoolId));
        }

        [Fact]
        public void guestsCommentIsRefused()
        {
            startAs("ann", "Ann");
            createPool(scene.game.card);
            openWorkshop();
            upload();

            startAs("guest", null);
            openWorkshop();
            viewFirstHotPool();
            // Opens the comments tab first, then tries to comment.
            act("click " + W + "_cardPoolDetailsPage/_cardPoolCommentsTabButton", "click " + W + "_cardPoolDetailsPage/_cardPoolComments/_commentButton");

            Assert.Equal("游客不能使用此功能", text(DIALOG + "Content"));
            // The refusal dialog shows instead of the comment dialog.
            Assert.False(shown(W + "_commentDialog"));
        }

        [Fact]
        public void deletingPoolThatIsNotYoursIsRefused()
        {
            startAs("ann", "Ann");
            var info = createPool(scene.game.card);
            openWorkshop();
            upload();

            startAs("bob", "Bob");
            openWorkshop();
            viewFirstHotPool();
            // A non-owner does not see the delete button.
            Assert.False(shown(W + "_cardPoolDetailsPage/_deleteButton"));
            // Calling the network directly is refused as well.
            var refusal = Assert.Throws<NetClientException>(() => wait(scene.game.network.deleteWorkshopCardPool(info.cardPoolId, info.editTime)));
            Assert.Equal("permission denied", refusal.Message);
            // The pool is still in the Pass state, so it was not deleted.
            Assert.Equal(WorkshopCardPoolState.Pass, wait(scene.game.network.getWorkshopCardPool(info.cardPoolId, info.editTime)).State);
        }
    }
}
