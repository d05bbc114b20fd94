/*
 * Copies a pool's info to a stored record and back. Localized names and images are cloned in both
 * directions so the record and the info don't share those objects. Dependencies are split into two
 * parallel arrays, ids and versions, and zipped back by index on reading. A pool with no
 * dependency list stores null in both arrays and reads back with null dependencyRefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using TouhouCardEngine.Shared;

namespace Game
{
    /// <summary>
    /// The stored form of a pool's info: the first line of a text pool file, or the block after the header of a binary one.
    /// </summary>
    [Serializable]
    [MessagePackObject]
    public class SerializableCardPoolInfo
    {
        [Key(0)]
        public long id;
        [Key(1)]
        public int editTime;
        [Key(2)]
        public int versionNumber;
        [Key(3)]
        public float version;
        [Key(4)]
        public string nameKey;
        [Key(5)]
        public string imageKey;
        [Key(6)]
        public string texturesDir;
        [Key(7)]
        public string soundsDir;
        [Key(8)]
        public List<LocalizedString> names = new List<LocalizedString>();
        [Key(9)]
        public List<LocalizedResource> images = new List<LocalizedResource>();
        [Key(10)]
        public long[] dependencyIds;
        [Key(11)]
        public int[] dependencyVersions;

        public SerializableCardPoolInfo() { }
        public SerializableCardPoolInfo(Controllers.CardPoolInfo info)
        {
            id = info.cardPoolId;
            editTime = info.editTime;
            versionNumber = info.versionNumber;
            version = info.version;
            nameKey = info.cardPoolNameKey;
            imageKey = info.imageResPathKey;
            texturesDir = info.texturesDir;
            soundsDir = info.soundsDir;
            names = info.localizedStrings.Select(s => s.Clone()).ToList();
            images = info.localizedResources.Select(r => r.Clone()).ToList();
            // The ids and versions keep the same order. For example, refs (7, 3) and (9, 1) are
            // stored as ids [7, 9] and versions [3, 1].
            dependencyIds = info.dependencyRefs?.Select(d => d.id).ToArray();
            dependencyVersions = info.dependencyRefs?.Select(d => d.version).ToArray();
        }
        public Controllers.CardPoolInfo toInfo()
        {
            // Null name and image lists become empty lists. Each dependency id is paired with the
            // version at the same index, so dependencyVersions must be at least as long as
            // dependencyIds.
            return new Controllers.CardPoolInfo()
            {
                cardPoolId = id,
                editTime = editTime,
                versionNumber = versionNumber,
                version = version,
                cardPoolNameKey = nameKey,
                imageResPathKey = imageKey,
                texturesDir = texturesDir,
                soundsDir = soundsDir,
                localizedStrings = names?.Select(s => s.Clone()).ToList() ?? new List<LocalizedString>(),
                localizedResources = images?.Select(r => r.Clone()).ToList() ?? new List<LocalizedResource>(),
                dependencyRefs = dependencyIds?.Select((id, i) => new CardPoolReference(id, dependencyVersions[i])).ToArray(),
            };
        }
    }
}
