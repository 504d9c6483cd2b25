/*
 * Reports a business operation's outcome as a result code and message.
 */
namespace Garvavan.Evvero.EBConnect.Business.Control {

    interface IBizResult {
        
        string ResultCd { get; }
        
        string ResultMsg { get; }
    }
}
