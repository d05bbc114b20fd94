/*
 * Forwards the workshop requests to the client logic, mostly one call each, and hands back the
 * tasks for the caller to await. The pool upload is the only method that does work of its own. It
 * unpacks the pool file locally to build the info record that goes up with the bytes. Pool-level
 * and card-level ratings and comments share one logic call each, and a null card id marks the
 * pool-level request.
 */
using NitoriNetwork.Common;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// The workshop requests: shared card pools, their files, comments, ratings and reviews, and user names.
    /// </summary>
    public partial class NetworkingManager
    {
        public Task<string> getWorkshopEULA() => logic.GetWorkshopEULA();

        /// <summary>Uploads a compressed pool file; the ids of the pool's files the server still waits for come back.</summary>
        public Task<string[]> uploadWorkshopCardPool(string description, byte[] compressedPool)
        {
            // The pool is decompressed and parsed before anything is sent. A file that doesn't
            // parse throws FormatException here, and the upload is not attempted.
            if (!game.card.tryParseCardPoolBytes(Compression.tryDecompress(compressedPool), out var poolInfo, out var pool))
                throw new System.FormatException("卡池文件格式不正确");
            // A null or empty image path leaves the pool without a cover id.
            var cover = game.card.getCardPoolImagePath(poolInfo);
            // The cover is named by its file name without extension. For example, a path ending in
            // "abc.png" gives "abc".
            var coverId = string.IsNullOrEmpty(cover) ? null : Path.GetFileNameWithoutExtension(cover);
            // ID and Version come from the pool id and its edit time. Dependencies stays null when
            // the pool has no dependency list. Resources holds each resource file name without
            // extension, minus the cover, because the cover is already sent as CoverImage.
            var info = new WorkshopCardPoolInfo
            {
                ID = poolInfo.cardPoolId,
                Version = poolInfo.editTime,
                Name = game.card.getCardPoolName(poolInfo),
                CardCount = pool.cardDefineList.Count,
                Dependencies = poolInfo.dependencyRefs?.Select(d => new WorkshopCardPoolDependency { ID = d.cardPoolId, Version = d.version }).ToArray(),
                Resources = CardManager.getCardPoolResources(poolInfo, pool).Select(r => Path.GetFileNameWithoutExtension(r.Item2)).Where(r => r != coverId).ToArray(),
                CoverImage = coverId,
            };
            // The compressed bytes are uploaded exactly as they were passed in; the parsed pool is
            // used only to build the info.
            return logic.UploadWorkshopCardPool(description, compressedPool, info);
        }

        public Task uploadWorkshopResource(string ext, string id, byte[] bytes) => logic.UploadWorkshopResource(ext, id, bytes);

        /// <summary>Throws for a version the server doesn't have.</summary>
        public Task<WorkshopCardPoolInfo> getWorkshopCardPool(long id, int version) => logic.GetWorkshopCardPool(id, version);

        /// <summary>A file by its extension, or "cardpool" for a pool's file by its content id.</summary>
        public Task<byte[]> getWorkshopResource(string ext, string id) => logic.GetWorkshopResource(ext, id);

        /// <summary>
        /// A null card id asks for the rating of the pool itself.
        /// </summary>
        public Task<WorkshopRating> getCardPoolRating(long poolId) => logic.GetWorkshopRating(poolId, null);

        /// <summary>
        /// The same call as the pool rating, with a card id that asks for that card's rating
        /// instead.
        /// </summary>
        public Task<WorkshopRating> getCardRating(long poolId, int cardId) => logic.GetWorkshopRating(poolId, cardId);

        /// <summary>
        /// The result is awaited so it can be returned as a task of IEnumerable.
        /// </summary>
        public async Task<IEnumerable<WorkshopCardPoolReview>> getWorkshopCardPoolReviews(long id, int version) => await logic.GetWorkshopCardPoolReviews(id, version);

        public Task<WorkshopCardPoolComment[]> getWorkshopCardPoolComments(long poolId, int offset, int count) => logic.GetWorkshopCardPoolComments(poolId, offset, count);

        public Task<WorkshopCardComment[]> getWorkshopCardComments(long poolId, int cardId, int offset, int count) => logic.GetWorkshopCardComments(poolId, cardId, offset, count);

        /// <summary>
        /// A null card id posts the comment on the pool; postWorkshopCardComment passes a card id
        /// to the same call.
        /// </summary>
        public Task postWorkshopCardPoolComment(long poolId, string content) => logic.PostWorkshopComment(poolId, null, content);

        public Task postWorkshopCardComment(long poolId, int cardId, string content) => logic.PostWorkshopComment(poolId, cardId, content);

        public Task deleteWorkshopCardPool(long id, int version) => logic.DeleteWorkshopCardPool(id, version);

        public Task<WorkshopCardPoolInfo[]> getWorkshopUserCardPools(int uid, int offset, int count, string sort) => logic.GetWorkshopUserCardPools(uid, offset, count, sort);

        public Task<WorkshopCardPoolInfo[]> searchWorkshopPageCardPools(int offset, int count, string filter, string sort) => logic.SearchWorkshopCardPools(offset, count, filter, sort);

        /// <summary>Throws for an unknown user.</summary>
        public PublicBasicUserInfo getUserInfo(int uid) => logic.GetUserInfo(uid);
    }
}
