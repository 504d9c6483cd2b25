/*
 * Runs one business request and returns its result code and message.
 */
namespace Garvavan.Evvero.EBConnect.Business.Control {

    interface IBizCtrler {
        
        IBizResult Exec(IBizRequest request);
    }
}
