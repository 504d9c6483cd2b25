namespace Garvavan.Evvero.EBConnect.IOManagement
{
    // アクセス手段の種類
    internal enum AccessMethod
    {
        // Internet VPN
        Internet =  0,

        // IP-VPN
        IpVpn = 1
    }
}
