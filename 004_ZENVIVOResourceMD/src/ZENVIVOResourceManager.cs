/*
 * Looks up strings by key in the resource set embedded in this assembly, through one
 * ResourceManager built once and shared by every call.
 */
using System.Resources;

namespace ZENVIVO.Resource.MD
{
    /// <summary>
    /// リソース文字列取得クラス（src/ZENVIVOResourceManager.resx を埋め込んだリソースから読む）
    /// </summary>
    internal static class ZENVIVOResourceManager
    {
        /// <summary>
        /// The base name must equal the embedded resource's manifest name, or every lookup throws
        /// MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("ZENVIVO.Resource.MD.src.ZENVIVOResourceManager", typeof(ZENVIVOResourceManager).Assembly);

        /// <summary>
        /// キーに対応する文字列を取得します。
        /// </summary>
        /// <param name="key">リソースキー</param>
        /// <returns>文字列（キーが無い場合は null）</returns>
        public static string GetString(string key)
        {
            return resourceManager.GetString(key);
        }
    }
}
