/*
 * Packs a user-made card pool into a zip archive, sends it out through the native file picker, and
 * imports such archives back into local storage. Export finds the pool's define file, hashes it
 * and writes a manifest entry, then adds the define, image and sound files to an archive built in
 * memory, writes it to the temporary cache, hands it to NativeFilePicker and deletes it
 * afterwards. Import reads the manifest and checks the version, the pool id, the define hash, the
 * parsed id and revision, and every media path. Only after all checks pass does it write the
 * define, images and sounds and load the pool. Callback-based picker calls are turned into
 * awaitable tasks with TaskCompletionSource.
 */
using Controllers;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using TouhouCardEngine.Shared;
using TouhouCardEngine.Unclassified;
using UI;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Game
{
    public partial class CardManager : Manager
    {
        #region Export

        /// <summary>
        /// 导出卡池文件，并返回导出文件名
        /// </summary>
        /// <param name="cardPoolInfo"></param>
        /// <returns></returns>
        public async Task<string> exportCardPool(CardPoolInfo cardPoolInfo)
        {
            // A null info exports nothing and returns null without showing a dialog.
            if(cardPoolInfo == null)
            {
                return null;
            }

            // Built-in and innate pools are refused with a dialog, so only locally stored user
            // pools can be exported.
            if(isBuiltinCardPool(cardPoolInfo.cardPoolId) || isInnateCardPool(cardPoolInfo))
            {
                game.ui.dialog.ShowConfirm(
                    game.i18n._("提示"),
                    game.i18n._(ERROR_BUILTIN_CARDPOOL));
                return null;
            }

            string localCardPoolPath = null;
            // _localCardPoolInfoDict is keyed by the define file path, so the key of the matching
            // entry is the file that gets hashed and packed.
            foreach (KeyValuePair<string, CardPoolInfo> cpPair in _localCardPoolInfoDict)
            {
                if (CardPoolReferenceHelper.CompareCardPool(cpPair.Value, cardPoolInfo))
                {
                    localCardPoolPath = cpPair.Key;
                    break;
                }
            }

            // A pool with no local entry or no loaded pool exports nothing and returns null.
            _localCardPoolDict.TryGetValue(CardPoolReferenceHelper.ToReference(cardPoolInfo), out CardPool localCardPool);

            if (localCardPoolPath == null || localCardPool == null)
                return null;

            string cpName = getCardPoolName(cardPoolInfo);
            // The file name is the pool's display name in the current language plus ".dcpp", so
            // the same pool can get different names depending on the UI language.
            string defaultFileName = $"{cpName}.dcpp";
            string exportPath = Path.Combine(Application.temporaryCachePath, defaultFileName);

            // The archive must be fully written to exportPath before the picker is opened, because
            // the picker reads that file.
            await exportCardPool(cardPoolInfo, localCardPoolPath, localCardPool, exportPath);

            TaskCompletionSource<string> t = new TaskCompletionSource<string>();
            // The callback completes the task with the file name on success or null on cancel or
            // failure. It then deletes the temporary copy in both cases.
            NativeFilePicker.ExportFile(exportPath, (bool success) =>
            {
                t.SetResult(success ? defaultFileName : null);
                File.Delete(exportPath);
            });
            return await t.Task;
        }

        /// <summary>
        /// 导出并返回已导出的文件名
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="defaultFileName"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        public async Task<string> exportAnyFile(byte[] bytes, string defaultFileName, string extension)
        {
            // The file is written to the temporary cache as "{defaultFileName}.{extension}". For
            // example "deck" and "json" give "deck.json".
            string exportPath = Path.Combine(Application.temporaryCachePath, string.Format("{0}.{1}", defaultFileName, extension));
            await File.WriteAllBytesAsync(exportPath, bytes);

            TaskCompletionSource<string> t = new TaskCompletionSource<string>();
            NativeFilePicker.ExportFile(exportPath, (bool success) =>
            {
                // On success it returns defaultFileName without the extension, not the full
                // exported name.
                t.SetResult(success ? defaultFileName : null);
                File.Delete(exportPath);
            });
            return await t.Task;
        }

        /// <summary>
        /// 用户选择卡池文件，并尝试导入
        /// </summary>
        public async Task<bool> importCardPool()
        {
            // Bridges the callback of PickFile into an awaitable Task<bool>.
            TaskCompletionSource<bool> t = new TaskCompletionSource<bool>();
            NativeFilePicker.PickFile(async (path) =>
            {
                // A null or empty path means the user picked nothing, which resolves to false and
                // is not treated as an error.
                if (string.IsNullOrEmpty(path))
                {
                    t.SetResult(false);
                    return;
                }
                try
                {
                    // The lambda is async, so exceptions from the inner import are caught here and
                    // passed to t. Otherwise they would never reach the caller awaiting t.Task.
                    bool imported = await importCardPool(path);
                    t.SetResult(imported);
                }
                catch (Exception exception)
                {
                    // Forwards the exception so that awaiting importCardPool() rethrows it.
                    t.SetException(exception);
                }
            }, new string[]
            {
                "*/*" //Linux只能使用这个通配，故不能依赖于系统的MIME判断，程序内部验证
            });
            return await t.Task;
        }

        private async Task exportCardPool(CardPoolInfo cardPoolInfo, string cardPoolDefineFile, CardPool cardPool, string exportPath)
        {
            // The media file names come from the pool data; each is read from the matching
            // subfolder of _persistentDataPath below.
            string[] imageFiles = getCardPoolImages(cardPoolInfo, cardPool);
            string[] soundFiles = getCardPoolSounds(cardPool);

            byte[] hash;
            // Only the define file is hashed. The Base64 SHA-256 becomes the manifest signature
            // that import compares against the define entry.
            using (var fileStream = File.OpenRead(cardPoolDefineFile)) {
                using var sha256 = SHA256.Create();
                hash = sha256.ComputeHash(fileStream);
            }

            CardPoolPackManifest manifest = new CardPoolPackManifest(cardPoolInfo, getCardPoolName(cardPoolInfo), Convert.ToBase64String(hash));
            using (var ms = new MemoryStream())
            {
                // leaveOpen is true so that ms is still usable after the archive is disposed.
                // Disposing the archive is what writes the zip's central directory, so ms is
                // copied only after this block ends.
                using (var archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    await archive.CreateEntryFromFileAsync(cardPoolDefineFile, CardPoolPackDefine);
                    // The manifest is stored as UTF-8 JSON; import reads it back with the same
                    // encoding.
                    archive.CreateEntryFromData(Encoding.UTF8.GetBytes(JsonHelper.toJson(manifest, false)), CardPoolPackManifest);

                    foreach (string fileName in imageFiles)
                    {
                        // Entry names use "/" and the directory name, such as textureDirName +
                        // "/a.png". Import looks entries up by exactly these names.
                        await archive.CreateEntryFromFileAsync(
                            Path.Combine(_persistentDataPath, textureDirName, fileName),
                            $"{textureDirName}/{fileName}");
                    }

                    foreach (string fileName in soundFiles)
                    {
                        await archive.CreateEntryFromFileAsync(
                            Path.Combine(_persistentDataPath, soundDirName, fileName),
                            $"{soundDirName}/{fileName}");
                    }
                }

                using (var fileStream = new FileStream(exportPath, FileMode.Create))
                {
                    // The stream position is at the end after writing, so it is rewound before
                    // copying, or nothing would be copied.
                    ms.Seek(0, SeekOrigin.Begin);
                    ms.CopyTo(fileStream);
                }
            }

            Debug.Log("卡池文件已打包至" + exportPath);
        }

        /// <summary>
        /// 尝试从zip流导入；成功后更新卡池
        /// </summary>
        /// <param name="importPath"></param>
        /// <returns></returns>
        private async Task<bool> importCardPool(string importPath)
        {
            // The card pool directory is prepared before anything is read, so the later
            // SaveToAsync calls have a target folder.
            prepareCardpoolDir();
            using (var fileStream = File.OpenRead(importPath))
            using (var archive = new ZipArchive(fileStream, ZipArchiveMode.Read))
            {
                // Returning false after a dialog is the expected way to reject a bad pack;
                // exceptions are left to the caller.
                ZipArchiveEntry manifestEntry = archive.GetEntry(CardPoolPackManifest);
                if (manifestEntry == null)
                {
                    Debug.Log("导入的Manifest不存在");
                    game.ui.dialog.ShowConfirm(
                        game.i18n._("错误"),
                        game.i18n._(ERROR_WRONG_FORMAT));
                    return false;
                }
                string manifestText = await manifestEntry.ReadStringAsync(Encoding.UTF8);
                var manifest = JsonHelper.fromJson<CardPoolPackManifest>(manifestText);
                // Only manifest version 1 is accepted.
                if (manifest.FileVersion != 1)
                {
                    game.ui.dialog.ShowConfirm(
                        game.i18n._("错误"),
                        game.i18n._(ERROR_WRONG_VERSION));
                    return false;
                }

                Debug.Log($"即将导入的卡池ID：{manifest.CardPoolID}");

                // The pool id must not already be among the local pools. The dialog shows the
                // incoming manifest name next to the name of the pool already installed.
                var existedCp = _localCardPoolInfoDict.Where(kv => kv.Value.cardPoolId == manifest.CardPoolID);
                if (existedCp.Count() > 0)
                {
                    string cpName = getCardPoolName(existedCp.First().Value);
                    game.ui.dialog.ShowConfirm(
                        game.i18n._("错误"),
                        game.i18n._(ERROR_ALREADY_EXISTS, manifest.Name, cpName));
                    return false;
                }

                ZipArchiveEntry defineEntry = archive.GetEntry(CardPoolPackDefine);
                if (defineEntry == null)
                {
                    Debug.Log("导入的Define不存在");
                    game.ui.dialog.ShowConfirm(
                        game.i18n._("错误"),
                        game.i18n._(ERROR_WRONG_FORMAT));
                    return false;
                }
                // The earlier version check means this branch is always taken once the method gets
                // here.
                if (manifest.FileVersion == 1)
                {
                    // Compares the Base64 SHA-256 of the define entry with the manifest signature
                    // written at export, so a define that differs from the one that was hashed is
                    // rejected.
                    if (Convert.ToBase64String(defineEntry.GetSHA256()) != manifest.Signature)
                    {
                        game.ui.dialog.ShowConfirm(
                            game.i18n._("错误"),
                            game.i18n._(ERROR_SIGNATURE_NOT_MATCH));
                        return false;
                    }

                    // The define is parsed from a decompressed copy in memory; nothing has been
                    // written to disk yet at this point.
                    using (MemoryStream defineStream = new MemoryStream(defineEntry.Decompress()))
                    {
                        var (cpInfo, cp) = parseCardPoolStream(defineStream);
                        // The parsed pool's id and editTime must equal the manifest's CardPoolID
                        // and Revision, so a manifest cannot describe a different pool than the
                        // define it ships with.
                        if (cpInfo.cardPoolId != manifest.CardPoolID || cpInfo.editTime != manifest.Revision)
                        {
                            game.ui.dialog.ShowConfirm(
                                game.i18n._("错误"),
                                game.i18n._(ERROR_SIGNATURE_NOT_MATCH));
                            return false;
                        }

                        // Every image named by the pool must pass the path check and exist in the
                        // archive before any file is written. The set keeps each entry once.
                        string[] imageFiles = getCardPoolImages(cpInfo, cp);
                        HashSet<ZipArchiveEntry> imageEntries = new HashSet<ZipArchiveEntry>();
                        foreach (string fileName in imageFiles)
                        {
                            string filePath = $"{textureDirName}/{fileName}";
                            // Rejects names that would resolve outside the texture folder, such as
                            // "../x.png", before their entry is looked up or saved.
                            if (!isPathInside(Path.Combine(_persistentDataPath, textureDirName), Path.Combine(_persistentDataPath, filePath)))
                            {
                                Debug.Log($"导入的图片{filePath}路径无效");
                                game.ui.dialog.ShowConfirm(
                                    game.i18n._("错误"),
                                    game.i18n._(ERROR_WRONG_FORMAT));
                                return false;
                            }
                            ZipArchiveEntry entry = archive.GetEntry(filePath);
                            if (entry == null)
                            {
                                Debug.Log($"导入的图片{filePath}不存在");
                                game.ui.dialog.ShowConfirm(
                                    game.i18n._("错误"),
                                    game.i18n._(ERROR_WRONG_FORMAT));
                                return false;
                            }
                            imageEntries.Add(entry);
                        }

                        string[] soundFiles = getCardPoolSounds(cp);
                        HashSet<ZipArchiveEntry> soundEntries = new HashSet<ZipArchiveEntry>();
                        foreach (string fileName in soundFiles)
                        {
                            string filePath = $"{soundDirName}/{fileName}";
                            // Sound files go through the same containment and presence checks as
                            // images, against the sound folder.
                            if (!isPathInside(Path.Combine(_persistentDataPath, soundDirName), Path.Combine(_persistentDataPath, filePath)))
                            {
                                Debug.Log($"导入的音频{filePath}路径无效");
                                game.ui.dialog.ShowConfirm(
                                    game.i18n._("错误"),
                                    game.i18n._(ERROR_WRONG_FORMAT));
                                return false;
                            }
                            ZipArchiveEntry entry = archive.GetEntry(filePath);
                            if (entry == null)
                            {
                                Debug.Log($"导入的音频{filePath}不存在");
                                game.ui.dialog.ShowConfirm(
                                    game.i18n._("错误"),
                                    game.i18n._(ERROR_WRONG_FORMAT));
                                return false;
                            }
                            soundEntries.Add(entry);
                        }

                        // The define is saved under the manifest's pool id, not under the
                        // archive's entry name, so each pool id maps to one local file.
                        string definePath = Path.Combine(_persistentDataPath, _cardPoolDirName, $"{manifest.CardPoolID}.{_cardPoolFilePostfix}");
                        await defineEntry.SaveToAsync(definePath);

                        foreach (ZipArchiveEntry imageEntry in imageEntries)
                        {
                            // Media files are saved at _persistentDataPath joined with the entry's
                            // full name, which is the same relative path that was checked above.
                            await imageEntry.SaveToAsync(Path.Combine(_persistentDataPath, imageEntry.FullName));
                        }

                        foreach (ZipArchiveEntry soundEntry in soundEntries)
                        {
                            await soundEntry.SaveToAsync(Path.Combine(_persistentDataPath, soundEntry.FullName));
                        }

                        // Loading the saved define makes the new pool available without a restart.
                        // It runs only after all files are in place.
                        await loadLocalCardPool(definePath);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The define's entry name inside the archive: "cardpool" followed by the card pool file
        /// suffix.
        /// </summary>
        private string CardPoolPackDefine => $"{"cardpool"}.{_cardPoolFilePostfix}";

        /// <summary>
        /// Checks whether path resolves inside baseDir once both are made absolute. For example,
        /// base "/d/tex" and path "/d/tex/../x.png" give "/d/tex/" and "/d/x.png", which returns
        /// false.
        /// </summary>
        private static bool isPathInside(string baseDir, string path)
        {
            // A separator is added after the trimmed base so that a sibling such as
            // "/d/tex2/a.png" does not count as inside "/d/tex".
            string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // Ordinal comparison means the test is case-sensitive and does not depend on culture.
            return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
        }

        #endregion
    }
}
