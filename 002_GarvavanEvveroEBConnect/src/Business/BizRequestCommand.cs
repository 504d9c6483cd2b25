/*
 * Lists command values for a business request: a normal start, plus stop and resume points.
 */
namespace Garvavan.Evvero.EBConnect.Business {
    
    enum BizRequestCommand {
        NormalStart = 0,
        StopWhenConfirm = 10000010,
        ResumeAfterConfirm = 10000011,
        StopImmediatelyWhenResultGot = 20200010,
        StopWhenResultGot = 20200011,
        ResumeAfterResultGot = 20200021,
    }
}
