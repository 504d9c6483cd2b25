/*
 * Supplies a business request's settings as a single Properties object.
 */
namespace Garvavan.Evvero.EBConnect.Business.Control {
    using Garvavan.Evvero.EBConnect.Common;

    interface IBizRequest {
        
        Properties Properties { get; }
    }
}
