/*
 * Counts file-creation and file-change notifications for one directory using a FileSystemWatcher.
 * Both constructors run Initialize, which creates the watcher, hooks the two counting handlers and
 * turns subdirectory watching off. Path, filter and notify flags come from the constructor or from
 * the properties. StartAsync and StopAsync only toggle event raising, and the counters are never
 * reset, so they keep growing across stops and restarts. Dispose releases the watcher and clears
 * the field.
 */
using System;
using System.IO;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// FileWatcherクラス
    /// </summary>
    internal class FileWatcher : System.IDisposable
    {
        //=================================
        // Private Fields
        //=================================

        /// <summary>
        /// ファイル監視クラス
        /// </summary>
        private FileSystemWatcher watcher;

        /// <summary>
        ///  新規作製イベント数
        /// </summary>
        private int createdCount;

        /// <summary>
        /// 更新イベント数
        /// </summary>
        private int changedCount; 


        //=================================
        // Public Constructors
        //=================================

        public FileWatcher()
        {
            // 初期化処理
            Initialize();
        }

        /// <summary>
        /// FileSystemWatcher throws ArgumentException when Path names a directory that does not
        /// exist, so construction fails in that case.
        /// </summary>
        public FileWatcher(string path, string filter, NotifyFilters notifyFilter)
        {
            // 初期化処理
            Initialize();

            // 監視対象のパス
            watcher.Path = path;

            // filter
            watcher.Filter = filter;

            // kansi syoosai
            watcher.NotifyFilter = notifyFilter;

        }


        //=================================
        // Public Properties
        //=================================

        /// <summary>
        /// 監視対象のパス
        /// </summary>
        public string Path
        {
            get { return watcher.Path; }
            // The properties write straight through to the watcher, so they can be changed while
            // watching. The counters are not reset when they change.
            set { watcher.Path = value; }
        }

        /// <summary>
        /// 監視対象のファイル
        /// </summary>
        public string Filter
        {
            get { return watcher.Filter; }
            set { watcher.Filter = value; }
        }

        /// <summary>
        /// 監視対象
        /// </summary>
        public NotifyFilters NotifyFilter
        {
            get { return watcher.NotifyFilter; }
            set { watcher.NotifyFilter = value; }

        }

        /// <summary>
        /// 新規作製イベント数
        /// </summary>
        public int  CreatedCount
        {
            // Handlers run on thread-pool threads, so the value read here is a snapshot that may
            // grow right after.
            get { return createdCount; }
        }

        /// <summary>
        /// 変更イベント数
        /// </summary>
        public int ChangedCount
        {
            get { return changedCount; }
        }


        //=================================
        // Private Methods
        //=================================


        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {

            // Every property and method dereferences watcher, so both constructors run this first.
            watcher = new FileSystemWatcher();


            // 作製通知
            watcher.Created += new FileSystemEventHandler(OnCreated);

            // 変更通知
            watcher.Changed += new FileSystemEventHandler(OnChanged);

            // サブディレクトリを含む
            watcher.IncludeSubdirectories = false;

        }


        /// <summary>
        /// 新規作製イベントが発生した場合によびだされるメソッドです。
        /// </summary>
        /// <param name="sender">送信元インスタンス</param>
        /// <param name="e">イベント</param>
        private void OnCreated(object sender, FileSystemEventArgs e)
        {
            // One save can raise several Changed events, and a new file often raises Changed after
            // Created. The counts therefore track notifications, not distinct files.
            createdCount ++;
           
        }

        /// <summary>
        /// 変更イベントが発生した場合によびだされるメソッドです。
        /// </summary>
        /// <param name="sender">送信元インスタンス</param>
        /// <param name="e">イベント</param>
        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            changedCount ++ ;
        }


        //=================================
        // Public Methods
        //=================================

        /// <summary>
        /// ファイル監視を開始します。
        /// </summary>
        public void StartAsync()
        {
            // Returns immediately; events arrive later on other threads.
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// ファイル監視を停止します。
        /// </summary>
        public void StopAsync()
        {
            watcher.EnableRaisingEvents = false;

        }

        // 廃棄
        public void Dispose()
        {
            // Raising is switched off before disposal. Afterwards watcher is null, so any later
            // call on this object throws NullReferenceException, and a second Dispose does too.
            watcher.EnableRaisingEvents = false;
            watcher.Dispose();
            watcher = null;

        }



    }
}
