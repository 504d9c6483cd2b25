/*
 * Copies the values of shared properties between a caller's ExternalProperties object and a second
 * ExternalProperties object held in a Hashtable, so both sides end up with the same values.
 * Initialize scans ExternalProperties once by reflection for methods carrying
 * SharedPropertyAttribute and pairs each getter and setter into a static list, keyed by the
 * attribute name. SetExPropsAccessors must fill the Hashtable first, storing the target object and
 * name-keyed getter and setter tables under fixed keys. Each bridge instance then builds three
 * filtered views of the list and copies through them under one lock shared by all instances.
 */
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.Common
{
    /// <summary>
    /// 共有用のプロパティ格納クラス（内部クラス）
    /// </summary>
    internal class SharedPropertiesBridge
    {
        #region "定数（プライベート）"

        /// <summary>
        /// Filled by Initialize and shared by every instance; each entry pairs the getter and
        /// setter found for one attribute name. While it stays empty, Initialize rescans on every
        /// call.
        /// </summary>
        private static readonly List<SharedPropertyInfo> SHARED_PROPERTY_INFO_LIST;
        
        #endregion

        #region "定数（プライベート）"

        /// <summary>
        /// Hashtable keys under which SetExPropsAccessors stores the target ExternalProperties and
        /// its name-to-MethodInfo setter and getter tables; SharedProperties reads them back by the
        /// same keys.
        /// </summary>
        private const string BD_KEY_EXTERNAL_PROPERTIES = "EXTERNAL_PROPERTIES";
        private const string BD_KEY_EX_PROPS_SETTERS = "EX_PROPS_SETTERS";
        private const string BD_KEY_EX_PROPS_GETTERS = "EX_PROPS_GETTERS";

        #endregion

        #region "フィールド（プライベート）"

        /// <summary>
        /// View holding every listed property, used by the SetAll methods.
        /// </summary>
        private SharedProperties allProps;

        /// <summary>
        /// View built with the SyncAsync flag; both SetSyncBridgeDataToExProps and
        /// SetAsyncBridgeDataToExProps copy through it.
        /// </summary>
        private SharedProperties syncAsyncProps;

        /// <summary>
        /// View of properties whose timing has the Sync bit; only SetSyncBridgeDataToExProps copies
        /// through it, after syncAsyncProps.
        /// </summary>
        private SharedProperties syncProps;

        /// <summary>
        /// Static and set only once, by the first constructor, so every instance locks on the same
        /// object.
        /// </summary>
        private static object lockObject;

        #endregion

        #region "列挙体（プライベート）"

        /// <summary>
        /// Selects which properties a SharedProperties view takes. All is zero and is tested by
        /// equality as "take everything", because masking with zero would match nothing.
        /// </summary>
        [System.Flags]
        private enum SharedFlags
        {
            All = 0,
            Sync = 1,
            Async = 2,
            SyncAsync = Sync | Async
        }

        #endregion
        #region "クラス（プライベート）"

        /// <summary>
        /// One filtered view of the static list, bound to one ExternalProperties and one Hashtable,
        /// that copies values in either direction.
        /// </summary>
        private class SharedProperties
        {
            #region "フィールド（プライベート）"

            /// <summary>
            /// Keyed by property name; names are unique because Initialize merges methods that
            /// share a name into one entry.
            /// </summary>
            private Dictionary<string, SharedPropertyInfo> sharedProperties;

            private ExternalProperties exProps;

            private System.Collections.Hashtable bridgeData;

            #endregion

            #region "コンストラクタ" 

            /// <summary>
            /// Copies the matching entries from the static list at construction, so the view is
            /// fixed from then on.
            /// </summary>
            public SharedProperties(SharedFlags sharedFlag, ExternalProperties exProps, System.Collections.Hashtable bridgeData)
            {
                sharedProperties = new Dictionary<string, SharedPropertyInfo>();
                bool shared;
                foreach (SharedPropertyInfo spInfo in SHARED_PROPERTY_INFO_LIST)
                {
                    shared = false;
				    // All takes every property regardless of its timing.
				    if (sharedFlag == SharedFlags.All) {
					    shared = true;
				    } else {
                        if (SharedFlags.Sync == (sharedFlag & SharedFlags.Sync)) {
                            // With only the Sync bit set in sharedFlag, a property is shared
                            // exactly when its timing has the Sync bit.
                            if (PropertySharedTimings.Sync == (spInfo.PropertySharedTiming & PropertySharedTimings.Sync))
                            {
                                shared = true;
                            }
                            else
                            {
                                shared = false;
                            }
                        }
                        if (SharedFlags.Async == (sharedFlag & SharedFlags.Async))
                        {
                            if (PropertySharedTimings.Async == (spInfo.PropertySharedTiming & PropertySharedTimings.Async))
                            {
                                shared = true;
                            }
                            else
                            {
                                shared = false;
                            }
                        }
                    }
				    if (shared) {
                        sharedProperties.Add(spInfo.Name, spInfo);
                    }
                }
                // Keeps references rather than copies, so later copies read and write the caller's
                // live objects.
                this.exProps = exProps;
                this.bridgeData = bridgeData;
            }

            #endregion

            #region "publicメソッド"

            /// <summary>
            /// Reads each shared property from this view's exProps through its getter and writes it
            /// into the Hashtable's ExternalProperties through the setter table stored there.
            /// SetExPropsAccessors must have filled the Hashtable first; an empty view returns
            /// without touching it.
            /// </summary>
            public void SetExPropsToBridgeData()
            {
                if (0 < sharedProperties.Count)
                {
                    Dictionary<string, System.Reflection.MethodInfo> exPropsSetters = (Dictionary<string, System.Reflection.MethodInfo>)bridgeData[BD_KEY_EX_PROPS_SETTERS];
                    foreach (SharedPropertyInfo spInfo in sharedProperties.Values)
                    {
                        System.Reflection.MethodInfo getter = spInfo.Getter;
                        // The Dictionary indexer throws KeyNotFoundException if the stored table
                        // has no entry for this name.
                        System.Reflection.MethodInfo setter = exPropsSetters[spInfo.Name];
                        // The getter is invoked with no arguments, and its result becomes the
                        // setter's single argument.
                        object[] args = { getter.Invoke(exProps, null) };
                        setter.Invoke(bridgeData[BD_KEY_EXTERNAL_PROPERTIES], args);
                    }
                }
            }

            /// <summary>
            /// Works in the reverse direction of SetExPropsToBridgeData: it reads from the
            /// Hashtable's ExternalProperties with the stored getter and writes into this view's
            /// exProps.
            /// </summary>
            public void SetBridgeDataToExProps()
            {
                if (0 < sharedProperties.Count)
                {
                    Dictionary<string, System.Reflection.MethodInfo> exPropsGetters = (Dictionary<string, System.Reflection.MethodInfo>)bridgeData[BD_KEY_EX_PROPS_GETTERS];
                    foreach (SharedPropertyInfo spInfo in sharedProperties.Values)
                    {
                        System.Reflection.MethodInfo setter = spInfo.Setter;
                        System.Reflection.MethodInfo getter = exPropsGetters[spInfo.Name];
                        object[] args = { getter.Invoke(bridgeData[BD_KEY_EXTERNAL_PROPERTIES], null) };
                        setter.Invoke(exProps, args);
                    }
                }
            }

            #endregion
        }

        #endregion

        #region "クラス（プライベート）"

        /// <summary>
        /// Name and timing come from the first attribute seen for a name. Initialize fills in
        /// Getter and Setter afterwards, and each stays null if no method of that kind was found.
        /// </summary>
        private class SharedPropertyInfo
        {
            #region "フィールド（プライベート）"

            private string name;
            private PropertySharedTimings timing;
            private System.Reflection.MethodInfo getter;
            private System.Reflection.MethodInfo setter;

            #endregion

            #region "コンストラクタ"

            public SharedPropertyInfo(string name, PropertySharedTimings timing)
            {
                this.name = name;
                this.timing = timing;
            }

            #endregion

            #region "プロパティ"

            public string Name
            {
                get { return name; }
            }

            public PropertySharedTimings PropertySharedTiming
            {
                get { return timing; }
            }
                     
            public System.Reflection.MethodInfo Getter
            {
                get { return getter; }
                set { getter = value; }
            }

            public System.Reflection.MethodInfo Setter
            {
                get { return setter; }
                set { setter = value; }
            }

            #endregion
        }

        #endregion

        #region "static初期化"

        /// <summary>
        /// Starts the list empty; Initialize fills it on first use.
        /// </summary>
        static SharedPropertiesBridge()
        {
            SHARED_PROPERTY_INFO_LIST = new List<SharedPropertyInfo>();
        }

        #endregion


        #region "コンストラクタ"

        /// <summary>
        /// Throws ArgumentNullException if either argument is null. Initialize must run before the
        /// three views are built, because each view copies from the static list at construction.
        /// </summary>
        public SharedPropertiesBridge(ExternalProperties exProps, System.Collections.Hashtable bridgeData)
        {
            if (exProps == null || bridgeData == null)
            {
                throw new System.ArgumentNullException();
            }
            Initialize();

            allProps = new SharedProperties(SharedFlags.All, exProps, bridgeData);
            syncAsyncProps = new SharedProperties(SharedFlags.SyncAsync, exProps, bridgeData);
            syncProps = new SharedProperties(SharedFlags.Sync, exProps, bridgeData);
            
            System.Threading.Interlocked.CompareExchange(ref lockObject, new object(), null);
        }

        #endregion

        #region "publicメソッド"

        /// <summary>
        /// Prepares a Hashtable for later bridges: it stores exProps as the copy target and builds
        /// name-keyed setter and getter tables from the static list. It must run before any bridge
        /// built on the same Hashtable copies data. Keys are overwritten, so calling it again
        /// replaces the target.
        /// </summary>
        public static void SetExPropsAccessors(ExternalProperties exProps, System.Collections.Hashtable bridgeData)
        {
            if (exProps == null || bridgeData == null)
            {
                throw new System.ArgumentNullException();
            }
            Initialize();

            Dictionary<string, System.Reflection.MethodInfo> exPropsSetters =
                new Dictionary<string, System.Reflection.MethodInfo>();
            Dictionary<string, System.Reflection.MethodInfo> exPropsGetters =
                new Dictionary<string, System.Reflection.MethodInfo>();

            foreach (SharedPropertyInfo spInfo in SHARED_PROPERTY_INFO_LIST)
            {
                // Add cannot meet a duplicate because the names in the list are unique; a missing
                // accessor is stored as null.
                exPropsSetters.Add(spInfo.Name, spInfo.Setter);
                exPropsGetters.Add(spInfo.Name, spInfo.Getter);
            }
            bridgeData[BD_KEY_EXTERNAL_PROPERTIES] = exProps;
            bridgeData[BD_KEY_EX_PROPS_SETTERS] = exPropsSetters;
            bridgeData[BD_KEY_EX_PROPS_GETTERS] = exPropsGetters;
        }

        /// <summary>
        /// Copies every shared property from this instance's object into the Hashtable's object.
        /// </summary>
        public void SetAllExPropsToBridgeData()
        {
            lock (lockObject)
            {
                allProps.SetExPropsToBridgeData();
            }
        }

        /// <summary>
        /// Copies every shared property from the Hashtable's object into this instance's object.
        /// </summary>
        public void SetAllBridgeDataToExProps()
        {
            lock (lockObject)
            {
                allProps.SetBridgeDataToExProps();
            }
        }

        /// <summary>
        /// Copies the syncAsync view first, then the Sync view; a property in both views is read
        /// and written twice.
        /// </summary>
        public void SetSyncBridgeDataToExProps()
        {
            lock (lockObject)
            {
                syncAsyncProps.SetBridgeDataToExProps();
                syncProps.SetBridgeDataToExProps();
            }
        }

        /// <summary>
        /// Copies only the syncAsync view.
        /// </summary>
        public void SetAsyncBridgeDataToExProps()
        {
            lock (lockObject)
            {
                syncAsyncProps.SetBridgeDataToExProps();
            }
        }

        #endregion

        #region "privateメソッド"

        /// <summary>
        /// Skips the scan once the list has entries, so it normally runs once; it repeats on each
        /// call while no attributed method exists.
        /// </summary>
        private static void Initialize()
        {
            if (SHARED_PROPERTY_INFO_LIST.Count == 0)
            {
                //EBConnect.Common.ExternalPropertiesにてattb定義されている、メソッドをカテゴリ分け
                System.Reflection.MethodInfo[] methodInfoList = typeof(ExternalProperties).GetMethods();
                SharedPropertyAttribute spAttb;
                SharedPropertyInfo spInfo;
                foreach (System.Reflection.MethodInfo method in methodInfoList)
                {
                    // GetMethods returns public methods only, so attributes on non-public methods
                    // are never found.
                    spAttb = (SharedPropertyAttribute)System.Attribute.GetCustomAttribute(method, typeof(SharedPropertyAttribute));
                    if (spAttb != null)
                    {
                        //カテゴリ分けされたSharedPropertyInfoと同じかをチェック（同じであれば、追加しない）
                        spInfo = null;
                        // A linear search by name merges a getter and a setter that carry the same
                        // Name into one entry.
                        foreach (SharedPropertyInfo spInfoExists in SHARED_PROPERTY_INFO_LIST)
                        {
                            if (spInfoExists.Name != null && spInfoExists.Name.Equals(spAttb.Name))
                            {
                                spInfo = spInfoExists;
                                break;
                            }
                        }
                        if (spInfo == null)
                        {
                            // Keeps the timing of the first method seen for a name; a later
                            // method's timing is ignored.
                            spInfo = new SharedPropertyInfo(spAttb.Name, spAttb.PropertySharedTiming);
                            SHARED_PROPERTY_INFO_LIST.Add(spInfo);
                        }
                        // Any other AccessorType value leaves the entry unchanged; a second method
                        // of the same kind replaces the first.
                        switch (spAttb.AccessorType)
                        {
                            case AccessorType.Getter:
                                spInfo.Getter = method;
                                break;
                            case AccessorType.Setter:
                                spInfo.Setter = method;
                                break;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
