namespace Garvavan.Evvero.EBConnect.Common
{
    // アクセスの種別
    internal enum AccessorType
    {
        // Set
        Setter = 0x0001,

        // Get
        Getter = 0x0002
    }
}
