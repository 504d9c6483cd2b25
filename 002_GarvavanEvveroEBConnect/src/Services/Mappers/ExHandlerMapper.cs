/*
 * Builds a fixed table, filled in the constructor, from the full type name of a class where an
 * exception arises to the full type name of its handler class.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// 例外ハンドラマッパークラス
    /// </summary>
    internal class ExHandlerMapper : Hashtable
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExHandlerMapper()
        {
            // キー：例外発生箇所の完全修飾型名
            // バリュー：例外ハンドラの完全修飾型名
            Add( typeof( Properties ).FullName, typeof( PropertiesExHandler ).FullName );
            // Keys use Type.FullName, so moving or renaming either type changes the stored
            // strings.
            Add( typeof( TcbData ).FullName, typeof( TcbDataExHandler ).FullName );
            Add( typeof( GrbData ).FullName, typeof( GrbDataExHandler ).FullName );
        }
    }
}
