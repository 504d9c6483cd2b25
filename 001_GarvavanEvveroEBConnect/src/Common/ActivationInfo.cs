/*
 * Holds the name of a named system mutex. The class does not override equality, so
 * ActivationManager tells instances apart by reference, not by name.
 */
namespace Garvavan.Evvero.EBConnect.Common
{
    /// <summary>
    /// 多重起動制御情報クラス
    /// </summary>
    internal class ActivationInfo
    {
        private string name;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        public ActivationInfo(string name)
        {
            this.name = name;
        }
    }
}
