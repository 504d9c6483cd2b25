namespace Garvavan.Evvero.EBConnect.CertificateEnrollment
{
    // 証明書認証局の種類
    internal enum CertCenterType
    {
        // トラストキャンパス認証局
        TrustCAMP = 0,

        // ベリサイン認証局
        VeriSign = 1
    }

    // 証明書登録に必要な機能を実装するためのインターフェース
    internal interface ICertEnroller
    {
        // PKCS#10形式の公開鍵を作成する
        // 引数：Enroll要求
        // 戻値：PKCS#10形式の公開鍵
        string CreatePkcs10(EnrollRequest request);

        // PKCS#7形式の証明書を取込む
        void ImportCert(string certPkcs7);
    }
}
