// Stand-in for the game server's workshop: shared card pools with their versions, files, states, reviews,
// comments and ratings, kept in workshop.json beside server.json, with the uploaded files under "workshop".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace NitoriNetwork.Common
{
    public partial class GameServer
    {
        internal const string WORKSHOP_EULA = "Workshop rules\n\n" +
            "Share only card pools you made or may share. Pools are checked before others can find them.";

        class WorkshopPool
        {
            public WorkshopCardPoolInfo info;
            /// <summary>How often the pool file was fetched: the "hot" order.</summary>
            public int downloads;
            public List<WorkshopCardPoolReview> reviews = new List<WorkshopCardPoolReview>();
        }

        internal class WorkshopComment
        {
            public long pool;
            /// <summary>Null for a comment on the pool itself.</summary>
            public int? card;
            public long uid;
            public string content;
            public int rating;
            public long createdAt;
        }

        class WorkshopData
        {
            public List<WorkshopPool> pools = new List<WorkshopPool>();
            public List<WorkshopComment> comments = new List<WorkshopComment>();
        }

        WorkshopData _workshop;
        string workshopFile => Path.Combine(Path.GetDirectoryName(file), "workshop.json");
        string workshopFolder => Path.Combine(Path.GetDirectoryName(file), "workshop");

        WorkshopData workshop
        {
            get
            {
                if (_workshop == null)
                    _workshop = File.Exists(workshopFile) ? JsonSerializer.Deserialize<WorkshopData>(File.ReadAllText(workshopFile), json) : new WorkshopData();
                return _workshop;
            }
        }

        void saveWorkshop() => File.WriteAllText(workshopFile, JsonSerializer.Serialize(workshop, json));

        /// <summary>What leaves the server is a copy, as if it went over the wire.</summary>
        static T copy<T>(T value) => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(value, json), json);

        string resourcePath(string ext, string id) => Path.Combine(workshopFolder, ext, id);

        bool isResourceStored(string id) => Directory.Exists(workshopFolder) && Directory.GetDirectories(workshopFolder).Any(d => File.Exists(Path.Combine(d, id)));

        Account member(string session)
        {
            var account = bySession(session);
            if (account.guest) throw refuse("guest is not allowed");
            return account;
        }

        WorkshopPool findPool(long id, long version) =>
            workshop.pools.FirstOrDefault(p => p.info.ID == id && p.info.Version == version) ?? throw refuse("card pool not found");

        internal Account userInfo(long uid) => data.accounts.FirstOrDefault(a => a.uid == uid) ?? throw refuse("user not found");

        /// <summary>
        /// A new pool version, whose file the client has read into info (id, version, name, card count,
        /// dependencies, resources, cover); the ids of its files not yet on the server are returned.
        /// </summary>
        internal string[] uploadCardPool(string session, string description, byte[] content, WorkshopCardPoolInfo info)
        {
            var account = member(session);
            if (workshop.pools.Any(p => p.info.ID == info.ID && p.info.Author != account.uid)) throw refuse("permission denied");
            if (workshop.pools.Any(p => p.info.ID == info.ID && p.info.Version == info.Version)) throw refuse("card pool already exists");
            info = copy(info);
            info.Author = account.uid;
            info.Description = description;
            info.CreatedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            info.ContentID = Guid.NewGuid().ToString("N");
            info.PendingResources = info.Resources.Prepend(info.CoverImage).Where(r => !string.IsNullOrEmpty(r) && !isResourceStored(r)).Distinct().ToArray();
            saveResource("cardpool", info.ContentID, content);
            var pool = new WorkshopPool { info = info };
            workshop.pools.Add(pool);
            if (info.PendingResources.Length == 0) review(pool);
            else info.State = WorkshopCardPoolState.PendingResource;
            saveWorkshop();
            return info.PendingResources.ToArray();
        }

        /// <summary>A file one of the user's pools waits for; a pool with every file is reviewed.</summary>
        internal void uploadResource(string session, string ext, string id, byte[] bytes)
        {
            var account = member(session);
            var waiting = workshop.pools.Where(p => p.info.Author == account.uid && p.info.State == WorkshopCardPoolState.PendingResource && p.info.PendingResources.Contains(id)).ToArray();
            if (waiting.Length == 0) throw refuse("resource not requested");
            saveResource(ext, id, bytes);
            foreach (var pool in waiting)
            {
                pool.info.PendingResources = pool.info.PendingResources.Where(r => r != id).ToArray();
                if (pool.info.PendingResources.Length == 0) review(pool);
            }
            saveWorkshop();
        }

        void saveResource(string ext, string id, byte[] bytes)
        {
            var path = resourcePath(ext, id);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>The stand-in has no reviewers: a complete pool passes at once, and its older passed versions become Updated.</summary>
        void review(WorkshopPool pool)
        {
            pool.info.State = WorkshopCardPoolState.Pass;
            foreach (var older in workshop.pools.Where(p => p.info.ID == pool.info.ID && p.info.Version < pool.info.Version && p.info.State == WorkshopCardPoolState.Pass))
                older.info.State = WorkshopCardPoolState.Updated;
        }

        internal WorkshopCardPoolInfo getCardPool(string session, long id, long version)
        {
            bySession(session);
            return copy(findPool(id, version).info);
        }

        /// <summary>An uploaded file by extension ("cardpool" for a pool's file) and id; fetching a pool file counts a download.</summary>
        internal byte[] getResource(string session, string ext, string id)
        {
            bySession(session);
            var path = resourcePath(ext, id);
            if (!File.Exists(path)) throw refuse("resource not found");
            if (ext == "cardpool" && workshop.pools.FirstOrDefault(p => p.info.ContentID == id) is WorkshopPool pool)
            {
                pool.downloads++;
                saveWorkshop();
            }
            return File.ReadAllBytes(path);
        }

        WorkshopRating rating(long poolId, int? cardId)
        {
            var ratings = workshop.comments.Where(c => c.pool == poolId && c.card == cardId).Select(c => c.rating).ToArray();
            return new WorkshopRating { GoodCount = ratings.Count(r => r > 0), BadCount = ratings.Count(r => r < 0) };
        }

        internal WorkshopRating getRating(string session, long poolId, int? cardId)
        {
            bySession(session);
            return rating(poolId, cardId);
        }

        internal WorkshopCardPoolReview[] getReviews(string session, long id, long version)
        {
            bySession(session);
            return copy(findPool(id, version).reviews.ToArray());
        }

        /// <summary>Newest first.</summary>
        internal WorkshopComment[] getComments(string session, long poolId, int? cardId, int offset, int count)
        {
            bySession(session);
            return workshop.comments.Where(c => c.pool == poolId && c.card == cardId).Reverse().Skip(offset).Take(count).ToArray();
        }

        internal void postComment(string session, long poolId, int? cardId, string content)
        {
            var account = member(session);
            if (!workshop.pools.Any(p => p.info.ID == poolId)) throw refuse("card pool not found");
            workshop.comments.Add(new WorkshopComment { pool = poolId, card = cardId, uid = account.uid, content = content, createdAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
            saveWorkshop();
        }

        internal void deleteCardPool(string session, long id, long version)
        {
            var account = bySession(session);
            var pool = findPool(id, version);
            if (pool.info.Author != account.uid) throw refuse("permission denied");
            pool.info.State = WorkshopCardPoolState.Deleted;
            saveWorkshop();
        }

        /// <summary>Every version a user uploaded, deleted ones too.</summary>
        internal WorkshopCardPoolInfo[] getUserCardPools(string session, long uid, int offset, int count, string sort)
        {
            bySession(session);
            return page(workshop.pools.Where(p => p.info.Author == uid), offset, count, sort);
        }

        /// <summary>The passed pools whose name or description holds the filter.</summary>
        internal WorkshopCardPoolInfo[] searchCardPools(string session, int offset, int count, string filter, string sort)
        {
            bySession(session);
            var pools = workshop.pools.Where(p => p.info.State == WorkshopCardPoolState.Pass);
            if (!string.IsNullOrEmpty(filter))
                pools = pools.Where(p => (p.info.Name ?? "").Contains(filter, StringComparison.OrdinalIgnoreCase) || (p.info.Description ?? "").Contains(filter, StringComparison.OrdinalIgnoreCase));
            return page(pools, offset, count, sort);
        }

        /// <summary>"hot" by downloads, "rate" by good minus bad ratings, otherwise ("new") by upload; the newer first on a tie.</summary>
        WorkshopCardPoolInfo[] page(IEnumerable<WorkshopPool> pools, int offset, int count, string sort)
        {
            var newest = pools.Reverse();
            IEnumerable<WorkshopPool> sorted = sort switch
            {
                "hot" => newest.OrderByDescending(p => p.downloads),
                "rate" => newest.OrderByDescending(p => { var r = rating(p.info.ID, null); return r.GoodCount - r.BadCount; }),
                _ => newest,
            };
            return copy(sorted.Skip(offset).Take(count).Select(p => p.info).ToArray());
        }
    }
}
