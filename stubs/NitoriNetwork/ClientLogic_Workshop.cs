// Stand-in for NitoriNetwork's client logic, its workshop requests: sent to the GameServer stand-in's workshop,
// each answered on a later turn of the frame loop.
using System.Linq;
using System.Threading.Tasks;

namespace NitoriNetwork.Common
{
    public partial class ClientLogic
    {
        public Task<string> GetWorkshopEULA() => request(() => GameServer.WORKSHOP_EULA);

        /// <summary>The server's answer at once: user names are shown while lists are built.</summary>
        public PublicBasicUserInfo GetUserInfo(long uid)
        {
            var account = server.userInfo(uid);
            return new PublicBasicUserInfo { UID = account.uid, Name = account.name };
        }

        public Task<string[]> UploadWorkshopCardPool(string description, byte[] content, WorkshopCardPoolInfo info) =>
            request(() => server.uploadCardPool(session, description, content, info));

        public Task UploadWorkshopResource(string ext, string id, byte[] bytes) => request(() => server.uploadResource(session, ext, id, bytes));

        public Task<WorkshopCardPoolInfo> GetWorkshopCardPool(long id, long version) => request(() => server.getCardPool(session, id, version));

        public Task<byte[]> GetWorkshopResource(string ext, string id) => request(() => server.getResource(session, ext, id));

        public Task<WorkshopRating> GetWorkshopRating(long poolId, int? cardId) => request(() => server.getRating(session, poolId, cardId));

        public Task<WorkshopCardPoolReview[]> GetWorkshopCardPoolReviews(long id, long version) => request(() => server.getReviews(session, id, version));

        public Task<WorkshopCardPoolComment[]> GetWorkshopCardPoolComments(long poolId, int offset, int count) =>
            request(() => server.getComments(session, poolId, null, offset, count).Select(c => new WorkshopCardPoolComment { UID = c.uid, Content = c.content, CreatedAt = c.createdAt }).ToArray());

        public Task<WorkshopCardComment[]> GetWorkshopCardComments(long poolId, int cardId, int offset, int count) =>
            request(() => server.getComments(session, poolId, cardId, offset, count).Select(c => new WorkshopCardComment { UID = c.uid, Content = c.content, Rating = c.rating, CreatedAt = c.createdAt }).ToArray());

        public Task PostWorkshopComment(long poolId, int? cardId, string content) => request(() => server.postComment(session, poolId, cardId, content));

        public Task DeleteWorkshopCardPool(long id, long version) => request(() => server.deleteCardPool(session, id, version));

        public Task<WorkshopCardPoolInfo[]> GetWorkshopUserCardPools(long uid, int offset, int count, string sort) =>
            request(() => server.getUserCardPools(session, uid, offset, count, sort));

        public Task<WorkshopCardPoolInfo[]> SearchWorkshopCardPools(int offset, int count, string filter, string sort) =>
            request(() => server.searchCardPools(session, offset, count, filter, sort));
    }
}
