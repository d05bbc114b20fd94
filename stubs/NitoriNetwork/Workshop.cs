// Stand-in for NitoriNetwork.Common's workshop types: what the server tells about a shared card pool, its
// reviews, comments and ratings.
namespace NitoriNetwork.Common
{
    public enum WorkshopCardPoolState
    {
        PendingResource,
        Reviewing,
        ReviewingOlderVersion,
        Pass,
        NotPass,
        Updated,
        Deleted,
    }

    /// <summary>One version of a shared pool. Resources and the cover are resource ids: the file names without extension.</summary>
    public class WorkshopCardPoolInfo
    {
        public long ID { get; set; }
        public long Version { get; set; }
        public long Author { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public WorkshopCardPoolState State { get; set; }
        public int CardCount { get; set; }
        /// <summary>Unix seconds.</summary>
        public long CreatedAt { get; set; }
        public string[] PendingResources { get; set; }
        public string[] Resources { get; set; } = new string[0];
        public string CoverImage { get; set; }
        public string ContentID { get; set; }
        public WorkshopCardPoolDependency[] Dependencies { get; set; }
    }

    public class WorkshopCardPoolDependency
    {
        public long ID { get; set; }
        public int Version { get; set; }
    }

    public enum WorkshopReviewResult
    {
        Pass,
        NotPass,
        Comment,
    }

    public class WorkshopCardPoolReview
    {
        public WorkshopReviewResult Result { get; set; }
        public string Message { get; set; }
    }

    public class WorkshopCardPoolComment
    {
        public long UID { get; set; }
        public string Content { get; set; }
        public long CreatedAt { get; set; }
    }

    public class WorkshopCardComment
    {
        public long UID { get; set; }
        public string Content { get; set; }
        public int Rating { get; set; }
        public long CreatedAt { get; set; }
    }

    public class WorkshopRating
    {
        public long GoodCount { get; set; }
        public long BadCount { get; set; }
    }
}
