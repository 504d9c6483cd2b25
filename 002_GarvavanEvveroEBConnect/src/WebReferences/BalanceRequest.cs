namespace Garvavan.Evvero.EBConnect.WebReferences {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.BrowsableAttribute(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
    public class BalanceRequest {
        
        private BalanceInput balanceInputField;
        
        private BizCom1 bizCom1Field;
        
        private Com comField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BalanceInput balanceInput {
            get {
                return this.balanceInputField;
            }
            set {
                this.balanceInputField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BizCom1 bizCom1 {
            get {
                return this.bizCom1Field;
            }
            set {
                this.bizCom1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Com com {
            get {
                return this.comField;
            }
            set {
                this.comField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.BrowsableAttribute(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
    public class BalanceInput {
        
        private string accountNoField;
        
        private string pwdField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string accountNo {
            get {
                return this.accountNoField;
            }
            set {
                this.accountNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pwd {
            get {
                return this.pwdField;
            }
            set {
                this.pwdField = value;
            }
        }
    }
}
