/*
 * Saves and restores the values of ExternalProperties members marked with SharedPropertyAttribute,
 * using a Hashtable shared as bridge data. Initialize builds a static list that pairs each marked
 * getter and setter by attribute name. SetExPropsAccessors stores one ExternalProperties instance
 * in the bridge data, together with getter and setter tables keyed by name. Each bridge instance
 * then copies values between its own ExternalProperties and that stored instance.
 * SetExPropsAccessors must run on the bridge data before any save or restore, because those read
 * the stored tables by key. Save and restore calls from every bridge serialize on one static lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Garvavan.Evvero.EBConnect.Common
{
    /// <summary>
    /// クラスライブラリ初期化処理部にて生成される,
    /// 外部プロパティを共有プロパティ格納領域にセット可能なインスタスクです.
    /// 共有プロパティのファサードクラスからはこのクラスにアクセスし,
    /// 退避および復元処理を実行できます.
    /// </summary>
    /// <remarks>
    /// スレッドセーフを担保するのはこのクラスの役割です.
    /// ファサードクラスからの操作は,このクラスを通じて行うものとします.
    /// データ共有不可スレッドの状態変更が非同期スレッドで行われる可能性があります.
    /// 詳細仕様：「EBClientLibrary プロパティ退避 ExProperties」参照
    /// </remarks>
    internal class SharedPropertiesBridge
    {
        /// <summary>
        /// Bridge data key for the ExternalProperties instance that receives values on a save and
        /// supplies them on a restore.
        /// </summary>
        private const string BD_KEY_EXTERNAL_PROPERTIES = "EXTERNAL_PROPERTIES";

        /// <summary>
        /// Bridge data key for the name-to-setter table used to write into the stored instance
        /// during a save.
        /// </summary>
        private const string BD_KEY_EX_PROPS_SETTERS = "EX_PROPS_SETTERS";

        /// <summary>
        /// Bridge data key for the name-to-getter table used to read from the stored instance
        /// during a restore.
        /// </summary>
        private const string BD_KEY_EX_PROPS_GETTERS = "EX_PROPS_GETTERS";

        /// <summary>
        /// Filled by Initialize and then only read. It holds one entry per distinct non-null
        /// attribute name and is shared by every bridge instance.
        /// </summary>
        private static readonly List<SharedPropertyInfo>
            SHARED_PROPERTY_INFO_LIST = new List<SharedPropertyInfo>();

        /// <summary>
        /// Covers every entry of the static list; used by the save method and the full restore.
        /// </summary>
        private SharedProperties allProps;

        /// <summary>
        /// Holds the entries selected with SharedFlags.SyncAsync; the SharedProperties constructor
        /// shows how that selection resolves.
        /// </summary>
        private SharedProperties syncAsyncProps;

        /// <summary>
        /// Holds the entries whose timing has the Sync bit.
        /// </summary>
        private SharedProperties syncProps;

        private static object lockObject;

        /// <summary>
        /// 指定した高機能コネクタインスタンスとブリッジデータを使用して,
        /// このクラスのインスタンスを初期化します.
        /// </summary>
        /// <param name="exProps">
        /// 共有プロパティの退避を行う高機能コネクタインスタンス.
        /// </param>
        /// <param name="bridgeData">ブリッジデータ.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="exProps"/> または <paramref name="bridgeData"/> が未設定の場合.
        /// </exception>
        public SharedPropertiesBridge(
            ExternalProperties exProps, Hashtable bridgeData)
        {
            if (exProps == null || bridgeData == null)
            {
                throw new ArgumentNullException();
            }
            // Must run before the three views are built, because each view filters the static list
            // and would come out empty otherwise.
            Initialize();
            this.allProps = new SharedProperties(
                SharedFlags.All, exProps, bridgeData);
            this.syncAsyncProps = new SharedProperties(
                SharedFlags.SyncAsync, exProps, bridgeData);
            this.syncProps = new SharedProperties(
                SharedFlags.Sync, exProps, bridgeData);
            // Assigned only by the first construction, so every bridge uses the same lock.
            Interlocked.CompareExchange(ref lockObject, new object(), null);
        }

        /// <summary>
        /// 共有プロパティに該当する高機能コネクタインスタンスのメソッド情報を,
        /// ブリッジデータに設定します.
        /// </summary>
        /// <param name="exProps">
        /// 共有プロパティの退避を行う高機能コネクタインスタンス.
        /// </param>
        /// <param name="bridgeData">ブリッジデータ.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="exProps"/> または <paramref name="bridgeData"/> が未設定の場合.
        /// </exception>
        public static void SetExPropsAccessors(
            ExternalProperties exProps, Hashtable bridgeData)
        {
            if (exProps == null || bridgeData == null)
            {
                throw new ArgumentNullException();
            }
            // Makes sure the static list exists before the two tables are built from it.
            Initialize();

            Dictionary<string, MethodInfo> setters = new Dictionary<string, MethodInfo>();
            Dictionary<string, MethodInfo> getters = new Dictionary<string, MethodInfo>();
            // Initialize merges entries by name, so non-null names are unique and Add meets no
            // duplicate key. An accessor that was never found is stored as null.
            foreach (SharedPropertyInfo spInfo in SHARED_PROPERTY_INFO_LIST)
            {
                setters.Add(spInfo.Name, spInfo.Setter);
                getters.Add(spInfo.Name, spInfo.Getter);
            }
            // The instance passed here becomes the target of every later save and the source of
            // every restore that uses this bridge data. Calling again replaces it and both tables.
            bridgeData[BD_KEY_EXTERNAL_PROPERTIES] = exProps;
            bridgeData[BD_KEY_EX_PROPS_SETTERS] = setters;
            bridgeData[BD_KEY_EX_PROPS_GETTERS] = getters;
        }

        /// <summary>
        /// 全ての共有プロパティの値を, 共有プロパティ退避領域へセットします.
        /// </summary>
        public void SetAllExPropsToBridgeData()
        {
            lock (lockObject)
            {
                this.allProps.SetExPropsToBridgeData();
            }
        }

        /// <summary>
        /// 全ての共有プロパティの値を,
        /// 共有プロパティ退避領域から高機能コネクタへ復元します.
        /// </summary>
        public void SetAllBridgeDataToExProps()
        {
            lock (lockObject)
            {
                this.allProps.SetBridgeDataToExProps();
            }
        }

        /// <summary>
        /// データ共有可の場合の共有プロパティの値を,
        /// 共有プロパティ退避領域から高機能コネクタへ復元します.
        /// </summary>
        public void SetSyncBridgeDataToExProps()
        {
            lock (lockObject)
            {
                // An entry present in both views is restored twice from the same stored value, so
                // the second write repeats the first.
                this.syncAsyncProps.SetBridgeDataToExProps();
                this.syncProps.SetBridgeDataToExProps();
            }
        }

        /// <summary>
        /// データ共有不可非同期の場合の共有プロパティの値を,
        /// 共有プロパティ退避領域から高機能コネクタへ復元します.
        /// </summary>
        public void SetAsyncBridgeDataToExProps()
        {
            lock (lockObject)
            {
                this.syncAsyncProps.SetBridgeDataToExProps();
            }
        }

        /// <summary>
        /// Does its work only while the static list is empty, so later calls return at once.
        /// </summary>
        private static void Initialize()
        {
            if (SharedPropertiesBridge.SHARED_PROPERTY_INFO_LIST.Count == 0)
            {
                // GetMethods with no arguments returns only public methods, so a marked non-public
                // method is not picked up.
                MethodInfo[] mInfos = typeof(ExternalProperties).GetMethods();
                foreach (MethodInfo mInfo in mInfos)
                {
                    SharedPropertyAttribute atrib =
                        (SharedPropertyAttribute)Attribute.GetCustomAttribute(
                            mInfo, typeof(SharedPropertyAttribute));
                    if (atrib != null)
                    {
                        SharedPropertyInfo spInfo = null;
                        // A getter and a setter with the same attribute name end up in one entry.
                        // An entry with a null name never matches, so each such method gets an
                        // entry of its own.
                        foreach (SharedPropertyInfo temp in SHARED_PROPERTY_INFO_LIST)
                        {
                            if (temp.Name != null && temp.Name.Equals(atrib.Name))
                            {
                                spInfo = temp;
                                break;
                            }
                        }
                        if (spInfo == null)
                        {
                            // The timing stored is the one from whichever accessor of the pair is
                            // met first.
                            spInfo = new SharedPropertyInfo(atrib.Name, atrib.PropertySharedTiming);
                            SHARED_PROPERTY_INFO_LIST.Add(spInfo);
                        }
                        switch (atrib.AccessorType)
                        {
                            case AccessorType.Getter:
                                spInfo.Getter = mInfo;
                                break;
                            case AccessorType.Setter:
                                spInfo.Setter = mInfo;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All is zero, so it is tested by equality rather than by a bit test. SyncAsync is Sync
        /// and Async combined.
        /// </summary>
        [Flags()]
        private enum SharedFlags
        {
            All = 0x00,
            Sync = 0x01,
            Async = 0x02,
            SyncAsync = 0x03
        }

        /// <summary>
        /// A filtered view of the static list, bound to one ExternalProperties and one bridge data
        /// table, that copies values in either direction between the two instances.
        /// </summary>
        private class SharedProperties
        {
            private Dictionary<string, SharedPropertyInfo> sharedProperties;

            private ExternalProperties exProps;

            private Hashtable bridgeData;

            public SharedProperties(
                    SharedFlags sharedFlag, ExternalProperties exProps, Hashtable bridgeData)
            {
                this.sharedProperties = new Dictionary<string, SharedPropertyInfo>();
                bool isSharedProperty;
                foreach (SharedPropertyInfo spInfo
                        in SharedPropertiesBridge.SHARED_PROPERTY_INFO_LIST)
                {
                    isSharedProperty = false;
                    if (sharedFlag == SharedFlags.All)
                    {
                        isSharedProperty = true;
                    }
                    else
                    {
                        if (SharedFlags.Sync ==
                                (sharedFlag & SharedFlags.Sync))
                        {// データ共有可シンクとして抽出
                            if (PropertySharedTimings.Sync ==
                                    (spInfo.PropertySharedTiming & PropertySharedTimings.Sync))
                            {
                                isSharedProperty = true;
                            }
                            else
                            {
                                isSharedProperty = false;
                            }
                        }
                        // With SyncAsync both tests run, and this later test overwrites the Sync
                        // result, so the Async bit alone decides. For example, a timing with only
                        // the Sync bit is first included and then excluded here.
                        if (SharedFlags.Async ==
                                (sharedFlag & SharedFlags.Async))
                        {// データ共有不可非同期として抽出
                            if (PropertySharedTimings.Async ==
                                    (spInfo.PropertySharedTiming & PropertySharedTimings.Async))
                            {
                                isSharedProperty = true;
                            }
                            else
                            {
                                isSharedProperty = false;
                            }
                        }
                    }

                    if (isSharedProperty)
                    {
                        this.sharedProperties.Add(spInfo.Name, spInfo);
                    }
                }
                this.exProps = exProps;
                this.bridgeData = bridgeData;
            }

            /// <summary>
            /// Save direction: each value is read through this side's getter and written through
            /// the stored setter onto the stored instance. Each MethodInfo is invoked only on the
            /// instance it was paired with.
            /// </summary>
            public void SetExPropsToBridgeData()
            {
                // An empty view returns before reading the bridge data, so no keys are needed in
                // that case.
                if (0 < this.sharedProperties.Count)
                {
                    Dictionary<string, MethodInfo> setters =
                        (Dictionary<string, MethodInfo>)bridgeData[BD_KEY_EX_PROPS_SETTERS];
                    foreach (SharedPropertyInfo spInfo in this.sharedProperties.Values)
                    {
                        MethodInfo getter = spInfo.Getter;
                        // Throws KeyNotFoundException if the stored table has no entry for this
                        // name.
                        MethodInfo setter = setters[spInfo.Name];
                        object[] param = new object[] { getter.Invoke(this.exProps, null) };
                        setter.Invoke(this.bridgeData[BD_KEY_EXTERNAL_PROPERTIES], param);
                    }
                }
            }

            /// <summary>
            /// Restore direction, the mirror of the save: the stored getter runs on the stored
            /// instance and this side's setter runs on this side's instance.
            /// </summary>
            public void SetBridgeDataToExProps()
            {
                if (0 < this.sharedProperties.Count)
                {
                    Dictionary<string, MethodInfo> getters =
                        (Dictionary<string, MethodInfo>)this.bridgeData[BD_KEY_EX_PROPS_GETTERS];
                    foreach (SharedPropertyInfo spInfo in this.sharedProperties.Values)
                    {
                        MethodInfo setter = spInfo.Setter;
                        MethodInfo getter = getters[spInfo.Name];
                        object[] param = new object[]
                          { getter.Invoke(this.bridgeData[BD_KEY_EXTERNAL_PROPERTIES], null) };
                        setter.Invoke(this.exProps, param);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs one attribute name and timing with the getter and setter found for it. Either
        /// accessor stays null until Initialize meets a method of that kind.
        /// </summary>
        private class SharedPropertyInfo
        {
            private string name;

            private PropertySharedTimings timing;

            private MethodInfo getter;

            private MethodInfo setter;

            public SharedPropertyInfo(string name, PropertySharedTimings timing)
            {
                this.name = name;
                this.timing = timing;
            }

            public string Name
            {
                get { return this.name; }
            }

            public PropertySharedTimings PropertySharedTiming
            {
                get { return this.timing; }
            }

            public MethodInfo Getter
            {
                get { return this.getter; }
                set { this.getter = value; }
            }

            public MethodInfo Setter
            {
                get { return this.setter; }
                set { this.setter = value; }
            }
        }
    }
}
