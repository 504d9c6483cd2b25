/*
 * Holds the items of a certificate issue request as string properties with no logic. Each getter
 * and setter is tagged with MessageAlias naming the same item constant. Beyond the four items
 * every request class here carries, it adds corporate ID, certificate ID, certificate password,
 * pass phrase, certificate nickname and public key. Every value, including the password, pass
 * phrase and key, is stored and returned exactly as set.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    /// <summary>
    /// The class has ten fields and no declared constructor, so every item is null until its setter
    /// is called.
    /// </summary>
    class CertIssueRequest : ICARequest
    {
        /// <summary>
        /// コンテンツグループコード：爲鵜イ曳蚕司瑠巣赤窪
        /// </summary>
        private const string ITEM_CONTENTS_GROUP_CODE = "CONTENTS_GROUP_CODE";
        /// <summary>
        /// リクエストコード(機能コード)：威蚕丞蚕爲鞍稼い
        /// </summary>
        private const string ITEM_REQUEST_CODE = "REQUEST_CODE";
        /// <summary>
        /// モード：威巣夷
        /// </summary>
        private const string ITEM_MODE = "MODE";
        /// <summary>
        /// ソフトID：哀亜鶯曳栄蕭瑠巣赤窪
        /// </summary>
        private const string ITEM_SOFT_ID = "SOFT_ID";
        /// <summary>
        /// 証明書ニックネーム：馬凱隔硼周靆瑠巣赤窪
        /// </summary>
        private const string ITEM_CERT_NICKNAME = "CERT_NICKNAME";
        /// <summary>
        /// 企業ｉｄ：巣蕭瑠巣赤窪
        /// </summary>
        private const string ITEM_CORP_ID = "CORP_ID";
        /// <summary>
        /// 証明書ｉｄ：馬凱隔硼周靆瑠巣赤窪
        /// </summary>
        private const string ITEM_CERT_ID = "CERT_ID";
        /// <summary>
        /// 証明書パスワード：馬凱隔硼腺誓
        /// </summary>
        private const string ITEM_CERT_PASSWORD = "CERT_PASSWORD";
        /// <summary>
        /// パスフレーズ：腺畳腺邦苧亙
        /// </summary>
        private const string ITEM_PASS_PHRASE = "PASS_PHRASE";
        /// <summary>
        /// パブリックキー：腺賦繁亜鶯
        /// </summary>
        private const string ITEM_PUBLIC_KEY = "PUBLIC_KEY";

        /// <summary>
        /// Field order differs from constant order. Neither order affects the aliases, which are
        /// bound only by the constant each accessor names.
        /// </summary>
        private string contentsGroupCd;
        private string requestCd;
        private string mode;
        private string softID;
        private string corpID;
        private string certID;
        /// <summary>
        /// certPwd backs CertPwd, whose accessors use the CERT_PASSWORD item name, so the field
        /// name is shorter than the item it maps to.
        /// </summary>
        private string certPwd;
        private string passPhrase;
        /// <summary>
        /// nickname backs Nickname, whose accessors use CERT_NICKNAME, even though that constant is
        /// declared right after ITEM_SOFT_ID.
        /// </summary>
        private string nickname;
        private string publicKey;

        /// <summary>
        /// コンテンツグループコード：爲鵜イ曳蚕司瑠巣赤窪
        /// </summary>
        public string ContentsGroupCd
        {
            [MessageAlias(ITEM_CONTENTS_GROUP_CODE, Common.AccessorType.Getter)]
            get { return contentsGroupCd; }
            [MessageAlias(ITEM_CONTENTS_GROUP_CODE, Common.AccessorType.Setter)]
            set { contentsGroupCd = value; }
        }

        /// <summary>
        /// リクエストコード(機能コード)：威蚕丞蚕爲鞍稼い
        /// </summary>
        public string RequestCd
        {
            [MessageAlias(ITEM_REQUEST_CODE, Common.AccessorType.Getter)]
            get { return requestCd; }
            [MessageAlias(ITEM_REQUEST_CODE, Common.AccessorType.Setter)]
            set { requestCd = value; }
        }

        /// <summary>
        /// モード：威巣夷
        /// </summary>
        public string Mode
        {
            [MessageAlias(ITEM_MODE, Common.AccessorType.Getter)]
            get { return mode; }
            [MessageAlias(ITEM_MODE, Common.AccessorType.Setter)]
            set { mode = value; }
        }

        /// <summary>
        /// ソフトID：哀亜鶯曳栄蕭瑠巣赤窪
        /// </summary>
        public string SoftID
        {
            [MessageAlias(ITEM_SOFT_ID, Common.AccessorType.Getter)]
            get { return softID; }
            [MessageAlias(ITEM_SOFT_ID, Common.AccessorType.Setter)]
            set { softID = value; }
        }

        /// <summary>
        /// 企業ｉｄ：巣蕭瑠巣赤窪
        /// </summary>
        public string CorpID
        {
            // CorpID and CertID follow the same pattern: both accessors name one constant and
            // differ only in AccessorType.
            [MessageAlias(ITEM_CORP_ID, Common.AccessorType.Getter)]
            get { return corpID; }
            [MessageAlias(ITEM_CORP_ID, Common.AccessorType.Setter)]
            set { corpID = value; }
        }
        
        /// <summary>
        /// 証明書ｉｄ：馬凱隔硼周靆瑠巣赤窪
        /// </summary>
        public string CertID
        {
            [MessageAlias(ITEM_CERT_ID, Common.AccessorType.Getter)]
            get { return certID; }
            [MessageAlias(ITEM_CERT_ID, Common.AccessorType.Setter)]
            set { certID = value; }
        }

        /// <summary>
        /// 証明書パスワード：馬凱隔硼腺誓
        /// </summary>
        public string CertPwd
        {
            // The setter keeps the password string as given; nothing here clears, masks or checks
            // it.
            [MessageAlias(ITEM_CERT_PASSWORD, Common.AccessorType.Getter)]
            get { return certPwd; }
            [MessageAlias(ITEM_CERT_PASSWORD, Common.AccessorType.Setter)]
            set { certPwd = value; }
        }

        /// <summary>
        /// パスフレーズ：腺畳腺邦苧亙
        /// </summary>
        public string PassPhrase
        {
            // PassPhrase and CertPwd are separate items with separate constants, so a value set on
            // one is never seen through the other.
            [MessageAlias(ITEM_PASS_PHRASE, Common.AccessorType.Getter)]
            get { return passPhrase; }
            [MessageAlias(ITEM_PASS_PHRASE, Common.AccessorType.Setter)]
            set { passPhrase = value; }
        }
        
        /// <summary>
        /// 証明書ニックネーム：馬凱隔硼周靆瑠巣赤窪
        /// </summary>
        public string Nickname
        {
            // The Nickname property sits near the end although its constant is declared fifth. Its
            // aliases depend only on the constant used, not on position.
            [MessageAlias(ITEM_CERT_NICKNAME, Common.AccessorType.Getter)]
            get { return nickname; }
            [MessageAlias(ITEM_CERT_NICKNAME, Common.AccessorType.Setter)]
            set { nickname = value; }
        }
        
        /// <summary>
        /// パブリックキー：腺賦繁亜鶯
        /// </summary>
        public string PublicKey
        {
            // PublicKey is held as a string, and this class does no decoding or format check of
            // the key.
            [MessageAlias(ITEM_PUBLIC_KEY, Common.AccessorType.Getter)]
            get { return publicKey; }
            [MessageAlias(ITEM_PUBLIC_KEY, Common.AccessorType.Setter)]
            set { publicKey = value; }
        }

    }
}
