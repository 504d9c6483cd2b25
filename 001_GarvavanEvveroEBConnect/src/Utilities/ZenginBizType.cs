namespace Garvavan.Evvero.EBConnect.Utilities
{
    // 全銀業務区分
    internal enum ZenginBizType
    {
        // 不正な値
        None = -1,

        // 0依頼
        Request = 0,

        // 1照会
        Inquiry = 1
    }
}
