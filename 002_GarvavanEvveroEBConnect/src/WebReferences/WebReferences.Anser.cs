namespace Garvavan.Evvero.EBConnect.WebReferences {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.BrowsableAttribute(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
    public class BalanceResponse {
        
        private Balance balanceField;
        
        private BizCom1 bizCom1Field;
        
        private Com comField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Balance balance {
            get {
                return this.balanceField;
            }
            set {
                this.balanceField = value;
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
    public class Balance {
        
        private string baseDayField;
        
        private string baseHourField;
        
        private string baseMinuteField;
        
        private string baseMonthField;
        
        private BizHeader1 bizHeader1Field;
        
        private string finishingField;
        
        private string fundField;
        
        private NowBalanceData nowBalanceDataField;
        
        private string otherCheckField;
        
        private PreBalanceData preBalanceDataField;
        
        private PreMonthBalanceData preMonthBalanceDataField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string baseDay {
            get {
                return this.baseDayField;
            }
            set {
                this.baseDayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string baseHour {
            get {
                return this.baseHourField;
            }
            set {
                this.baseHourField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string baseMinute {
            get {
                return this.baseMinuteField;
            }
            set {
                this.baseMinuteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string baseMonth {
            get {
                return this.baseMonthField;
            }
            set {
                this.baseMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BizHeader1 bizHeader1 {
            get {
                return this.bizHeader1Field;
            }
            set {
                this.bizHeader1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string finishing {
            get {
                return this.finishingField;
            }
            set {
                this.finishingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fund {
            get {
                return this.fundField;
            }
            set {
                this.fundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public NowBalanceData nowBalanceData {
            get {
                return this.nowBalanceDataField;
            }
            set {
                this.nowBalanceDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string otherCheck {
            get {
                return this.otherCheckField;
            }
            set {
                this.otherCheckField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PreBalanceData preBalanceData {
            get {
                return this.preBalanceDataField;
            }
            set {
                this.preBalanceDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PreMonthBalanceData preMonthBalanceData {
            get {
                return this.preMonthBalanceDataField;
            }
            set {
                this.preMonthBalanceDataField = value;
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
    public class NowBalanceData {
        
        private string balanceField;
        
        private string checkField;
        
        private string dayField;
        
        private string monthField;
        
        private string otherCheckField;
        
        private string solvencyField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string balance {
            get {
                return this.balanceField;
            }
            set {
                this.balanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string check {
            get {
                return this.checkField;
            }
            set {
                this.checkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string day {
            get {
                return this.dayField;
            }
            set {
                this.dayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string otherCheck {
            get {
                return this.otherCheckField;
            }
            set {
                this.otherCheckField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string solvency {
            get {
                return this.solvencyField;
            }
            set {
                this.solvencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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
    public class PreBalanceData {
        
        private string balanceField;
        
        private string dayField;
        
        private string monthField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string balance {
            get {
                return this.balanceField;
            }
            set {
                this.balanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string day {
            get {
                return this.dayField;
            }
            set {
                this.dayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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
    public class PreMonthBalanceData {
        
        private string balanceField;
        
        private string monthField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string balance {
            get {
                return this.balanceField;
            }
            set {
                this.balanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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
    public class BizHeader1 {
        
        private string accountNoField;
        
        private string accountSubNoField;
        
        private string accountTitleField;
        
        private string accountTypeField;
        
        private string bankNameField;
        
        private string branchNameField;
        
        private string customerNameField;
        
        private string dayField;
        
        private string hourField;
        
        private string minuteField;
        
        private string monthField;
        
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
        public string accountSubNo {
            get {
                return this.accountSubNoField;
            }
            set {
                this.accountSubNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string accountTitle {
            get {
                return this.accountTitleField;
            }
            set {
                this.accountTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string accountType {
            get {
                return this.accountTypeField;
            }
            set {
                this.accountTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string bankName {
            get {
                return this.bankNameField;
            }
            set {
                this.bankNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string branchName {
            get {
                return this.branchNameField;
            }
            set {
                this.branchNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string customerName {
            get {
                return this.customerNameField;
            }
            set {
                this.customerNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string day {
            get {
                return this.dayField;
            }
            set {
                this.dayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string hour {
            get {
                return this.hourField;
            }
            set {
                this.hourField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string minute {
            get {
                return this.minuteField;
            }
            set {
                this.minuteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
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
    public class DetailsRequest {
        
        private BizCom1 bizCom1Field;
        
        private Com comField;
        
        private DetailsInput detailsInputField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DetailsInput detailsInput {
            get {
                return this.detailsInputField;
            }
            set {
                this.detailsInputField = value;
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
    public class DetailsInput {
        
        private string accountNoField;
        
        private string dayField;
        
        private string fromTradeNoField;
        
        private string monthField;
        
        private string pwdField;
        
        private string toDayField;
        
        private string toMonthField;
        
        private string toTradeNoField;
        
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
        public string day {
            get {
                return this.dayField;
            }
            set {
                this.dayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fromTradeNo {
            get {
                return this.fromTradeNoField;
            }
            set {
                this.fromTradeNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toDay {
            get {
                return this.toDayField;
            }
            set {
                this.toDayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toMonth {
            get {
                return this.toMonthField;
            }
            set {
                this.toMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toTradeNo {
            get {
                return this.toTradeNoField;
            }
            set {
                this.toTradeNoField = value;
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
    public class DetailsResponse {
        
        private BizCom1 bizCom1Field;
        
        private Com comField;
        
        private Details detailsField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Details details {
            get {
                return this.detailsField;
            }
            set {
                this.detailsField = value;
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
    public class Details {
        
        private BizHeader1 bizHeader1Field;
        
        private DetailsData[] detailsDataField;
        
        private DetailsTotal detailsTotalField;
        
        private string remark1Field;
        
        private string remark2Field;
        
        private string remark3Field;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BizHeader1 bizHeader1 {
            get {
                return this.bizHeader1Field;
            }
            set {
                this.bizHeader1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("detailsData", IsNullable=true)]
        public DetailsData[] detailsData {
            get {
                return this.detailsDataField;
            }
            set {
                this.detailsDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DetailsTotal detailsTotal {
            get {
                return this.detailsTotalField;
            }
            set {
                this.detailsTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string remark1 {
            get {
                return this.remark1Field;
            }
            set {
                this.remark1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string remark2 {
            get {
                return this.remark2Field;
            }
            set {
                this.remark2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string remark3 {
            get {
                return this.remark3Field;
            }
            set {
                this.remark3Field = value;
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
    public class DetailsData {
        
        private string amountField;
        
        private string bankNameField;
        
        private string baseDayField;
        
        private string baseMonthField;
        
        private string branchNameField;
        
        private string checkTypeField;
        
        private string conditionField;
        
        private string consumerNoField;
        
        private string handleDayField;
        
        private string handleMonthField;
        
        private string msgField;
        
        private string postingNoField;
        
        private string postingNumField;
        
        private string resendFlagField;
        
        private string samaFlagField;
        
        private string summaryField;
        
        private string tradeNameField;
        
        private string tradeNoField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string bankName {
            get {
                return this.bankNameField;
            }
            set {
                this.bankNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string baseDay {
            get {
                return this.baseDayField;
            }
            set {
                this.baseDayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string baseMonth {
            get {
                return this.baseMonthField;
            }
            set {
                this.baseMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string branchName {
            get {
                return this.branchNameField;
            }
            set {
                this.branchNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string checkType {
            get {
                return this.checkTypeField;
            }
            set {
                this.checkTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string condition {
            get {
                return this.conditionField;
            }
            set {
                this.conditionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string consumerNo {
            get {
                return this.consumerNoField;
            }
            set {
                this.consumerNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string handleDay {
            get {
                return this.handleDayField;
            }
            set {
                this.handleDayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string handleMonth {
            get {
                return this.handleMonthField;
            }
            set {
                this.handleMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string msg {
            get {
                return this.msgField;
            }
            set {
                this.msgField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postingNo {
            get {
                return this.postingNoField;
            }
            set {
                this.postingNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postingNum {
            get {
                return this.postingNumField;
            }
            set {
                this.postingNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string resendFlag {
            get {
                return this.resendFlagField;
            }
            set {
                this.resendFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string samaFlag {
            get {
                return this.samaFlagField;
            }
            set {
                this.samaFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string summary {
            get {
                return this.summaryField;
            }
            set {
                this.summaryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tradeName {
            get {
                return this.tradeNameField;
            }
            set {
                this.tradeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tradeNo {
            get {
                return this.tradeNoField;
            }
            set {
                this.tradeNoField = value;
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
    public class DetailsTotal {
        
        private string balanceField;
        
        private string depositTotalAmountField;
        
        private string depositTotalNumField;
        
        private string directTotalAmountField;
        
        private string directTotalNumField;
        
        private string postingTotalAmountField;
        
        private string postingTotalNumField;
        
        private string transferTotalAmountField;
        
        private string transferTotalNumField;
        
        private string withdrawalTotalAmountField;
        
        private string withdrawalTotalNumField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string balance {
            get {
                return this.balanceField;
            }
            set {
                this.balanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string depositTotalAmount {
            get {
                return this.depositTotalAmountField;
            }
            set {
                this.depositTotalAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string depositTotalNum {
            get {
                return this.depositTotalNumField;
            }
            set {
                this.depositTotalNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string directTotalAmount {
            get {
                return this.directTotalAmountField;
            }
            set {
                this.directTotalAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string directTotalNum {
            get {
                return this.directTotalNumField;
            }
            set {
                this.directTotalNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postingTotalAmount {
            get {
                return this.postingTotalAmountField;
            }
            set {
                this.postingTotalAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postingTotalNum {
            get {
                return this.postingTotalNumField;
            }
            set {
                this.postingTotalNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string transferTotalAmount {
            get {
                return this.transferTotalAmountField;
            }
            set {
                this.transferTotalAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string transferTotalNum {
            get {
                return this.transferTotalNumField;
            }
            set {
                this.transferTotalNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string withdrawalTotalAmount {
            get {
                return this.withdrawalTotalAmountField;
            }
            set {
                this.withdrawalTotalAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string withdrawalTotalNum {
            get {
                return this.withdrawalTotalNumField;
            }
            set {
                this.withdrawalTotalNumField = value;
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
    public class TransferRequest {
        
        private BizCom1 bizCom1Field;
        
        private Com comField;
        
        private TransferConfirmInput transferConfirmInputField;
        
        private TransferInput transferInputField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransferConfirmInput transferConfirmInput {
            get {
                return this.transferConfirmInputField;
            }
            set {
                this.transferConfirmInputField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransferInput transferInput {
            get {
                return this.transferInputField;
            }
            set {
                this.transferInputField = value;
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
    public class TransferInput {
        
        private string acceptNoField;
        
        private string accountNoField;
        
        private string amountField;
        
        private string dayField;
        
        private string depositNoField;
        
        private string depositNumField;
        
        private string monthField;
        
        private string msgField;
        
        private string pwdField;
        
        private string toAccountNoField;
        
        private string toAccountTypeField;
        
        private string toBankCdField;
        
        private string toBranchField;
        
        private string toNameField;
        
        private string toNoField;
        
        private string transactionStatusField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string acceptNo {
            get {
                return this.acceptNoField;
            }
            set {
                this.acceptNoField = value;
            }
        }
        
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
        public string amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string day {
            get {
                return this.dayField;
            }
            set {
                this.dayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string depositNo {
            get {
                return this.depositNoField;
            }
            set {
                this.depositNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string depositNum {
            get {
                return this.depositNumField;
            }
            set {
                this.depositNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string msg {
            get {
                return this.msgField;
            }
            set {
                this.msgField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toAccountNo {
            get {
                return this.toAccountNoField;
            }
            set {
                this.toAccountNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toAccountType {
            get {
                return this.toAccountTypeField;
            }
            set {
                this.toAccountTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toBankCd {
            get {
                return this.toBankCdField;
            }
            set {
                this.toBankCdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toBranch {
            get {
                return this.toBranchField;
            }
            set {
                this.toBranchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toName {
            get {
                return this.toNameField;
            }
            set {
                this.toNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toNo {
            get {
                return this.toNoField;
            }
            set {
                this.toNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string transactionStatus {
            get {
                return this.transactionStatusField;
            }
            set {
                this.transactionStatusField = value;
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
    public class TransferConfirmInput {
        
        private string approvalPwdField;
        
        private string confirmPwdField;
        
        private string intentionCdField;
        
        private string trAuthNumberField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string approvalPwd {
            get {
                return this.approvalPwdField;
            }
            set {
                this.approvalPwdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string confirmPwd {
            get {
                return this.confirmPwdField;
            }
            set {
                this.confirmPwdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string intentionCd {
            get {
                return this.intentionCdField;
            }
            set {
                this.intentionCdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string trAuthNumber {
            get {
                return this.trAuthNumberField;
            }
            set {
                this.trAuthNumberField = value;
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
    public class TransferResponse {
        
        private BizCom1 bizCom1Field;
        
        private Com comField;
        
        private Transfer transferField;
        
        private TransferConfirm transferConfirmField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Transfer transfer {
            get {
                return this.transferField;
            }
            set {
                this.transferField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransferConfirm transferConfirm {
            get {
                return this.transferConfirmField;
            }
            set {
                this.transferConfirmField = value;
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
    public class Transfer {
        
        private BizHeader1 bizHeader1Field;
        
        private string guidance1Field;
        
        private string guidance2Field;
        
        private TransferData transferDataField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BizHeader1 bizHeader1 {
            get {
                return this.bizHeader1Field;
            }
            set {
                this.bizHeader1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string guidance1 {
            get {
                return this.guidance1Field;
            }
            set {
                this.guidance1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string guidance2 {
            get {
                return this.guidance2Field;
            }
            set {
                this.guidance2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransferData transferData {
            get {
                return this.transferDataField;
            }
            set {
                this.transferDataField = value;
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
    public class TransferConfirm {
        
        private string approvalPwdFlagField;
        
        private string guidanceField;
        
        private string toAccountChangeField;
        
        private string trAuth2dCodeField;
        
        private TransferData transferDataField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string approvalPwdFlag {
            get {
                return this.approvalPwdFlagField;
            }
            set {
                this.approvalPwdFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string guidance {
            get {
                return this.guidanceField;
            }
            set {
                this.guidanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toAccountChange {
            get {
                return this.toAccountChangeField;
            }
            set {
                this.toAccountChangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string trAuth2dCode {
            get {
                return this.trAuth2dCodeField;
            }
            set {
                this.trAuth2dCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransferData transferData {
            get {
                return this.transferDataField;
            }
            set {
                this.transferDataField = value;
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
    public class TransferData {
        
        private string acceptNoField;
        
        private string acceptTypeField;
        
        private string amountField;
        
        private string amountTypeField;
        
        private string appointDayField;
        
        private string appointMonthField;
        
        private string conditionField;
        
        private string depositNoField;
        
        private string depositNumField;
        
        private string feeField;
        
        private string feeTitleField;
        
        private string msgField;
        
        private string statusField;
        
        private string taxInterest1Field;
        
        private string taxInterest2Field;
        
        private string taxInterest3Field;
        
        private string taxInterestTitle1Field;
        
        private string taxInterestTitle2Field;
        
        private string taxInterestTitle3Field;
        
        private string toAccountNoField;
        
        private string toAccountTypeField;
        
        private string toBankNameField;
        
        private string toBranchNameField;
        
        private string toNameField;
        
        private string toSamaFlagField;
        
        private string transferTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string acceptNo {
            get {
                return this.acceptNoField;
            }
            set {
                this.acceptNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string acceptType {
            get {
                return this.acceptTypeField;
            }
            set {
                this.acceptTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string amountType {
            get {
                return this.amountTypeField;
            }
            set {
                this.amountTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string appointDay {
            get {
                return this.appointDayField;
            }
            set {
                this.appointDayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string appointMonth {
            get {
                return this.appointMonthField;
            }
            set {
                this.appointMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string condition {
            get {
                return this.conditionField;
            }
            set {
                this.conditionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string depositNo {
            get {
                return this.depositNoField;
            }
            set {
                this.depositNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string depositNum {
            get {
                return this.depositNumField;
            }
            set {
                this.depositNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fee {
            get {
                return this.feeField;
            }
            set {
                this.feeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string feeTitle {
            get {
                return this.feeTitleField;
            }
            set {
                this.feeTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string msg {
            get {
                return this.msgField;
            }
            set {
                this.msgField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string taxInterest1 {
            get {
                return this.taxInterest1Field;
            }
            set {
                this.taxInterest1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string taxInterest2 {
            get {
                return this.taxInterest2Field;
            }
            set {
                this.taxInterest2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string taxInterest3 {
            get {
                return this.taxInterest3Field;
            }
            set {
                this.taxInterest3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string taxInterestTitle1 {
            get {
                return this.taxInterestTitle1Field;
            }
            set {
                this.taxInterestTitle1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string taxInterestTitle2 {
            get {
                return this.taxInterestTitle2Field;
            }
            set {
                this.taxInterestTitle2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string taxInterestTitle3 {
            get {
                return this.taxInterestTitle3Field;
            }
            set {
                this.taxInterestTitle3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toAccountNo {
            get {
                return this.toAccountNoField;
            }
            set {
                this.toAccountNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toAccountType {
            get {
                return this.toAccountTypeField;
            }
            set {
                this.toAccountTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toBankName {
            get {
                return this.toBankNameField;
            }
            set {
                this.toBankNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toBranchName {
            get {
                return this.toBranchNameField;
            }
            set {
                this.toBranchNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toName {
            get {
                return this.toNameField;
            }
            set {
                this.toNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toSamaFlag {
            get {
                return this.toSamaFlagField;
            }
            set {
                this.toSamaFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string transferType {
            get {
                return this.transferTypeField;
            }
            set {
                this.transferTypeField = value;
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
    public class TransferResultRequest {
        
        private BizCom1 bizCom1Field;
        
        private Com comField;
        
        private TransferResultInput transferResultInputField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransferResultInput transferResultInput {
            get {
                return this.transferResultInputField;
            }
            set {
                this.transferResultInputField = value;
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
    public class TransferResultInput {
        
        private string acceptNoField;
        
        private string accountNoField;
        
        private string pwdField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string acceptNo {
            get {
                return this.acceptNoField;
            }
            set {
                this.acceptNoField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.BrowsableAttribute(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
    public class TransferResultResponse {
        
        private BizCom1 bizCom1Field;
        
        private Com comField;
        
        private TransferResult transferResultField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TransferResult transferResult {
            get {
                return this.transferResultField;
            }
            set {
                this.transferResultField = value;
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
    public class TransferResult {
        
        private BizHeader1 bizHeader1Field;
        
        private string remarkField;
        
        private TransferData[] transferDataField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BizHeader1 bizHeader1 {
            get {
                return this.bizHeader1Field;
            }
            set {
                this.bizHeader1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("transferData", IsNullable=true)]
        public TransferData[] transferData {
            get {
                return this.transferDataField;
            }
            set {
                this.transferDataField = value;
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
    public class MultiTransferRequest {
        
        private BizCom1 bizCom1Field;
        
        private Com comField;
        
        private MultiTransferConfirmInput multiTransferConfirmInputField;
        
        private MultiTransferInput multiTransferInputField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MultiTransferConfirmInput multiTransferConfirmInput {
            get {
                return this.multiTransferConfirmInputField;
            }
            set {
                this.multiTransferConfirmInputField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MultiTransferInput multiTransferInput {
            get {
                return this.multiTransferInputField;
            }
            set {
                this.multiTransferInputField = value;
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
    public class MultiTransferInput {
        
        private string accountNoField;
        
        private string dataCdField;
        
        private string pwdField;
        
        private string requestNoField;
        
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
        public string dataCd {
            get {
                return this.dataCdField;
            }
            set {
                this.dataCdField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string requestNo {
            get {
                return this.requestNoField;
            }
            set {
                this.requestNoField = value;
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
    public class MultiTransferConfirmInput {
        
        private string approvalPwdField;
        
        private string intentionCdField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string approvalPwd {
            get {
                return this.approvalPwdField;
            }
            set {
                this.approvalPwdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string intentionCd {
            get {
                return this.intentionCdField;
            }
            set {
                this.intentionCdField = value;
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
    public class MultiTransferResponse {
        
        private BizCom1 bizCom1Field;
        
        private Com comField;
        
        private MultiTransfer multiTransferField;
        
        private MultiTransferConfirm multiTransferConfirmField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MultiTransfer multiTransfer {
            get {
                return this.multiTransferField;
            }
            set {
                this.multiTransferField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MultiTransferConfirm multiTransferConfirm {
            get {
                return this.multiTransferConfirmField;
            }
            set {
                this.multiTransferConfirmField = value;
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
    public class MultiTransfer {
        
        private BizHeader1 bizHeader1Field;
        
        private MultiTransferData multiTransferDataField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BizHeader1 bizHeader1 {
            get {
                return this.bizHeader1Field;
            }
            set {
                this.bizHeader1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MultiTransferData multiTransferData {
            get {
                return this.multiTransferDataField;
            }
            set {
                this.multiTransferDataField = value;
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
    public class MultiTransferData {
        
        private string acceptDayField;
        
        private string acceptMonthField;
        
        private string acceptTitleField;
        
        private string acceptYearField;
        
        private string appointDayField;
        
        private string appointMonthField;
        
        private string appointYearField;
        
        private string requestNoField;
        
        private string statusField;
        
        private string totalAmountField;
        
        private string totalNumField;
        
        private string transferTitleField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string acceptDay {
            get {
                return this.acceptDayField;
            }
            set {
                this.acceptDayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string acceptMonth {
            get {
                return this.acceptMonthField;
            }
            set {
                this.acceptMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string acceptTitle {
            get {
                return this.acceptTitleField;
            }
            set {
                this.acceptTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string acceptYear {
            get {
                return this.acceptYearField;
            }
            set {
                this.acceptYearField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string appointDay {
            get {
                return this.appointDayField;
            }
            set {
                this.appointDayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string appointMonth {
            get {
                return this.appointMonthField;
            }
            set {
                this.appointMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string appointYear {
            get {
                return this.appointYearField;
            }
            set {
                this.appointYearField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string requestNo {
            get {
                return this.requestNoField;
            }
            set {
                this.requestNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string totalAmount {
            get {
                return this.totalAmountField;
            }
            set {
                this.totalAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string totalNum {
            get {
                return this.totalNumField;
            }
            set {
                this.totalNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string transferTitle {
            get {
                return this.transferTitleField;
            }
            set {
                this.transferTitleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.BrowsableAttribute(false)]
    public class balanceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal balanceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public BalanceResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((BalanceResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.BrowsableAttribute(false)]
    public class detailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal detailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public DetailsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DetailsResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.BrowsableAttribute(false)]
    public class transferCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal transferCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public TransferResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TransferResponse)(this.results[0]));
            }
        }
    }
}
