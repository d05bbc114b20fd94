/*
 * Loads, caches and lets the player pick sounds and images for card pools, and walks effect graphs
 * to find which cards and buffs they refer to. The public sound and image loaders resolve a pool
 * reference and a path, then hand off to loadResource with a ResourceType, passing a default
 * sprite as fallback when asked. The external pickers choose between a mobile and a PC path, check
 * getResourceFromCache by file path, load or decode the file, and store the result with
 * addResourceToCache. Reference collection passes one RelatedCardsContext by ref through mutually
 * recursive walkers, and its checkedGraphs set keeps each graph from being scanned twice.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using BJSYGameCore;
using MukioI18n;
using SFB;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using TouhouHeartstone;
using UI;
using UnityEngine;
using UnityEngine.Networking;

namespace Game
{
    public partial class CardManager : Manager
    {
        Dictionary<string, Controllers.CardPoolInfo> _localCardPoolInfoDict = new Dictionary<string, Controllers.CardPoolInfo>();
        Dictionary<ICardPoolReference, CardPool> _localCardPoolDict = new Dictionary<ICardPoolReference, CardPool>();
        Dictionary<string, Controllers.CardPoolInfo> _cachedCardPoolInfoDict = new Dictionary<string, Controllers.CardPoolInfo>();
        Dictionary<ICardPoolReference, CardPool> _cachedCardPoolDict = new Dictionary<ICardPoolReference, CardPool>();
        [SerializeField]
        private string _cardPoolFilePostfix = "ddcp";
        [SerializeField]
        private string _cardPoolDirName = "CardPools";
        [SerializeField]
        private string _editorCardPoolDirName = "ExternalData/CardPools";
        [SerializeField]
        private long[] _standardCardPoolsId = new long[] { STANDARD_POOL_ID };
        [SerializeField]
        private long[] _hiddenCardPoolsId = new long[] { 2 };
        readonly string[] _effectTypeNames = new string[] { "主动效果", "被动效果", "事件效果", "光环效果" };
        /// <summary>
        /// Per card pool id, the I18n catalogue loaded for it together with the cultures it offers.
        /// </summary>
        Dictionary<long, (I18n i18n, CultureInfo[] langs)> cardPoolI18nDict = new Dictionary<long, (I18n i18n, CultureInfo[] langs)>();
        [SerializeField]
        string editorCardPoolMoDirectory = "ExternalData/i18n/cards";
        [SerializeField]
        string cardPoolMoDirectory = "i18n/cards";
        [SerializeField]
        string cardPoolMoPrefixClassic = "classic";
        Dictionary<string, KeywordInfo> keywordInfos = new Dictionary<string, KeywordInfo>();
        Dictionary<string, UnityEngine.Object> _externalResourcesCacheDict = new Dictionary<string, UnityEngine.Object>();
        /// <summary>
        /// Waveform sprites keyed by sound path alone, so a lookup returns the same sprite
        /// whichever pool reference asks for that path.
        /// </summary>
        Dictionary<string, Sprite> _soundSpriteDict = new Dictionary<string, Sprite>();
        [SerializeField]
        string _soundDirName = "Sounds";
        [SerializeField]
        string _opusExtension = "ogg";
        [SerializeField]
        float _maxSoundDuration = 10f;
        [SerializeField]
        long _maxSoundSize = 131072;
        [SerializeField]
        string _textureDirName = "Textures";
        [SerializeField]
        string _editorTextureDirName = "ExternalData/Textures";
        /// <summary>
        /// Read once by onAwake_Sprite to build _defaultImage; changing it later through
        /// setDefaultImagePath does not rebuild the sprite already made.
        /// </summary>
        [SerializeField]
        string _defaultImagePath = "Textures/DrBoom.png";

        // 这些TAG名称都是约定好不可变的，而且能够用作文件名，因此也做为id使用
        static readonly Dictionary<string, string> _cardTagNames = new Dictionary<string, string>{
            { "Fairy", "妖精" },
            { "Machine", "机械" },
            { "Demon", "恶魔" },
            { "Element", "元素" },
            { "Beast", "妖兽" },
            { "God", "神明" },
            { "Ghost", "幽灵" }
        };

        /// <summary>
        /// Shared static reference to the built-in pool, built from BUILTIN_POOL_ID.
        /// </summary>
        public static readonly CardPoolReference builtinCardPoolReference = new CardPoolReference(BUILTIN_POOL_ID, 0);

        /// <summary>
        /// One SHA256 instance, created once and reused by every calcHashString call.
        /// </summary>
        static SHA256 _hashProvider = SHA256.Create();

        /// <summary>
        /// Goes through the generic resource loader with the sound type and no fallback clip, so a
        /// missing sound yields whatever loadResource returns for a missing resource.
        /// </summary>
        public Task<AudioClip> loadSound(ICardPoolReference cardPoolRef, string soundPath)
        {
            return loadResource<AudioClip>(cardPoolRef, ResourceType.sound, soundPath);
        }

        public bool isExternalSoundExists(string path)
        {
            // Resolves the name against the external sound directory first, so callers pass a path
            // relative to that directory.
            return game.fileManager.isFileExist(getExternalSoundPath(path));
        }

        public string getExternalSoundDirectory()
        {
            return getExternalResourceDirectory(ResourceType.sound);
        }

        public string getExternalSoundPath(string path)
        {
            return getExternalResourcePath(ResourceType.sound, path);
        }

        public async Task<Sprite> getSoundWaveSprite(ICardPoolReference cardPoolRef, string path)
        {
            // A missing pool reference or an empty path gives null before the cache is read.
            if (cardPoolRef == null || string.IsNullOrEmpty(path))
                return null;
            Sprite sprite;
            if (_soundSpriteDict.TryGetValue(path, out sprite))
                return sprite;
            AudioClip clip = await loadSound(cardPoolRef, path);
            // Unity's bool conversion treats a null or destroyed clip as false. Nothing is cached
            // in that case, so a later call tries the load again.
            if (!clip)
                return null;
            int width = 1024;
            int height = 256;
            // The waveform is drawn into a 1024×256 texture, and the sprite covers all of it with
            // a centred pivot.
            var texture = SEManager.GenerateWaveTexture(clip, width, height, 24);
            sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            sprite.name = clip.name;
            // Cached only after a successful draw, under the path used for the lookup above.
            _soundSpriteDict[path] = sprite;
            return sprite;
        }

        private Task<AudioClip> selectExternalSoundForMobile()
        {
            // The picker reports through a callback, so a TaskCompletionSource turns that callback
            // into an awaitable task.
            TaskCompletionSource<AudioClip> tcs = new TaskCompletionSource<AudioClip>();
            if (NativeFilePicker.PickFile(async path =>
            {
                // An empty or null path means no file was chosen, which completes the task with
                // null rather than failing it.
                if (string.IsNullOrEmpty(path))
                {
                    tcs.SetResult(null);
                    return;
                }
                try
                {
                    // Picked files are cached by their full path, so picking the same file again
                    // reuses the clip already decoded.
                    var soundClip = getResourceFromCache<AudioClip>(path);
                    if (soundClip == null)
                    {
                        soundClip = await loadSoundFile(path);
                        addResourceToCache(path, soundClip);
                    }
                    tcs.SetResult(soundClip);

                }
                catch (Exception e)
                {
                    // A load failure, such as an unsupported extension or a failed request, faults
                    // the task so the awaiting caller sees the exception.
                    tcs.SetException(e);
                }
            }, "*/*") == NativeFilePicker.Permission.Denied)
            {
                Debug.LogError("没有打开文件的权限");
                NativeFilePicker.OpenSettings();
                // The picker calls back only when it may open, so a refusal completes the task with null.
                tcs.SetResult(null);
            }
            return tcs.Task;
        }

        private async Task<AudioClip> selectExternalSoundForPC()
        {
            TaskCompletionSource<AudioClip> tcs = new TaskCompletionSource<AudioClip>();
            // Only wav, mp3 and ogg are offered in the panel, which matches the three extensions
            // loadSoundFile can map to an AudioType.
            var extensions = new[] {
                new ExtensionFilter("Sound Files", "wav", "mp3", "ogg"),
            };
            // Single selection, so at most the first path is used.
            var paths = SFB.StandaloneFileBrowser.OpenFilePanel("", "", extensions, false);
            // A cancelled panel gives a null or empty array; like a path that no longer exists, it
            // returns null instead of throwing.
            if (paths is null || paths.Length < 1)
            {
                Debug.Log("没有选择文件");
                return null;
            }
            var path = paths[0];
            if (!File.Exists(path))
            {
                Debug.Log($"选择的文件 {path} 不存在");
                return null;
            }
            var soundClip = getResourceFromCache<AudioClip>(path);
            if (soundClip == null)
            {
                try
                {
                    soundClip = await loadSoundFile(path);
                    addResourceToCache(path, soundClip);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    // The error is logged and rethrown, so unlike a cancel, a decode failure
                    // faults the returned task.
                    throw;
                }
            }
            return soundClip;
        }

        private Task<AudioClip> loadSoundFile(string path)
        {
            // Lowercasing lets "Song.MP3" match ".mp3"; an unlisted extension such as ".flac"
            // leaves audioType UNKNOWN.
            var extension = Path.GetExtension(path).ToLower();
            var audioType = AudioType.UNKNOWN;
            switch (extension)
            {
                case ".wav":
                    audioType = AudioType.WAV;
                    break;
                case ".mp3":
                    audioType = AudioType.MPEG;
                    break;
                case ".ogg":
                    audioType = AudioType.OGGVORBIS;
                    break;
            }
            if (audioType == AudioType.UNKNOWN)
            {
                // The unsupported extension comes back as a faulted task rather than a thrown
                // exception, so callers only see it when they await.
                return Task.FromException<AudioClip>(new FormatException(game.lang._(SOUND_NOT_SUPPORTED_EXTENSION, extension)));
            }
            return loadSoundFile(path, audioType);
        }
        private Task<AudioClip> loadSoundFile(string path, AudioType audioType)
        {
            TaskCompletionSource<AudioClip> tcs = new TaskCompletionSource<AudioClip>();
            // Building a Uri from a rooted local path gives a file URI, which is what lets the web
            // request read a local file.
            var uri = new Uri(path);
            var request = UnityWebRequestMultimedia.GetAudioClip(uri, audioType);
            // The handler runs on completion whether or not the request succeeded, and it disposes
            // the request only after the clip has been taken from it.
            request.SendWebRequest().completed += a =>
            {
                if (request.result == UnityWebRequest.Result.Success)
                {
                    tcs.SetResult(DownloadHandlerAudioClip.GetContent(request));
                }
                else
                {
                    // A failed request faults the task with Unity's error text as the message.
                    tcs.SetException(new InvalidOperationException(request.error));
                }
                request.Dispose();
            };
            return tcs.Task;
        }

        public string soundDirName
        {
            get
            {
                return _soundDirName;
            }
        }

        public long maxSoundSize
        {
            get
            {
                return _maxSoundSize;
            }
        }

        public Task<Sprite> selectExternalImage(int width = 512, int height = 512)
        {
            // Android and iOS pick from the gallery; every other platform uses a desktop file
            // panel. Both resize and crop to width×height.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return selectExternalImageForMobile(width, height);
            }
            else
            {
                return selectExternalImageForPC(width, height);
            }
        }

        /// <summary>
        /// Rewrites image keys in place with fixImageKey, one key at a time in sequence: first the
        /// pool's own image, using the pool info's resource list, then every card skin and every
        /// buff skin, using the pool's resource list.
        /// </summary>
        public async Task fixIncorrectPathImages(Controllers.CardPoolInfo cardPoolInfo, CardPool cardPool)
        {
            cardPoolInfo.imageResPathKey = await fixImageKey(cardPoolInfo.localizedResources, cardPoolInfo.imageResPathKey);
            foreach (var cardSkin in cardPool.cardSkinList)
                cardSkin.imagePathKey = await fixImageKey(cardPool.localizedResourceList, cardSkin.imagePathKey);
            foreach (var buffSkin in cardPool.buffSkinList)
                buffSkin.imagePathKey = await fixImageKey(cardPool.localizedResourceList, buffSkin.imagePathKey);
        }

        /// <summary>
        /// Same sequence as fixIncorrectPathImages, but each key is passed through the
        /// fixLargeImage overload that takes a resource list and a key, and the result is written
        /// back.
        /// </summary>
        public async Task fixLargeImage(Controllers.CardPoolInfo cardPoolInfo, CardPool cardPool)
        {
            var cardPoolId = cardPoolInfo.cardPoolId;
            var cardPoolRef = getLocalCardPoolReference(cardPoolId);
            var replacedImages = new Dictionary<string, string>();

            cardPoolInfo.imageResPathKey = await fixLargeImage(cardPoolInfo.localizedResources, cardPoolInfo.imageResPathKey);
            foreach (var cardSkin in cardPool.cardSkinList)
                cardSkin.imagePathKey = await fixLargeImage(cardPool.localizedResourceList, cardSkin.imagePathKey);
            foreach (var buffSkin in cardPool.buffSkinList)
                buffSkin.imagePathKey = await fixLargeImage(cardPool.localizedResourceList, buffSkin.imagePathKey);
        }

        public Task<string> saveImage(long cardPoolId, Texture2D texture, bool saveAsJpg = true, int jpgQuality = 90)
        {
            // JPG has no alpha, so transparency is flattened onto black before encoding. This
            // changes the caller's texture in place.
            if (saveAsJpg)
            {
                var colors = texture.GetPixels32();
                var black = new Color32(0, 0, 0, 1);
                for (int i = 0; i < colors.Length; i++)
                {
                    var color = colors[i];
                    // The blend weight toward black is 1 − a/255. At a = 255 the pixel is
                    // unchanged, at a = 0 it becomes black, and at a = 51 the weight is 0.8, so a
                    // red of 200 becomes 40. Alpha is then forced to opaque.
                    color = Color32.Lerp(color, black, 1f - (color.a / 255f));
                    color.a = 255;
                    colors[i] = color;
                }
                texture.SetPixels32(colors);
                texture.Apply();
            }
            var imageBytes = saveAsJpg ? ImageConversion.EncodeToJPG(texture, jpgQuality) : ImageConversion.EncodeToPNG(texture);
            var extension = saveAsJpg ? "jpg" : "png";
            // The bytes are saved under the pool as an image resource with the chosen extension,
            // and the task yields the string saveResourceBytes produces.
            return saveResourceBytes(cardPoolId, imageBytes, ResourceType.image, extension);
        }

        /// <summary>
        /// Part of a chain: define → pool reference → card skin → image path → loadImage. Each
        /// overload can be entered at its own stage.
        /// </summary>
        public Task<Sprite> loadCardImage(CardDefine define, bool fallbackDefault = true)
        {
            var cardPoolRef = getCardPoolReferenceOfCard(define);
            return loadCardImage(cardPoolRef, define.id, fallbackDefault);
        }

        public Task<Sprite> loadCardImage(ICardPoolReference cardPoolRef, int cardId, bool fallbackDefault = true)
        {
            var cardSkin = getCardSkin(cardPoolRef, cardId);
            return loadCardImage(cardPoolRef, cardSkin, fallbackDefault);
        }

        public Task<Sprite> loadCardImage(ICardPoolReference cardPoolRef, CardSkinData skin, bool fallbackDefault = true)
        {
            // The fallback is worked out up front, so a missing pool or skin returns the default
            // sprite, or null when fallbackDefault is false, as an already completed task.
            var defaultSprite = fallbackDefault ? getDefaultSprite() : null;
            if (cardPoolRef == null)
                return Task.FromResult(defaultSprite);
            if (skin == null)
                return Task.FromResult(defaultSprite);
            var imagePath = getCardImagePath(cardPoolRef, skin);
            return loadImage(cardPoolRef, imagePath, fallbackDefault);
        }

        public Task<Sprite> loadBuffImage(BuffDefine define, bool fallbackDefault = true)
        {
            var cardPoolRef = getCardPoolReferenceOfBuff(define);
            return loadBuffImage(cardPoolRef, define.id, fallbackDefault);
        }

        public Task<Sprite> loadBuffImage(ICardPoolReference cardPoolRef, int buffId, bool fallbackDefault = true)
        {
            var skin = getDefaultBuffSkin(cardPoolRef, buffId);
            return loadBuffImage(cardPoolRef, skin, fallbackDefault);
        }

        public Task<Sprite> loadBuffImage(ICardPoolReference cardPoolRef, BuffSkin skin, bool fallbackDefault = true)
        {
            // Same fallback rule as for card images, applied to buff skins.
            var defaultSprite = fallbackDefault ? getDefaultSprite() : null;
            if (cardPoolRef == null)
                return Task.FromResult(defaultSprite);
            if (skin == null)
                return Task.FromResult(defaultSprite);
            var imagePath = getBuffImagePath(cardPoolRef, skin);
            return loadImage(cardPoolRef, imagePath, fallbackDefault);
        }

        public Task<UnityEngine.Sprite> loadCardPoolImage(ICardPoolReference cardPoolRef)
        {
            var cardPoolInfo = getCardPoolInfo(cardPoolRef);
            // A pool with no info record gives null, never the default sprite.
            if (cardPoolInfo == null)
                return Task.FromResult<Sprite>(null);
            return loadCardPoolImage(cardPoolInfo);
        }

        public Task<UnityEngine.Sprite> loadCardPoolImage(Controllers.CardPoolInfo cardPoolInfo)
        {
            var imagePath = getCardPoolImagePath(cardPoolInfo);
            // The info object is itself passed as the ICardPoolReference, and fallback is off, so
            // a pool without an image gives null.
            return loadImage(cardPoolInfo, imagePath, false);
        }

        public Task<Sprite> loadImage(ICardPoolReference cardPoolRef, string imagePath, bool fallbackDefault = true)
        {
            // A null path gives null even when a fallback was requested; only a path that is given
            // but fails to load can fall back to the default.
            if (imagePath == null)
                return Task.FromResult<Sprite>(null);
            var defaultSprite = fallbackDefault ? getDefaultSprite() : null;
            return loadResource(cardPoolRef, ResourceType.image, imagePath, defaultSprite);
        }

        public string getExternalImageDirectory()
        {
            return getExternalResourceDirectory(ResourceType.image);
        }

        public string getExternalImagePath(string path)
        {
            return getExternalResourcePath(ResourceType.image, path);
        }

        public bool isExternalImageExists(string path)
        {
            return game.fileManager.isFileExist(getExternalImagePath(path));
        }

        public Sprite getDefaultSprite()
        {
            // Set by onAwake_Sprite once the default texture has loaded, so it can still be null
            // before that finishes.
            return _defaultImage;
        }

        public void setDefaultImagePath(string path)
        {
            _defaultImagePath = path;
        }

        public string getDefaultImagePath()
        {
            return _defaultImagePath;
        }

        public static string calcHashString(byte[] bytes)
        {
            var sha256data = _hashProvider.ComputeHash(bytes);
            // Each of the 32 digest bytes becomes two lowercase hex digits (10 becomes "0a"),
            // giving a 64-character name.
            return string.Join(string.Empty, Array.ConvertAll(sha256data, b => b.ToString("x2")));
        }

        public static bool isHashNamedImage(string imagePath)
        {
            // The extension test is case-sensitive, so a hash-named "x.PNG" is not counted as an
            // image.
            return isHashNamedResource(imagePath) && (imagePath.EndsWith(".jpg") || imagePath.EndsWith(".png"));
        }

        /// <summary>
        /// Halves the texture while both sides are still over their limits, averaging each 2×2
        /// block into one pixel. Odd sizes drop the last row or column through integer division.
        /// times counts the halvings; for example, 4000×3000 with limits 1024×1024 becomes
        /// 2000×1500, then 1000×750, and times = 2.
        /// </summary>
        static Texture2D RapidDownscale(Texture2D texture, int maxWidth, int maxHeight, out int times)
        {
            times = 0;
            while (texture.width > maxWidth && texture.height > maxHeight)
            {
                times++;
                var tmp = new Texture2D(texture.width / 2, texture.height / 2);
                for (var y = 0; y < tmp.height; y++)
                {
                    for (var x = 0; x < tmp.width; x++)
                    {
                        var x2 = x * 2; var y2 = y * 2;
                        var x12 = x2 + 1; var y12 = y2 + 1;
                        // Each quarter is divided before summing, which keeps the sum of four
                        // channel values within range.
                        var color = texture.GetPixel(x2, y2) / 4 + texture.GetPixel(x12, y2) / 4 + texture.GetPixel(x2, y12) / 4 + texture.GetPixel(x12, y12) / 4;
                        tmp.SetPixel(x, y, color);
                    }
                }
                // A halving made here is dropped once halved again; the texture passed in is the caller's.
                if (times > 1)
                    UnityEngine.Object.Destroy(texture);
                texture = tmp;
            }
            // New halvings are not Apply()d here; later reads use GetPixel and GetPixelBilinear on
            // their pixel data.
            return texture;
        }

        public static Texture2D ResizeImage(Texture2D original, int maxWidth, int maxHeight)
        {
            // The factor is the smaller of the two ratios, so one side lands on its limit and the
            // other may stay larger, ready for a centred crop. A zero limit counts as ratio 1 for
            // that side.
            var rate = maxWidth == 0 ? 1f : (float)(original.width) / maxWidth;
            var downscaleFactor = Math.Min(maxHeight == 0 ? 1f : (float)(original.height) / maxHeight, rate);
            // Never enlarges: a factor of 1 or less returns the same texture object.
            if (downscaleFactor <= 1) return original;
            var input = original;
            // Large reductions first halve quickly down to no less than twice the limits, then
            // divide the factor once per halving. For example, 2048×1536 to 512×512 has factor 3;
            // one halving gives 1024×768 and factor 1.5, and resampling gives 682×512.
            if (downscaleFactor >= 2)
            {
                original = RapidDownscale(original, maxWidth * 2, maxHeight * 2, out var times);
                while (times-- > 0)
                    downscaleFactor /= 2;
            }
            var resized = new Texture2D((int)(original.width / downscaleFactor), (int)(original.height / downscaleFactor));
            for (var y = 0; y < resized.height; y++)
            {
                for (var x = 0; x < resized.width; x++)
                {
                    // Samples at normalised coordinates, so the bilinear filter smooths the last
                    // step of non-integer scaling.
                    var color = original.GetPixelBilinear((float)x / resized.width, (float)y / resized.height);
                    resized.SetPixel(x, y, color);
                }
            }
            resized.Apply();
            // The halved copy is dropped once the resized one is drawn from it.
            if (original != input)
                UnityEngine.Object.Destroy(original);
            return resized;
        }

        public static Texture2D CropImage(Texture2D image, int x, int y, int w, int h)
        {
            // The rectangle is clipped to the image. A negative x shrinks w by the overflow and
            // starts at 0, so x = −10, w = 50 becomes x = 0, w = 40. Overflow past the right or
            // bottom edge is trimmed the same way.
            if (x < 0)
            {
                w += x;
                x = 0;
            }
            if (y < 0)
            {
                h += y;
                y = 0;
            }
            if (x + w > image.width)
                w = image.width - x;
            if (y + h > image.height)
                h = image.height - y;
            var cropped = new Texture2D(w, h);
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    cropped.SetPixel(i, j, image.GetPixel(i + x, j + y));
                }
            }
            cropped.Apply();
            return cropped;
        }

        public static Texture2D ResizeAndCropImage(Texture2D image, int maxWidth, int maxHeight)
        {
            var resized = ResizeImage(image, maxWidth, maxHeight);
            // Offsets centre the crop. Continuing the 682×512 example, x = 85 and y = 0. When the
            // image is already smaller than the limits, the offsets are negative and CropImage's
            // clipping returns the whole image; for example, 300×200 stays 300×200.
            var cropped = CropImage(resized, (resized.width - maxWidth) / 2, (resized.height - maxHeight) / 2, maxWidth, maxHeight);
            // The resized copy is dropped once cropped; the texture passed in is the caller's.
            if (resized != image)
                UnityEngine.Object.Destroy(resized);
            return cropped;
        }

        async void onAwake_Sprite()
        {
            // Runs only when no default image is set. The sprite rect is fixed at 512×512 with 100
            // pixels per unit, whatever size the loaded texture has.
            if (!_defaultImage)
            {
                _defaultImage = UnityEngine.Sprite.Create(await getManager<THHResourceManager>().loadTexture(_defaultImagePath), new Rect(0, 0, 512, 512), Vector2.one * 0.5f, 100);
            }
        }

        private Task<Sprite> selectExternalImageForMobile(int width, int height)
        {
            TaskCompletionSource<Sprite> tcs = new TaskCompletionSource<Sprite>();
            // 从相册中选择
            if (NativeGallery.GetImageFromGallery(path =>
            {
                if (path == null)
                {
                    tcs.SetResult(null);
                    return;
                }
                // Cached by gallery path, so a second pick of the same photo reuses the first
                // sprite at the size it was first cut to.
                var sprite = getResourceFromCache<Sprite>(path);
                if (sprite == null)
                {
                    try
                    {
                        // The loaded texture goes straight into resizing and cropping, which reads
                        // it with GetPixel.
                        var texture = ResizeAndCropImage(NativeGallery.LoadImageAtPath(path, -1, false, true), width, height);
                        sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one * 0.5f);
                        addResourceToCache(path, sprite);
                    }
                    catch (Exception e)
                    {
                        // An image that can't be read or resized fails the task, as a sound load does.
                        tcs.SetException(e);
                        return;
                    }
                }
                tcs.SetResult(sprite);
            }, "", "image/*") == NativeGallery.Permission.Denied)
            {
                // When access is refused, the player is sent to the app settings and the task ends
                // with null, not a fault.
                Debug.LogError("没有打开相册的权限");
                NativeGallery.OpenSettings();
                tcs.SetResult(null);
            }
            return tcs.Task;
        }

        /// <summary>
        /// Everything here runs synchronously, so the returned task is already complete.
        /// </summary>
        private Task<Sprite> selectExternalImageForPC(int width, int height)
        {
            TaskCompletionSource<Sprite> tcs = new TaskCompletionSource<Sprite>();
            var extensions = new[] {
                new ExtensionFilter("Image Files", "png", "jpg")
            };
            var paths = StandaloneFileBrowser.OpenFilePanel("", "", extensions, false);
            if (paths is null || paths.Length < 1)
            {
                Debug.Log("没有选择文件");
                return Task.FromResult<Sprite>(null);
            }
            var path = paths[0];
            if (!File.Exists(path))
            {
                Debug.Log($"选择的文件 {path} 不存在");
                return Task.FromResult<Sprite>(null);
            }
            // A sprite cached from an earlier pick of this path is returned as is, whatever width
            // and height this call asks for.
            var sprite = getResourceFromCache<Sprite>(path);
            if (sprite == null)
            {
                try
                {
                    // The 2×2 texture is a placeholder; LoadImage replaces its size with the
                    // decoded file's size, or returns false when the bytes are not a PNG or JPG.
                    var original = new Texture2D(2, 2);
                    if (!original.LoadImage(File.ReadAllBytes(path)))
                    {
                        Debug.Log($"文件 {path} 读取出错");
                        return Task.FromResult<Sprite>(null);
                    }
                    var texture = ResizeAndCropImage(original, width, height);
                    sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one * 0.5f);
                    addResourceToCache(path, sprite);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    // Decode or resize exceptions are logged and returned as a faulted task
                    // instead of escaping the method.
                    return Task.FromException<Sprite>(e);
                }
            }
            tcs.SetResult(sprite);
            return tcs.Task;
        }

        Sprite createSprite(byte[] bytes)
        {
            // Null or empty bytes give null instead of a blank texture.
            if (bytes == null || bytes.Length == 0) return null;
            // The starting 512×512 size is replaced by LoadImage with the image's own size.
            var tex = new Texture2D(512, 512);
            tex.LoadImage(bytes);
            return createSprite(tex);
        }
        Sprite createSprite(Texture2D texture)
        {
            if (texture == null) return null;
            // The sprite covers the whole texture with a centred pivot.
            return Sprite.Create(texture, new Rect(Vector2.zero, new Vector2(texture.width, texture.height)), Vector2.one * 0.5f);
        }
        public string textureDirName
        {
            get
            {
                return _textureDirName;
            }
        }
        public string editorTextureDirName
        {
            get
            {
                return _editorTextureDirName;
            }
        }

        /// <summary>
        /// Recursive walk of a port value: a DefineReference is added, each IList item and both
        /// halves of a Pair are walked, and any other value is ignored. Nested lists of pairs are
        /// reached at any depth.
        /// </summary>
        private void collectCardReferences(object obj, ref RelatedCardsContext context)
        {
            if (obj is DefineReference defRef)
            {
                addReferencedCard(defRef, ref context);
            }
            else if (obj is System.Collections.IList list)
            {
                foreach (var item in list)
                {
                    collectCardReferences(item, ref context);
                }
            }
            else if (obj is Pair pair)
            {
                collectCardReferences(pair.key, ref context);
                collectCardReferences(pair.value, ref context);
            }
        }

        private void addReferencedCard(DefineReference defRef, ref RelatedCardsContext context)
        {
            // Buff references share the DefineReference base but belong to the buff walk, so the
            // card walk drops them.
            if (defRef is BuffReference)
                return;
            // The pool is resolved within the context's pool set, so the same id can resolve
            // differently in different contexts.
            var cardPoolRef = getCardPoolReferenceInEnv(defRef.cardPoolId, context.cardPoolSet);
            var cardDefine = getCardDefine(cardPoolRef, defRef.defineId);
            // Unresolved cards and cards already collected are skipped, which keeps the list free
            // of duplicates.
            if (cardDefine == null || context.cardDefines.Contains(cardDefine))
                return;
            if (CardDefineHelper.isMaster(cardDefine))
                return; // 跳过英雄卡片
            // The card whose relations are being gathered is never listed as related to itself.
            if (cardDefine == context.define)
                return;
            context.cardDefines.Add(cardDefine);
        }

        private void collectEffectReferences(GeneratedEffect effect, ref RelatedCardsContext context)
        {
            if (effect == null)
                return;
            // The graph is scanned first; then property values that are themselves
            // DefineReferences are added. Lists inside properties are not walked here.
            collectGraphReferences(effect.graph, ref context);
            foreach (var p in effect.propDict)
            {
                var defRef = p.Value as DefineReference;
                if (defRef != null)
                {
                    addReferencedCard(defRef, ref context);
                }
            }
        }

        private void collectGraphReferences(ActionGraph actionGraph, ref RelatedCardsContext context)
        {
            // Marking the graph before scanning it means a graph reached again from another effect
            // is scanned only once per context.
            if (context.checkedGraphs.Contains(actionGraph))
                return;
            context.checkedGraphs.Add(actionGraph);
            foreach (var node in actionGraph.nodes)
            {
                if (node is ActionNode actionNode)
                {
                    // Only action nodes tied to a definition are scanned; other node kinds and
                    // nodes without a definition are skipped.
                    if (actionNode.defineRef == null)
                        continue;
                    foreach (var port in actionNode.inputPorts)
                    {
                        var portName = port.name;
                        // Only value inputs carry a parameter index; other ports are looked up
                        // with −1.
                        var portIndex = port is ValueInput valueInput ? valueInput.paramIndex : -1;
                        var defaultValue = actionNode.getInputDefaultValue(portName, portIndex);
                        if (defaultValue != null)
                        {
                            // The port's declared type, not the runtime value, decides whether the
                            // default goes to the buff or the card walker. Other types are
                            // ignored.
                            var valueType = UI.NodeValueTypeHelper.getNodeValueType(port.define.type);
                            if (valueType.type == UI.ActionNodeValueType.buffReference)
                            {
                                collectBuffReferences(defaultValue, ref context);
                            }
                            else if (valueType.type == UI.ActionNodeValueType.cardReference)
                            {
                                collectCardReferences(defaultValue, ref context);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors collectCardReferences in shape, but hands each DefineReference found to
        /// addReferencedBuff.
        /// </summary>
        private void collectBuffReferences(object obj, ref RelatedCardsContext context)
        {
            if (obj is DefineReference defRef)
            {
                addReferencedBuff(defRef, ref context);
            }
            else if (obj is System.Collections.IList list)
            {
                foreach (var item in list)
                {
                    collectBuffReferences(item, ref context);
                }
            }
            else if (obj is Pair pair)
            {
                collectBuffReferences(pair.key, ref context);
                collectBuffReferences(pair.value, ref context);
            }
        }
    }
}
