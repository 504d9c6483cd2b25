/*
 * Holds the next online value and whether it has been set, accepting only values the online flag
 * check allows.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Utilities
{
    /// <summary>
    /// オンライン通番取得クラス
    /// </summary>
    internal class OnlineInfo
    {
        /// <summary>
        /// Marks that no next value has been set yet; the constructor starts from it.
        /// </summary>
        private const short ONLINE_INVALID = -1;
        private short next;
        private bool isUpdated;
        /// <summary>
        /// 新規インスタンスを生成します。
        /// </summary>
        public OnlineInfo()
        {
            next = ONLINE_INVALID;
        }
        /// <summary>
        /// 次のオンライン通番のプロパティ
        /// </summary>
        public short Next
        {
            get
            {
                return next;
            }
            set
            {
                // nextlynに代入できるのは1,2,3,4,8,9
                OnlineFlags onlineFlags =
                    OnlineFlags.Online1 |
                    OnlineFlags.Online2 |
                    OnlineFlags.Online3 |
                    OnlineFlags.Online4 |
                    OnlineFlags.Online8 |
                    OnlineFlags.Online9;
                // A value rejected by PropertyUtilities.IsValidOnline for the flags 1, 2, 3, 4, 8
                // and 9 is ignored without error, and both fields stay unchanged.
                if (PropertyUtilities.IsValidOnline(value, onlineFlags))
                {
                    next = value;
                    // Becomes true only after the first accepted assignment and is never reset.
                    isUpdated = true;
                }
            }
        }
        /// <summary>
        /// 更新の有無
        /// </summary>
        public bool IsUpdated
        {
            get
            {
                return isUpdated;
            }
        }
    }
}
