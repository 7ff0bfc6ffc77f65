/*
 * Loads sprites and audio clips from two bundles in streaming assets and keeps the last one of
 * each, so repeated requests for the same name skip loading.
 */
using System.IO;
using UnityEngine;

namespace Welrinor
{
    public class WelrinorAssetBundleManager : WelrinorSingleton<WelrinorAssetBundleManager>
    {
        public const string GAME_BG_BUNDLE_NAME = "ingamebg";
        public const string GAME_MUSIC_BUNDLE_NAME = "ingamemusic";

        private Sprite lastGameBg;
        private AudioClip lastGameMusic;

        public Sprite GetGameBg (string fileName) {
            // The cache hits only when the loaded asset's name equals fileName; after a failed
            // load the field is null, so the next call loads again.
            if (lastGameBg != null && fileName == lastGameBg.name) {
                return lastGameBg;
            }

            lastGameBg = Get<Sprite>(fileName, GAME_BG_BUNDLE_NAME);

            return lastGameBg;
        }

        public AudioClip GetGameMusic (string fileName) {
            if (lastGameMusic != null && fileName == lastGameMusic.name) {
                return lastGameMusic;
            }

            lastGameMusic = Get<AudioClip>(fileName, GAME_MUSIC_BUNDLE_NAME);

            return lastGameMusic;
        }

        T Get<T> (string fileName, string bundleName, bool autoUnload = true) where T : UnityEngine.Object {
            AssetBundle assetBundle = AssetBundle.LoadFromFile (Path.Combine (Application.streamingAssetsPath, bundleName));
			if (assetBundle == null) {
                Debug.Log ("Failed to load AssetBundle:" + bundleName);
				return null;
			}

            T asset = assetBundle.LoadAsset<T>(fileName);

            if (autoUnload) {
                // Passing false frees the bundle while keeping the loaded asset alive, so each
                // cache miss reopens the bundle file.
                assetBundle.Unload (false);
            }
                
            return asset;
        }
    }
}
