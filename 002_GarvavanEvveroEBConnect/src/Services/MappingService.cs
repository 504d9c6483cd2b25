/*
 * Serves lookup values from static tables of mappers, keyed by MappingCategory for single string
 * values and by ListMappingCategory for string arrays. Initialize must be called first to register
 * the mappers, each of which is read as a Hashtable from key to value. Before that, the Contains
 * methods return false and the getters fail. Getters raise missing-category and missing-key
 * exceptions internally and rethrow every failure as a MappingServiceException that wraps the
 * original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvavan.Evvero.EBConnect.Services.Mappers;

namespace Garvavan.Evvero.EBConnect.Services
{
    /// <summary>
    /// Webサービスエラーコードとメッセージのマッピングを提供するクラスです。
    /// </summary>
    class MappingService
    {
        /// <summary>
        /// マッピングを提供するハッシュテーブルが格納されているハッシュテーブルです。
        /// キーとしてマッピングの種別、値としてマッピングを提供するハッシュテーブルが格納されています。
        /// </summary>
        static readonly System.Collections.Hashtable CATEGORIES;

        /// <summary>
        /// マッピングを提供するハッシュテーブルが格納されているハッシュテーブルです。
        /// キーとしてマッピングの種別、値としてマッピングを提供するハッシュテーブルが格納されています。
        /// </summary>
        static readonly System.Collections.Hashtable LIST_CATEGORIES;

        /// <summary>
        /// インスタンスを作成できないように、コンストラクタはprivateアクセスにします。
        /// </summary>
        private MappingService()
        {
        }
        /// <summary>
        /// クラスの初期化を行います。
        /// </summary>
        static MappingService()
        {
            CATEGORIES = new System.Collections.Hashtable();
            LIST_CATEGORIES = new System.Collections.Hashtable();
        }
        /// <summary>
        /// サービス機能を初期化を行います。
        /// </summary>
        /// <exception cref="ServiceInitializeException">初期化を行う機能でエラーが発生した場合にスローされます。</exception>
        public static void Initialize()
        {
            // 各マッピング定義をハッシュテーブルに格納する
            try
            {
                // The empty check lets Initialize be called again without Hashtable.Add throwing
                // for keys that are already present.
                if (MappingService.CATEGORIES.Count == 0)
                {
                    // Values are stored as objects but read back as Hashtable by the lookups, so
                    // every mapper registered here has to be one.
                    MappingService.CATEGORIES.Add(MappingCategory.FileLoader, new FileLoaderMapper());
                    MappingService.CATEGORIES.Add(MappingCategory.FileSaver, new FileSaverMapper());
                    MappingService.CATEGORIES.Add(MappingCategory.BizCtrler, new BizCtrlerMapper());
                    MappingService.CATEGORIES.Add(MappingCategory.ExResultCd, new ExResultCdMapper());
                    MappingService.CATEGORIES.Add(MappingCategory.ExResultMsg, new ExResultMsgMapper());
                    MappingService.CATEGORIES.Add(MappingCategory.IndexFileType, new IndexFileTypeMapper());
                    MappingService.CATEGORIES.Add(MappingCategory.ExHandler, new ExHandlerMapper());
                    MappingService.CATEGORIES.Add(MappingCategory.BizId, new BizIdMapper());
                    MappingService.CATEGORIES.Add(MappingCategory.ServiceCd, new ServiceCdMapper());
                    MappingService.CATEGORIES.Add(MappingCategory.ZenginResultCd, new ZenginResultCdMapper());
                }
                if (MappingService.LIST_CATEGORIES.Count == 0)
                {
                    MappingService.LIST_CATEGORIES.Add(ListMappingCategory.ResponseTelegram, new ResponseTelegramMapper());
                }

            }
            catch (Exception e)
            {
                // 部分生成の可能性があるので念の為クリアを行っとく
                try
                {
                    // Clearing both tables after any failure restores the empty state, so the
                    // Count checks let a later Initialize start over. For example, if the seventh
                    // mapper's constructor throws, the six already added are dropped.
                    MappingService.CATEGORIES.Clear();
                    MappingService.LIST_CATEGORIES.Clear();
                }
                catch { }
                // The reason code passed is the class name, "MappingService".
                throw new ServiceInitializeException(typeof(MappingService).Name, e);
            }
        }
        /// <summary>
        /// プロパティのキーが指定したカテゴリに存在するかどうか調べます。
        /// </summary>
        /// <param name="category">マッピングのカテゴリです。</param>
        /// <param name="key">プロパティのキーです。</param>
        /// <returns>指定したカテゴリが存在するかを示す値を返します。</returns>
        public static bool ContainsPropertyKey(MappingCategory category, string key)
        {
            bool hasKey = false;
            System.Collections.Hashtable hash = null;
            // A missing category, which covers every category before Initialize, gives false
            // rather than an exception.
            if (MappingService.CATEGORIES.ContainsKey(category))
            {
                hash = (System.Collections.Hashtable)MappingService.CATEGORIES[category];
            }
            if (hash != null)
            {
                // Not wrapped as the getters are: a null key makes Hashtable.Contains throw
                // ArgumentNullException straight to the caller.
                hasKey = hash.Contains(key);
            }
            return hasKey;
        }
        /// <summary>
        /// プロパティのキーが指定したカテゴリに存在するかどうか調べます。
        /// </summary>
        /// <param name="category">マッピングのカテゴリです。</param>
        /// <param name="key">プロパティのキーです。</param>
        /// <returns>指定したカテゴリが存在するかを示す値を返します。</returns>
        public static bool ContainsPropertiesKey(ListMappingCategory category, string key)
        {
            bool hasKey = false;
            System.Collections.Hashtable hash = null;
            // Same checks as ContainsPropertyKey, run against the array-valued tables.
            if (MappingService.LIST_CATEGORIES.Contains(category))
            {
                hash = (System.Collections.Hashtable)MappingService.LIST_CATEGORIES[category];
            }
            if (hash != null)
            {
                hasKey = hash.Contains(key);
            }
            return hasKey;
        }
        /// <summary>
        /// マッピングデータを取得します。
        /// </summary>
        /// <param name="category">マッピングデータのカテゴリです。</param>
        /// <param name="key">マッピングデータに対応しているキーです。</param>
        /// <returns>マッピングデータを返します。</returns>
        public static string GetProperty(MappingCategory category, string key)
        {
            string ret = null;
            try
            {
                // The stored value must be a string or null, or the cast throws and is wrapped
                // below.
                ret = (string)MappingService.GetMappingData(MappingService.CATEGORIES, category, key);
            }
            catch (NoSuchMappingCategoryException ex)
            {
                // All three catch blocks wrap in the same way, so callers always get a
                // MappingServiceException and tell a missing category from a missing key by its
                // InnerException.
                throw new MappingServiceException(ex);
            }
            catch (NoSuchMappingKeyException ex)
            {
                throw new MappingServiceException(ex);
            }
            catch (Exception ex)
            {
                throw new MappingServiceException(ex);
            }
            return ret;
        }
        /// <summary>
        /// マッピングデータを取得します。
        /// </summary>
        /// <param name="category">マッピングデータのカテゴリです。</param>
        /// <param name="key">マッピングデータに対応しているキーです。</param>
        /// <returns>マッピングデータの値リストを返します。</returns>
        public static string[] GetProperties(ListMappingCategory category, string key)
        {
            string[] ret = null;
            try
            {
                string[] orgValue = (string[])MappingService.GetMappingData(MappingService.LIST_CATEGORIES, category, key);
                // Returns a copy so callers can't change the stored array; a null stored value
                // makes Length throw, and that is wrapped as well.
                ret = new string[orgValue.Length];
                orgValue.CopyTo(ret, 0);
            }
            catch (NoSuchMappingCategoryException ex)
            {
                throw new MappingServiceException(ex);
            }
            catch (NoSuchMappingKeyException ex)
            {
                throw new MappingServiceException(ex);
            }
            catch (Exception ex)
            {
                throw new MappingServiceException(ex);
            }
            return ret;
        }
        /// <summary>
        /// マッピング対象の全値を取り出す。
        /// </summary>
        /// <param name="category">マッピング検索対象カテゴリ</param>
        /// <returns>マッピング対象の全値</returns>
        public static string[] GetPropertyValues(MappingCategory category)
        {
            string[] retData = null;
            try
            {
                // Checked here directly because this method doesn't go through GetMappingData.
                if (!CATEGORIES.ContainsKey(category))
                {
                    throw new NoSuchMappingCategoryException();
                }
                System.Collections.Hashtable orgData = (System.Collections.Hashtable)CATEGORIES[category];
                // Hashtable returns values in no fixed order, so nothing should depend on the
                // order of this array; a value that is not a string makes CopyTo throw.
                retData = new string[orgData.Values.Count];
                orgData.Values.CopyTo(retData, 0);
            }
            catch (Exception ex)
            {
                throw new MappingServiceException(ex);
            }
            return retData;
        }
        /// <summary>
        /// 指定したマッピングカテゴリのマッピングデータを取得する。
        /// </summary>
        /// <param name="mappingTable">所属しているハッシュテーブル</param>
        /// <param name="category">マッピング検索カテゴリ</param>
        /// <param name="key">対象のマッピングキー</param>
        /// <returns>マッピング対象の値</returns>
        private static object GetMappingData(System.Collections.Hashtable mappingTable, object category, object key)
        {
            // Separate exception types tell a missing category from a missing key; an unregistered
            // category throws NoSuchMappingCategoryException before the key is looked at.
            if (!mappingTable.ContainsKey(category))
            {
                throw new NoSuchMappingCategoryException();
            }
            System.Collections.Hashtable map = (System.Collections.Hashtable)mappingTable[category];
            if (!map.ContainsKey(key))
            {
                throw new NoSuchMappingKeyException();
            }
            // A key that is present with a null value returns null without an exception.
            object retValue = map[key];
            return retValue;
        }
    }
}
