namespace Garvavan.Evvero.EBConnect.Common
{
    // 発効通知コールバック処理（クライアント共通）
    internal delegate void ActivationCallbackDlg();
}
