/*
 * Exposes one object, through a class interface of type None, that drives a set of remote
 * operations and their shared properties. The constructor boots the instance and fills a
 * properties object, which a properties filter wraps for the public getters and setters. Each
 * operation either builds a client API object over those properties or, for some methods, an
 * adapter that invokes the same-named method on a lazily created CAConnectAPI. It then runs that
 * object through a ClientApiController, passing its arguments as an object array. Failures are
 * logged, wrapped in ServiceFailureException and rethrown, and a fixed result code is written into
 * the properties or, for the Z methods, into the passed buffer. Close runs only when no controller
 * is executing; it cancels open center work and shuts the pieces down, after which every operation
 * throws ObjectClosedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections;
using System.Reflection;
using System.Linq;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.ClientApi;
using Garvavan.Evvero.EBConnect.Notification;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// EBConnectAPIƒNƒ‰ƒX
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class EBConnectAPI : IEBConnectAPI
    {
        /// <summary>
        /// EBConnectƒIƒuƒWƒFƒNƒg‚Ìã‹K“o˜^¦³ƒLƒƒƒXƒgŒˆs‰Â”Û”»’fˆ—–¼A
        /// </summary>
        private const string ACTIVATION_NAME = "GARVAVAN_EVVERO_EBCONNECT";

        /// <summary>
        /// EBConnectƒvƒƒpƒeƒBOBJECT
        /// </summary>
        private Common.Properties properties;

        /// <summary>
        /// EBConnectAPIƒvƒƒpƒeƒBƒtƒBƒ‹ƒ^
        /// </summary>
        private EBConnectPropertiesFilter propsFilter;

        /// <summary>
        /// ‹N“®î•ñOBJECT
        /// </summary>
        private ActivationInfo activationInfo;

        /// <summary>
        /// CAConnectAPIOBJECT
        /// </summary>
        private CAConnectAPI caConnect;

        /// <summary>
        /// CAConnectAPIƒvƒƒpƒeƒBƒuƒŠƒbƒWOBJECT
        /// </summary>
        private SharedPropertiesBridge sharedPropsBridge;

        /// <summary>
        /// close“ÇI[v
        /// </summary>
        private bool isClosed = false;

        /// <summary>
        /// ƒƒbƒNOBJECT‚pİ’è¦ƒLƒƒƒXƒgŒˆs‰Â”Û”»’fˆ—j
        /// </summary>
        private static object lockObject = new object();


        /// <summary>
        /// An explicit static constructor, even an empty one, makes the runtime run the static
        /// field initializers exactly when the type is first used. As a result, lockObject exists
        /// before any instance can lock on it.
        /// </summary>
        static EBConnectAPI()
        {
        }


        /// <summary>
        /// EBConnectAPIƒRƒ“ƒXƒgƒ‰ƒNƒ^B
        /// EBConnectAPIƒIƒuƒWƒFƒNƒg‚ğƒCƒ“ƒXƒ^ƒ“ƒX‰»‚·‚éêŠ‡ƒRƒ“ƒXƒgƒ‰ƒNƒ^‚Ìˆ—‚ğÀs‚·‚éB
        /// </summary>
        public EBConnectAPI()
        {
            // Any exception escaping this block leaves no usable instance, so callers never get an
            // object whose propsFilter is null.
            try
            {
                // ‰Šú‰»
                EBConnectInitializer bootStrapper = new EBConnectInitializer();
                // The same activationInfo instance is later handed to ActivationManager.Exit in
                // Close, so it has to live for the whole lifetime of this object.
                activationInfo = new ActivationInfo(ACTIVATION_NAME);
                properties = new Garvavan.Evvero.EBConnect.Common.Properties();
                // Initialize receives both objects after they are created, so activationInfo and
                // properties must be assigned before this call; reordering these lines would pass
                // nulls.
                bootStrapper.Initialize(activationInfo, properties);
                // The filter is built only after Initialize has filled properties, and it wraps
                // that same object. The getters and setters below and the operations therefore
                // work over one shared properties instance.
                propsFilter = new EBConnectPropertiesFilter(properties);
            }
            catch (BootFailureException e)
            {
                // A boot failure raised inside initialization reaches the caller with its own type
                // rather than being wrapped a second time.
                throw e;
            }
            catch (Exception e)
            {
                // Every other failure during construction is converted to BootFailureException, so
                // callers creating the object only need to handle that one type.
                throw new BootFailureException(e);
            }
        }


        #region ƒvƒƒpƒeƒBiEBConnectAPIOBJECT‚ÌAPI‚ªg—p‚·‚éƒvƒƒpƒeƒBj
        /// <summary>
        /// ì¬”N—ï•¶š—ñiyyyyMMddHHmmssjweb—p
        /// </summary>
        public string Created
        {
            // Every property in this region is a pass-through to propsFilter with no logic of its
            // own. Values appear here as the filter exposes them from the shared properties object
            // that operations also use.
            get { return propsFilter.Created; }
        }

        /// <summary>
        /// ‰Ò“®ó‘ÔÚÚ
        /// </summary>
        public Int16 Online
        {
            get { return propsFilter.Online; }
        }

        /// <summary>
        /// ³í‚·‚é¨ORˆÙí‚·‚é¨ƒTƒ“ƒvƒ‹ü
        /// </summary>
        public string ResultCode
        {
            get { return propsFilter.ResultCode; }
        }

        /// <summary>
        /// ³í:³í I—¹,ˆÙí:ƒGƒ‰[AWFƒƒbƒZ[ƒW,ƒƒbƒZ[ƒW–³‚µ:ƒƒbƒZ[ƒWî•ñ–³‚µ
        /// </summary>
        public string ResultMessage
        {
            get { return propsFilter.ResultMessage; }
        }

        /// <summary>
        /// óM‚·‚éEBŒ_–±î•ñ‚Ì‹®¦’PˆÊŒÂ”ü‚MO–{ˆÈ“à
        /// </summary>
        public Int16 ReceivedRecord
        {
            get { return propsFilter.ReceivedRecord; }
        }

        /// <summary>
        /// ‘¥‚a‘¢‚Ñ‚İ‚ş‚Ê‚ø‚¬ƒo[ƒWƒ‡ƒ“
        /// </summary>
        public string ServerVersion
        {
            get { return propsFilter.ServerVersion; }
        }

        /// <summary>
        /// ì‚è•Ö¦3‚Wi‚C‚°j‚C‚e‚dw‚`‚Jo‚k‚k‚A‚O_‚wi‰üs‚¶…‚è•Ö: ‰üs‚R‚TA‚g‚`‚a: ‚g‚`‚a‚R‚w j
        /// </summary>
        public Int16 ItemDelimitter
        {
            get { return propsFilter.ItemDelimitter; }

            // Setters hand the value straight to the filter; any range or format checking happens
            // there, not in this class.
            set { propsFilter.ItemDelimitter = value; }
        }

        /// <summary>
        /// ‚Ğ‚¬‚Ï—p‚”‚£‚’|‚•‰iw‚`’i‚g‚g‚J‚Š@‚w‚”‚ñ@‚a‚\@‚””‚’i‚¨‚’i‚Š@‚Ï
        /// </summary>
        public Int16 DoubleQuotation
        {
            get { return propsFilter.DoubleQuotation; }

            set { propsFilter.DoubleQuotation = value; }
        }

        /// <summary>
        /// ‚Ğ‚§‚’ƒ^ƒCƒgƒ‹:ƒe[ƒuƒ‹ì¬Às‚×‚«
        /// </summary>
        public Int16 ItemTitle
        {
            get { return propsFilter.ItemTitle; }

            set { propsFilter.ItemTitle = value; }
        }

        /// <summary>
        /// ‚Ğ‚§‚’‘®«ic:ƒLƒƒƒ‰ƒNƒ^‚wx:‚e‚k‚`‚S
        /// </summary>
        public Int16 ItemAttribute
        {
            get { return propsFilter.ItemAttribute; }

            set { propsFilter.ItemAttribute = value; }
        }

        /// <summary>
        /// ‚Ğ‚§‚’‚PÚˆÈ~‚ÌƒŒƒLƒXƒg‚ä‚”‚•‚¥iè”h‚b‚c‚D‚§‚’‚PAGet-Items•s‚w—v j
        /// </summary>
        public Int16 ItemLength
        {
            get { return propsFilter.ItemLength; }

            set { propsFilter.ItemLength = value; }
        }

        /// <summary>
        /// ƒNƒ‰ƒCƒAƒ“ƒgƒo[ƒWƒ‡ƒ“ d:v1.0.1.0x:Step0
        /// </summary>
        public string ClientVersion
        {
            get { return propsFilter.ClientVersion; }

            set { propsFilter.ClientVersion = value; }
        }

        /// <summary>
        /// ’[––ƒ^ƒCƒvix:ƒnƒCƒ}ƒCƒ^pCZp‚\Z‚\‚T‚lA‚WDŒw‚Ó‚D‚X«‚”Ÿ‚`‚X y@z@^zz zz Ÿ@@@  z  zAƒnƒCƒ}ƒCƒ^À‚z‚z‚‚r MZ907  zz xz‚Ô‚D‚•‚`‚ñ‚i\ƒƒ‚Ô‚D‚`‚Ô‚•‚”‚—‚ñ‚D‚ 
        /// </summary>
        public string TermType
        {
            get { return propsFilter.TermType; }

            set { propsFilter.TermType = value; }
        }

        // ƒvƒƒpƒeƒBˆ—ƒƒ\ƒbƒhƒŒƒxƒ‹                                                                                                          
        /// <summary>
        /// ŠÂ‹«"DEMO"·'CLIENT“™
        /// </summary>
        public string Mode
        {
            get { return propsFilter.Mode; }
        }

        /// <summary>
        /// –¼GƒLƒƒƒ‰ƒNƒ^‚nF‚TP‚U z  z z zz Ÿ‚Ô‚`‚†‚‚†‚    @ 4 
        /// </summary>
        public string BankCode
        {
            get { return propsFilter.BankCode; }
            // BankCode, like the other read-write string properties, is stored through the filter
            // before an operation runs, so it must be set before calling the operation that needs
            // it.
            set { propsFilter.BankCode = value; }
        }

        /// <summary>
        /// x“X•úA‚‚”‚Z‚j_@‚O‚O‚‚    
        /// </summary>
        public string BranchCode
        {
            set { propsFilter.BranchCode = value; }
            get { return propsFilter.BranchCode; }
        }

        /// <summary>
        /// •¨u‘¢‚`‘¢ =夔¢¼ÚÔi‚£‚“‚’|‚Ï‚‚Ğ‚’|‚q‚u‚³œŠEÚÚAÀ‚q‚u‚³œÚ¡@‚â‚Š‚ñ‚˜j
        /// </summary>
        public string AccountNo
        {
            set { propsFilter.AccountNo = value; }
            get { return propsFilter.AccountNo; }
        }

        /// <summary>
        /// Û‚£‚o‚•‚–‚œ‚š“‡L†¥®ÚÔi‚´‚Ï‚“‚‘‚˜‚J‚‚J‚‚ì‚Š‚┘@@@ –^‚T^š”‚âìš ì 
        ///   ‚—ó@^@oš 
        ///j
        /// </summary>
        public string CustomerNo
        {
            get { return propsFilter.CustomerNo; }

            set { propsFilter.CustomerNo = value; }
        }

        /// <summary>
        /// Û‚£‚o‚•‚–‚œ‚š “‡L†¥® (‚”‚Œ‚ì‚¤other:ÚÔ)
        /// </summary>
        public string Password
        {
            // This property is write-only: there is no getter, so the value can be given to the
            // filter but cannot be read back through this class.
            set { propsFilter.Password = value; }
        }

        /// <summary>
        /// ‚r‚e‚a (other:ÚÔ) i‚³‚œ‚™Ï‚¶‚—‚q‚‚q‚‚ê‚‚‚îj
        /// </summary>
        public string ServiceCode
        {
            get { return propsFilter.ServiceCode; }

            set { propsFilter.ServiceCode = value; }
        }

        /// <summary>
        /// “X–¼(‚i‚ê‚£‚—‘‚™` ‚š‚˜“X)
        /// </summary>
        public string BankName
        {
            get { return propsFilter.BankName; }
        }

        /// <summary>
        /// ’rƒBƒX–¼(‚i‚ê‚£‚´‚š‚š @ ‚´‚Ï‚“@ ‚q‚·‘b —p‘b‚\‚\‚T‚l) siHTo‚”Ÿ‚uˆø—ü—p–¼@ 
        /// </summary>
        public string BankServiceName
        {
            get { return propsFilter.BankServiceName; }
        }

        /// <summary>
        /// Œ—÷‚W‚u‚Oi0F‚P‚Ow1F‚Qw2F‚Qx‚Qw‚·^3F–^‚T^‚Zm4F‚š‡c 
        /// </summary>
        public Int16 NoType
        {
            get { return propsFilter.NoType; }
        }

        /// <summary>
        /// ‚R‚C:C‚P‚P:‚W‚u‡˜c‚—‚\‚I—¹“d•¶š—ñ‚r‚C:C@@‚Ôc‚˜‚—‚è‚›‚D{
        /// </summary>
        public string EndingMessage
        {
            get { return propsFilter.EndingMessage; }
        }

        /// <summary>
        /// ‚R‚C:‚P‚P:‚W‚v‹S‚X‚t‚sI—¹“dˆöˆ—…“Ô•p{
        /// </summary>
        public string EndingReasonCode
        {
            get { return propsFilter.EndingReasonCode; }
        }

        /// <summary>
        /// ‚`‚j:ƒtƒ@ƒCƒ‹“]‘—ó‹µ
        /// </summary>
        public Int16 FileDLStatus
        {
            get { return propsFilter.FileDLStatus; }
        }

        /// <summary>
        /// ZºƒŒ‚@‚“‚’‚“‚’‚—ZK‚—‚\„b‚\Ûóü
        /// </summary>
        public string TransactionDate
        {
            get { return propsFilter.TransactionDate; }
        }

        /// <summary>
        /// ‚O‚e:ƒuƒƒbƒN•ŞÔ@^‰E‚™‚™_‚—‚‰‚Õ‚I•úƒRƒ“ƒeƒ“ƒc‰–ØŠÊ•Ê‚f•ä
        /// </summary>
        public string ContentCode
        {
            set
            {
                propsFilter.ContentCode = value;
            }
            get { return propsFilter.ContentCode; }
        }

        /// <summary>
        /// ‚w‚”’‚’|ŠÀ“]‘—ï•ª—ş|ŒÂ”’Îº‚¤|‚l‚u‚m‚mFƒ}ƒ‹ƒ`‘—‹à‚Í‚‚h‚uƒtƒ@ƒOi1:•¡”•ª A4 i•s¡­ƒR‚Ù‚D‚j)
        /// </summary>
        public Int16 MultiTransferNoType
        {
            get { return propsFilter.MultiTransferNoType; }
        }

        /// <summary>
        /// «–¾‚î@ƒTƒCƒli‚ÈEECƒR‚r _ ‚˜‰Õ‚j®‚㉹ŠK›‚¾™¼I
        /// </summary>
        public string ConsignorNo
        {
            get { return propsFilter.ConsignorNo; }

            set { propsFilter.ConsignorNo = value; }
        }
                                                        
        /// <summary>
        /// ‹Æ–±ƒR[ƒhi‚r‚e‚wü‚`‚p‚s first defineliƒ‹ƒ@^‚…‚©‰BŠ”‚¼l^ûÈŒ³Ø‚·grbw` defineli“]»« rbw TRANSFER_CLIENT_CODEj
        /// </summary>
        public string TransferClientCode
        {
            get { return propsFilter.TransferClientCode; }

            set { propsFilter.TransferClientCode = value; }
        }

        /// <summary>
        /// ‚O‚O‚Pƒ‚[ƒhH‚ƒKƒCƒ_ƒ“ƒXƒƒbƒZ[ƒW‚P
        /// </summary>
        public string Guidance1
        {
            get { return propsFilter.Guidance1; }
        }

        /// <summary>
        /// Read-only and without a setter, like Guidance1; its value comes only from the filter.
        /// </summary>
        public string Guidance2
        {
            get { return propsFilter.Guidance2; }
        }

        /// <summary>
        /// •ÂÚ»ø—–^3‚‚’‚˜0«²–X“èˆóì¬–‚’‚“‚‘#AccountChange” AÀl[‚¤e[û–‚ƒi‚³œ“‚’‚“‚‘ŠãŒ—‚»°±ˆó.CCO‚q‚s‚v j
        /// </summary>
        public string AccountChange
        {
            get { return propsFilter.AccountChange; }
        }

        /// <summary>
        /// ‚±‚³9“X—"task‚³z‚–‚“‚‘@ş-¼Ü·—p‚XŒ³V‚’‚’[‘—p 
        /// </summary>
        public string ToAccountChange
        {
            get { return propsFilter.ToAccountChange; }
        }

        /// <summary>
        /// ‚`•ÏNO@S‚§‚‚“‚…‚¤‚¢‚˜•ÏNO 
        /// </summary>
        public string AccessPointNo
        {
            get { return propsFilter.AccessPointNo; }

            set { propsFilter.AccessPointNo = value; }
        }

        /// <summary>
        /// ‚h“`‚s–›r`‚d–ò‚”’¼ [Ÿ‚³ÅQ‚áª‚N½µ ¯¿y_’áËY –Z Ï¢Š‚IŒö‰J—pƒƒbƒZ[ƒW 
        /// </summary>
        public string PRMessage
        {
            get { return propsFilter.PRMessage; }
        }

        /// <summary>
        /// ^Y¼I**ì¬¿ü¾‚`ˆ—‰ñ“š*
        /// </summary>
        public Int16 AnserTransactionStatus
        {
            get { return propsFilter.AnserTransactionStatus; }

            set { propsFilter.AnserTransactionStatus = value; }
        }

        /// <summary>
        /// ‚q…vˆ—”F²     ‚q‚•‚”mı´òy¨^<<`š³è `š@ ‚à’J^³è¬ŸÖŸD—  y¾
        /// </summary>
        public byte[] TrAuth2dCode
        {
            // The only byte-array property, and it has no setter, so callers can read it but
            // cannot assign it through this class.
            get { return propsFilter.TrAuth2dCode; }
        }

        #endregion ƒvƒƒpƒeƒB

        /// <summary>
        /// [ŠÔ]æˆø”‚È‚µ
        /// </summary>
        /// <exception cref="ParameterException">ŠOÃŒ´©</exception>
        /// <exception cref="ProtocolException">EBCÊM“™</exception>
        /// <exception cref="EBCException">‚±‚Ÿ‚˜“X@^@ºÚlëı ì¨»çÄ‡¿É­€èœ” ¦ÀF @ş‰ñ“š ğÜ‰ñ“š$</exception>
        /// <exception cref="ServiceFailureException">EBCNEBCî•ñÌ§²Ù‚ÉƒGƒ‰[™</exception>
        /// <exception cref="ObjectClosedException">‹â“Iƒ‰ƒCƒuƒ‰ƒŠŠÈ‚!</exception>
        /// <exception cref="ThreadAbortException">Thread­€“c×·</exception>
        /// <exception cref="Exception">ƒ‰ƒCƒuƒ‰ƒŠ—Ş</exception>
        public void Execute([System.Runtime.InteropServices.Optional] object filePath, [System.Runtime.InteropServices.Optional] object param01, [System.Runtime.InteropServices.Optional] object param02, [System.Runtime.InteropServices.Optional] object param03, [System.Runtime.InteropServices.Optional] object param04, [System.Runtime.InteropServices.Optional] object param05, [System.Runtime.InteropServices.Optional] object param06, [System.Runtime.InteropServices.Optional] object param07, [System.Runtime.InteropServices.Optional] object param08, [System.Runtime.InteropServices.Optional] object param09, [System.Runtime.InteropServices.Optional] object param10, [System.Runtime.InteropServices.Optional] object param11, [System.Runtime.InteropServices.Optional] object param12, [System.Runtime.InteropServices.Optional] object param13, [System.Runtime.InteropServices.Optional] object param14, [System.Runtime.InteropServices.Optional] object param15, [System.Runtime.InteropServices.Optional] object param16, [System.Runtime.InteropServices.Optional] object param17, [System.Runtime.InteropServices.Optional] object param18, [System.Runtime.InteropServices.Optional] object param19, [System.Runtime.InteropServices.Optional] object param20, [System.Runtime.InteropServices.Optional] object param21, [System.Runtime.InteropServices.Optional] object param22, [System.Runtime.InteropServices.Optional] object param23, [System.Runtime.InteropServices.Optional] object param24, [System.Runtime.InteropServices.Optional] object param25, [System.Runtime.InteropServices.Optional] object param26, [System.Runtime.InteropServices.Optional] object param27, [System.Runtime.InteropServices.Optional] object param28, [System.Runtime.InteropServices.Optional] object param29, [System.Runtime.InteropServices.Optional] object param30, [System.Runtime.InteropServices.Optional] object param31, [System.Runtime.InteropServices.Optional] object param32, [System.Runtime.InteropServices.Optional] object param33, [System.Runtime.InteropServices.Optional] object param34, [System.Runtime.InteropServices.Optional] object param35, [System.Runtime.InteropServices.Optional] object param36, [System.Runtime.InteropServices.Optional] object param37, [System.Runtime.InteropServices.Optional] object param38, [System.Runtime.InteropServices.Optional] object param39, [System.Runtime.InteropServices.Optional] object param40, [System.Runtime.InteropServices.Optional] object param41, [System.Runtime.InteropServices.Optional] object param42, [System.Runtime.InteropServices.Optional] object param43, [System.Runtime.InteropServices.Optional] object param44, [System.Runtime.InteropServices.Optional] object param45, [System.Runtime.InteropServices.Optional] object param46, [System.Runtime.InteropServices.Optional] object param47, [System.Runtime.InteropServices.Optional] object param48, [System.Runtime.InteropServices.Optional] object param49, [System.Runtime.InteropServices.Optional] object param50, [System.Runtime.InteropServices.Optional] object param51, [System.Runtime.InteropServices.Optional] object param52, [System.Runtime.InteropServices.Optional] object param53, [System.Runtime.InteropServices.Optional] object param54, [System.Runtime.InteropServices.Optional] object param55, [System.Runtime.InteropServices.Optional] object param56, [System.Runtime.InteropServices.Optional] object param57, [System.Runtime.InteropServices.Optional] object param58, [System.Runtime.InteropServices.Optional] object param59, [System.Runtime.InteropServices.Optional] object param60, [System.Runtime.InteropServices.Optional] object param61, [System.Runtime.InteropServices.Optional] object param62, [System.Runtime.InteropServices.Optional] object param63, [System.Runtime.InteropServices.Optional] object param64, [System.Runtime.InteropServices.Optional] object param65, [System.Runtime.InteropServices.Optional] object param66, [System.Runtime.InteropServices.Optional] object param67, [System.Runtime.InteropServices.Optional] object param68, [System.Runtime.InteropServices.Optional] object param69, [System.Runtime.InteropServices.Optional] object param70, [System.Runtime.InteropServices.Optional] object param71, [System.Runtime.InteropServices.Optional] object param72, [System.Runtime.InteropServices.Optional] object param73, [System.Runtime.InteropServices.Optional] object param74, [System.Runtime.InteropServices.Optional] object param75, [System.Runtime.InteropServices.Optional] object param76, [System.Runtime.InteropServices.Optional] object param77, [System.Runtime.InteropServices.Optional] object param78, [System.Runtime.InteropServices.Optional] object param79, [System.Runtime.InteropServices.Optional] object param80, [System.Runtime.InteropServices.Optional] object param81, [System.Runtime.InteropServices.Optional] object param82, [System.Runtime.InteropServices.Optional] object param83, [System.Runtime.InteropServices.Optional] object param84, [System.Runtime.InteropServices.Optional] object param85, [System.Runtime.InteropServices.Optional] object param86, [System.Runtime.InteropServices.Optional] object param87, [System.Runtime.InteropServices.Optional] object param88, [System.Runtime.InteropServices.Optional] object param89, [System.Runtime.InteropServices.Optional] object param90, [System.Runtime.InteropServices.Optional] object param91, [System.Runtime.InteropServices.Optional] object param92, [System.Runtime.InteropServices.Optional] object param93, [System.Runtime.InteropServices.Optional] object param94, [System.Runtime.InteropServices.Optional] object param95, [System.Runtime.InteropServices.Optional] object param96, [System.Runtime.InteropServices.Optional] object param97, [System.Runtime.InteropServices.Optional] object param98, [System.Runtime.InteropServices.Optional] object param99)
        {
            // Every public operation follows the same shape: check the closed state, build a
            // controller, call Exec, and route any failure through HandleOtherException before
            // rethrowing.
            try
            {
                // A new Execute object and a new controller are made on every call. Nothing from a
                // previous call is reused except the shared properties object.
                ClientApiController controller = this.CreateClientApiController(new Execute(properties));
                // The array always has 100 slots, filePath first and then param01 to param99 in
                // order. An omitted argument still occupies its slot, so the receiver identifies
                // arguments by position, not by count.
                controller.Exec(new object[] { filePath, param01, param02, param03, param04, param05, param06, param07, param08, param09, param10, param11, param12, param13, param14, param15, param16, param17, param18, param19, param20, param21, param22, param23, param24, param25, param26, param27, param28, param29, param30, param31, param32, param33, param34, param35, param36, param37, param38, param39, param40, param41, param42, param43, param44, param45, param46, param47, param48, param49, param50, param51, param52, param53, param54, param55, param56, param57, param58, param59, param60, param61, param62, param63, param64, param65, param66, param67, param68, param69, param70, param71, param72, param73, param74, param75, param76, param77, param78, param79, param80, param81, param82, param83, param84, param85, param86, param87, param88, param89, param90, param91, param92, param93, param94, param95, param96, param97, param98, param99 });
            }
            catch (Exception e)
            {
                // This inner try keeps a failure while wrapping or logging from replacing the
                // exception that is rethrown below.
                try
                {
                    // Because e is passed by ref, HandleOtherException first replaces it with a
                    // ServiceFailureException and then logs. The wrapper is therefore what gets
                    // rethrown, even if the logging step itself fails.
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                // The caller receives the ServiceFailureException wrapper, with the original
                // failure as the exception it wraps.
                throw e;
            }
        }

        /// <summary>
        /// íü
        /// </summary>
        public void Cancel()
        {
            try
            {
                // Cancel goes through the same closed-state check as every other operation, so it
                // cannot be used after a successful Close.
                ClientApiController controller = this.CreateClientApiController(new Cancel(properties));
                // Cancel takes no arguments, so an empty array is passed rather than null.
                controller.Exec(new object[0]);
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// ‹Ê
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">ŠOÃŒ´©</exception>
        /// <exception cref="ProtocolException">EBCÊM“™</exception>
        /// <exception cref="EBCException">‚±‚Ÿ‚˜“X@^@ºÚlëı ì¨»çÄ‡¿É­€èœ” ¦ÀF @ş‰ñ“š ğÜ‰ñ“š$</exception>
        /// <exception cref="ServiceFailureException">EBCNEBCî•ñÌ§²Ù‚ÉƒGƒ‰[™</exception>
        /// <exception cref="ObjectClosedException">‹â“Iƒ‰ƒCƒuƒ‰ƒŠŠÈ‚!</exception>
        /// <exception cref="ThreadAbortException">Thread­€“c×·</exception>
        public void Confirm([System.Runtime.InteropServices.Optional] object filePath, [System.Runtime.InteropServices.Optional] object choicesNo, [System.Runtime.InteropServices.Optional] object inputData1, [System.Runtime.InteropServices.Optional] object inputData2, [System.Runtime.InteropServices.Optional] object inputData3)
        {
            try
            {
                // Confirm uses its own client API class over the shared properties, so any values
                // set on this object before the call are visible to it.
                ClientApiController controller = this.CreateClientApiController(new Confirm(properties));
                // Five slots are passed in the declared order: filePath, choicesNo, inputData1,
                // inputData2, inputData3.
                controller.Exec(new object[] { filePath, choicesNo, inputData1, inputData2, inputData3 });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// ²½Ş°À½¾²±¨
        /// </summary>
        public void Claim([System.Runtime.InteropServices.Optional] object filePath)
        {
            try
            {
                // Claim, CheckPointClear, GetServiceList, GetInputItemList, GetMenuInfo,
                // GetCheckPointList and GetBankList differ only in the client API class they
                // build. Each passes a one-element array holding filePath.
                ClientApiController controller = this.CreateClientApiController(new Claim(properties));
                // Even when filePath is omitted, the array still has exactly one element.
                controller.Exec(new object[] { filePath });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// ¯¸¿ï°²İÄŞƒNƒŠƒA
        /// </summary>
        public void CheckPointClear([System.Runtime.InteropServices.Optional] object filePath)
        {
            try
            {
                // A CheckPointClear object is built per call; the controller decides what filePath
                // means for it.
                ClientApiController controller = this.CreateClientApiController(new CheckPointClear(properties));
                controller.Exec(new object[] { filePath });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// »°Ó½º×½Äƒ
        /// </summary>
        public void GetServiceList([System.Runtime.InteropServices.Optional] object filePath)
        {
            try
            {
                // Results of this operation are read back through the properties above once the
                // call returns without an exception.
                ClientApiController controller = this.CreateClientApiController(new GetServiceList(properties));
                controller.Exec(new object[] { filePath });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// Ûº³İİÓ¯¼ÉÝ½¸×½Äƒ
        /// </summary>
        public void GetInputItemList([System.Runtime.InteropServices.Optional] object filePath)
        {
            try
            {
                // The same one-argument pattern as GetServiceList, with a different client API
                // class.
                ClientApiController controller = this.CreateClientApiController(new GetInputItemList(properties));
                controller.Exec(new object[] { filePath });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// ±¸¾³×½³Ù­³±³İÄî•ñ
        /// </summary>
        public void GetAccessPointInfo([System.Runtime.InteropServices.Optional] object filePath1, [System.Runtime.InteropServices.Optional] object filePath2, [System.Runtime.InteropServices.Optional] object filePath3, [System.Runtime.InteropServices.Optional] object filePath4, [System.Runtime.InteropServices.Optional] object filePath5, [System.Runtime.InteropServices.Optional] object filePath6, [System.Runtime.InteropServices.Optional] object filePath7, [System.Runtime.InteropServices.Optional] object filePath8)
        {
            try
            {
                // GetAccessPointInfo is the only filePath-based operation that takes several
                // paths.
                ClientApiController controller = this.CreateClientApiController(new GetAccessPointInfo(properties));
                // All eight paths are packed in order, filePath1 through filePath8, so an omitted
                // middle path still keeps the later ones in their positions.
                controller.Exec(new object[] { filePath1, filePath2, filePath3, filePath4, filePath5, filePath6, filePath7, filePath8 });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// ÒÝÆÞî•ñI“¾
        /// </summary>
        public void GetMenuInfo([System.Runtime.InteropServices.Optional] object filePath)
        {
            try
            {
                // One-argument pattern; only the client API class changes.
                ClientApiController controller = this.CreateClientApiController(new GetMenuInfo(properties));
                controller.Exec(new object[] { filePath });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// ¯¸¿ï°²î•ñi“¾
        /// </summary>
        public void GetCheckPointList([System.Runtime.InteropServices.Optional] object filePath)
        {
            try
            {
                // One-argument pattern; only the client API class changes.
                ClientApiController controller = this.CreateClientApiController(new GetCheckPointList(properties));
                controller.Exec(new object[] { filePath });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// ÒÚ³ÞØÝÓ¼Þ2¸’ÃÞÝŒÄ‚Ño‚µiZ‚aŒİŠŠ·j
        /// </summary>
        public int ExecuteZ(ref byte[] tcb)
        {
            // rc holds the status returned by Exec. Since the catch block always rethrows, a value
            // is returned only when Exec succeeds.
            int rc = 3;
            try
            {
                // The Z methods use the same controller path as the others, including the
                // ObjectClosedException check, but their failure handling differs.
                ClientApiController controller = this.CreateClientApiController(new ExecuteZ(properties));
                // The tcb reference is passed inside the array, and Exec's result is unboxed with
                // a direct cast. Exec must therefore return a boxed int, or the cast itself throws
                // InvalidCastException, which is then handled like any other failure.
                rc = (int)controller.Exec(new object[] { tcb });
            }
            catch (Exception e)
            {
                // “à•”ƒ^ƒCƒ~ƒ“ƒOƒGƒ‰[‚Ìˆ—
                try
                {
                    // This is the same wrapping as HandleOtherException, done inline so the result
                    // can be written into the caller's buffer instead of into properties.
                    e = new ServiceFailureException(e);
                    // The failure is logged before the buffer is touched, so even if building
                    // TcbData fails the error is already recorded.
                    LoggingService.ErrorLog(e);

                    // The result values below are set on a TcbData built from tcb rather than on
                    // properties.External.
                    TcbData outTcbData = new TcbData(tcb);
                    // These are fixed result values written on any failure. ConfirmZ writes the
                    // same six values, so both methods report failures identically.
                    outTcbData.SetResultValues("0", "50", "19", "00000000", "00000", "99");

                    //outTcbData.ResultCd ‚Í“à•”—p‚ÌŠ®“¹ƒ[ƒAƒŠƒGƒ‰[,ŠÈˆÕZ‚aŒİŠŠ·‚ÍZW0003ART@‚É‚·‚é@zEBCAMessage‚È‚µ[ƒbDAPDUŒÄ‚Ño‚µ‚¾‚ÄÓ¼®İO³ÛÅ
                    outTcbData.ResultCd = "14000999";
                    // The message is cleared while ResultCd is set to the same code that
                    // HandleOtherException writes, so callers see a code with no text.
                    outTcbData.ResultMessage = null;
                }
                catch
                {
                }

                // The wrapped exception is rethrown, so rc is not returned on failure.
                throw e;
            }
            // Reached only after a successful Exec, so rc is whatever that call returned.
            return rc;
        }

        /// <summary>
        /// ¯¸¿ï°²·ÂÞΔޫÀ°¼Þ¬Ş³
        /// </summary>
        public void CheckPointZ([System.Runtime.InteropServices.Optional] object control, [System.Runtime.InteropServices.Optional] object centerCd, [System.Runtime.InteropServices.Optional] object filePath)
        {
            try
            {
                // CheckPointZ, despite its name, uses the ordinary HandleOtherException path
                // rather than writing into a buffer.
                ClientApiController controller = this.CreateClientApiController(new CheckPointZ(properties));
                // Three slots in declared order: control, centerCd, filePath.
                controller.Exec(new object[] { control, centerCd, filePath });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// URI¶¬EŠÇ—æ“¾
        /// </summary>
        public void ManageURI([System.Runtime.InteropServices.Optional] object control, [System.Runtime.InteropServices.Optional] object filePath, [System.Runtime.InteropServices.Optional] object accessMethod)
        {
            try
            {
                // This overload is given the current method rather than a client API object. The
                // call is then forwarded to the CAConnectAPI method with the same name, here
                // ManageURI.
                ClientApiController controller
                    = this.CreateClientApiController(MethodBase.GetCurrentMethod());
                // The array is handed on to the reflected CAConnectAPI method through the adapter,
                // so its order must match that method's parameters.
                controller.Exec(new object[] { control, filePath, accessMethod });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// Œû‚Êİèæ“¾EŠÇ—i‚a‚xˆÈŠOj
        /// </summary>
        public void ManageClientCert([System.Runtime.InteropServices.Optional] object control, [System.Runtime.InteropServices.Optional] object filePath1, [System.Runtime.InteropServices.Optional] object filePath2, [System.Runtime.InteropServices.Optional] object certSerialNo1, [System.Runtime.InteropServices.Optional] object certSerialNo2, [System.Runtime.InteropServices.Optional] object certSerialNo3)
        {
            try
            {
                // Forwarded by name to CAConnectAPI. Renaming this method would make the
                // reflection lookup find a different method or none.
                ClientApiController controller
                    = this.CreateClientApiController(MethodBase.GetCurrentMethod());
                // Six slots in declared order: the control value, two file paths and three
                // certificate serial numbers.
                controller.Exec(new object[] { control, filePath1, filePath2, certSerialNo1, certSerialNo2, certSerialNo3 });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// Œû‚êæ“¾i‚a‚xj
        /// </summary>
        public void GetClientCert([System.Runtime.InteropServices.Optional] object requestCd, [System.Runtime.InteropServices.Optional] object nickname, [System.Runtime.InteropServices.Optional] object companyId, [System.Runtime.InteropServices.Optional] object certId, [System.Runtime.InteropServices.Optional] object certPass, [System.Runtime.InteropServices.Optional] object passPhrase, [System.Runtime.InteropServices.Optional] object certSerialNo, [System.Runtime.InteropServices.Optional] object filePath)
        {
            try
            {
                // Also forwarded by name; this is the first kind of call that may create caConnect
                // if no earlier forwarded call did.
                var controller = this.CreateClientApiController(MethodBase.GetCurrentMethod());
                // Eight slots in declared order, ending with filePath, matching the CAConnectAPI
                // method found by name.
                controller.Exec(new object[] { requestCd, nickname, companyId, certId, certPass, passPhrase, certSerialNo, filePath });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// »°Ó½º“X•ÜŠÊ•Êæ“¾
        /// </summary>
        public void GetBankList([System.Runtime.InteropServices.Optional] object filePath)
        {
            try
            {
                // GetBankList uses its own client API class rather than forwarding, so it does not
                // create caConnect.
                var controller = this.CreateClientApiController(new GetBankList(properties));
                controller.Exec(new object[] { filePath });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// Òİ¯¼Û¼°ÄŞóM2¸’ÃÞÝŒÄ‚Ño‚µiZ‚aŒİŠŠ·j
        /// </summary>
        public int GetResultZ(ref byte[] grb)
        {
            // rc holds Exec's status. On failure the catch block always rethrows, so rc is
            // returned only on success.
            int rc = 3;
            try
            {
                // GetResultZ runs its own client API class through the same closed-state check as
                // the other operations.
                ClientApiController controller = this.CreateClientApiController(new GetResultZ(properties));
                // grb is passed by reference in the array, and the result must be a boxed int for
                // this cast to succeed.
                rc = (int)controller.Exec(new object[] { grb });
            }
            catch (Exception e)
            {
                // “à•”ƒ^ƒCƒ~ƒ“ƒOƒGƒ‰[‚Ìˆ—
                try
                {
                    // The same inline wrapping as in ExecuteZ, so failures are reported in the
                    // buffer rather than through HandleOtherException.
                    e = new ServiceFailureException(e);
                    LoggingService.ErrorLog(e);
                    // Failure values are set on a GrbData built from grb, not on
                    // properties.External.
                    GrbData outGrbData = new GrbData(grb);
                    // Unlike TcbData, the result code is passed as the last of seven values rather
                    // than assigned afterwards. It is the same code written by
                    // HandleOtherException.
                    outGrbData.SetResultValues("0", "00", "00", "00000000", "00000", "00", "14000999");
                }
                catch
                {
                }
                // The ServiceFailureException wrapper is rethrown after the buffer has been
                // filled, unless filling it failed.
                throw e;
            }
            // Reached only after a successful Exec.
            return rc;
        }

        /// <summary>
        /// Ûęİ‹À°¼Þ¬ŞÏÈÊÞ·2¸’ÃÞÝŒÄ‚Ño‚µiZ‚aŒİŠŠ·j
        /// </summary>
        public int ConfirmZ(ref byte[] tcb, [System.Runtime.InteropServices.Optional] object choicesNo, [System.Runtime.InteropServices.Optional] object trAuthNumber)
        {
            // rc holds Exec's status and is returned only when no exception occurs.
            int rc = 3;
            try
            {
                // ConfirmZ has its own client API class over the shared properties.
                ClientApiController controller = this.CreateClientApiController(new ConfirmZ(properties));
                // Three slots: the tcb reference, then choicesNo and trAuthNumber in declared
                // order.
                rc = (int)controller.Exec(new object[] { tcb, choicesNo, trAuthNumber });
            }
            catch (Exception e)
            {
                // “à•”ƒ^ƒCƒ~ƒ“ƒOƒGƒ‰[‚Ìˆ—
                try
                {
                    // Wrapping and logging come first, so the error is recorded even if filling
                    // the buffer throws.
                    e = new ServiceFailureException(e);
                    LoggingService.ErrorLog(e);

                    // The failure handling from here on matches ExecuteZ exactly, writing into a
                    // TcbData built from tcb.
                    TcbData outTcbData = new TcbData(tcb);
                    // These are the same six failure values as in ExecuteZ.
                    outTcbData.SetResultValues("0", "50", "19", "00000000", "00000", "99");

                    //outTcbData.ResultCd ‚Í“à•”—p‚ÌŠ®“¹ƒ[ƒAƒŠƒGƒ‰[,ŠÈˆÕZ‚aŒİŠŠ·‚ÍZW0003ART@‚É‚·‚é@zEBCAMessage‚È‚µ[ƒbDAPDUŒÄ‚Ño‚µ‚¾‚ÄÓ¼®İO³ÛÅ
                    outTcbData.ResultCd = "14000999";
                    // The message is cleared, while ResultCd carries the code shared with
                    // HandleOtherException.
                    outTcbData.ResultMessage = null;
                }
                catch
                {
                }
                // The wrapped exception is rethrown after the buffer update.
                throw e;
            }
            // Returned only when Exec succeeded.
            return rc;
        }

        /// <summary>
        /// ÄÞ×ÝÊÞ¾Ý²Ìİ—LŒø‰»
        /// </summary>
        public void ActivateToken([System.Runtime.InteropServices.Optional] object requestCd, [System.Runtime.InteropServices.Optional] object tokenSerialNumber, [System.Runtime.InteropServices.Optional] object tokenAuthCd, [System.Runtime.InteropServices.Optional] object authNumber)
        {
            try
            {
                // Forwarded by name to the CAConnectAPI method with the same name as this one.
                ClientApiController controller = this.CreateClientApiController(MethodBase.GetCurrentMethod());
                controller.Exec(new object[] { requestCd, tokenSerialNumber, tokenAuthCd, authNumber});
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// ÄÞ×ÝÊÞ¾Ý²Ìİ‹¤—L
        /// </summary>
        public void ShareToken([System.Runtime.InteropServices.Optional] object requestCd, [System.Runtime.InteropServices.Optional] object tokenSerialNumber, [System.Runtime.InteropServices.Optional] object authNumber)
        {
            try
            {
                // Forwarded by name; the three arguments must line up with that CAConnectAPI
                // method's parameters.
                ClientApiController controller = this.CreateClientApiController(MethodBase.GetCurrentMethod());
                controller.Exec(new object[] { requestCd, tokenSerialNumber, authNumber });
            }
            catch (Exception e)
            {
                try
                {
                    HandleOtherException(ref e);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// EBConnectAPI APIƒRƒ“ƒgƒ[ƒ‰[ì¬ˆ—
        /// </summary>
        /// <param name="clientApi">EBConnectAPIŒÄ’ñAPIOBJECT</param>
        /// <returns>EBConnectAPI APIƒRƒ“ƒgƒ[ƒ‰[</returns>
        private ClientApiController CreateClientApiController(BaseClientApi clientApi)
        {
            // lockObject is static, so this check is serialized with Close across all instances,
            // while isClosed itself is per instance. A Close in progress on any instance makes
            // this call wait until it finishes.
            lock (EBConnectAPI.lockObject)
            {
                // close’†–¢––
                if (isClosed)
                {
                    // Thrown inside the caller's try, so it is wrapped into
                    // ServiceFailureException before it reaches the outside caller.
                    throw new ObjectClosedException();
                }
            }

            // The controller is created outside the lock, so building and running operations do
            // not hold lockObject.
            ClientApiController controller = new ClientApiController(clientApi);

            return controller;
        }

        /// <summary>
        /// EBConnectAPI APIƒRƒ“ƒgƒ[ƒ‰[ì¬ˆ—iŒÄ‚Ño‚µs‚¦‚éÅŒã‚É‚ÌAPI‚Ì‚İj
        /// </summary>
        /// <param name="currentMethod">EBConnectAPIŒÄ’ñAPIOBJECT</param>
        /// <returns>EBConnectAPI APIƒRƒ“ƒgƒ[ƒ‰[</returns>
        private ClientApiController CreateClientApiController(MethodBase currentMethod)
        {
            // This is the same closed-state check as the other overload, and it is done before
            // caConnect is touched.
            lock (EBConnectAPI.lockObject)
            {
                // close’†–¢––
                if (isClosed)
                {
                    // A closed object never reaches the lazy creation below, so caConnect is not
                    // recreated after Close.
                    throw new ObjectClosedException();
                }
            }

            // CAConnectAPI‚Ì“›‰»
            // “¤‰‰»‚ÍŒÄ‚Ño‚µ‚Ì’x‰„•]‰¿
            if (caConnect == null)
            {
                // caConnect is created on the first forwarded call and reused afterwards, so all
                // forwarded methods share one CAConnectAPI and one bridge. This creation runs
                // outside lockObject.
                Hashtable backEndHashtable = new Hashtable();
                Hashtable innerHashtable = new Hashtable();
                // This fills backEndHashtable with accessors for properties.External, which is
                // what CAConnectAPI receives as its back-end table.
                SharedPropertiesBridge.SetExPropsAccessors(this.properties.External, backEndHashtable);
                // Both tables are given to the new CAConnectAPI. The empty innerHashtable is
                // shared with the bridge created on the next line.
                this.caConnect = new CAConnectAPI(CAConnectAPI.BRIDGE_SPELL, backEndHashtable, innerHashtable);
                // The bridge keeps properties.External and the same innerHashtable that
                // CAConnectAPI received, linking the two sides through that shared table.
                this.sharedPropsBridge = new SharedPropertiesBridge(this.properties.External, innerHashtable);
            }

            // APIŒÄ‚Ño‚µˆ—
            CAConnectApiAdapter adapter
                = new CAConnectApiAdapter(this.properties, this.caConnect, typeof(CAConnectAPI).GetMethod(currentMethod.Name), this.sharedPropsBridge);
            // The adapter receives the CAConnectAPI method looked up by the caller's name.
            // Type.GetMethod returns null when no public method has that name, and throws
            // AmbiguousMatchException when there are overloads.
            var controller = new ClientApiController(adapter);

            return controller;
        }

        /// <summary>
        /// ·²×Ø¼®İÓ¼Üˆ—
        /// </summary>
        /// <param name="ex">Exception</param>
        private void HandleOtherException(ref Exception ex)
        {
            // “à•”ƒ^ƒCƒ~ƒ“ƒOƒGƒ‰[‚Ìˆ—
            ex = new ServiceFailureException(ex);
            // Logging happens after the wrapping, so the log records the ServiceFailureException
            // with the original as its inner exception.
            LoggingService.ErrorLog(ex);
            // ³í­€ÄÞ¨¿°ÌßŒ‹Ê ‡òÃŞİÄ
            if (this.properties != null)
            {
                // This is the result code written on every wrapped failure, so callers reading
                // ResultCd after a failed operation see it regardless of which operation failed.
                this.properties.External.ResultCd = "14000999";
                // Clearing the message means ResultMessage holds no leftover text from an earlier
                // successful call.
                this.properties.External.ResultMessage = null;
            }
        }

        /// <summary>
        /// “ÇI[v
        /// </summary>
        public bool Close()
        {
            // A second Close after a successful one returns true at once, without taking the lock.
            if (!isClosed)
            {
                try
                {
                    // IsExecuting is read on ClientApiController itself, not on an instance. While
                    // any controller is running, this Close does nothing and returns false, and
                    // the caller can try again later.
                    bool isExected = ClientApiController.IsExecuting;
                    // Everything that follows runs only when nothing is executing. Otherwise
                    // isClosed stays false.
                    if (!isExected)
                    {
                        // Holding lockObject for the whole shutdown makes concurrent operations
                        // wait in CreateClientApiController until isClosed has its final value.
                        lock (EBConnectAPI.lockObject)
                        {
                            // This second check inside the lock stops two concurrent Close calls
                            // from both running the shutdown.
                            if (isClosed)
                            {
                                // ³í­€ÄÞ¨¿°Ì«µ¶²Ù‹Šİ
                                return isClosed;
                            }

                            // „ÆÞ¼Ş‰ººŞÆ½°Ù‚æ‚èÀs’†½ÏİÁÄ³µÁèˆ—
                            DoCancelInBusiness();

                            // ‚q™ŒÄˆóæ“¾Î¨Ù
                            // ¶²İÅÌ§²Ù‹Šİ&‚q™“ÇI[v®İ
                            properties.Internal.CenterBusinessContext.Clear();
                            // ret stays true when caConnect was never created, for example when no
                            // forwarded method was called. Shutdown then completes without a
                            // CAConnectAPI close.
                            bool ret = true;
                            // caConnect exists only if a forwarded method ran. If it did, its own
                            // Close result decides whether this object counts as closed.
                            if (caConnect != null)
                                // eƒ\ƒŠƒbƒgCAConnectAPI‚ÌClose()‚àŒÄ‚Ô
                                ret = caConnect.Close();
                            // If caConnect.Close returns false, notifications and activation are
                            // left as they are and isClosed stays false. The business context has
                            // already been cleared, so a later Close will send no cancels.
                            if (ret)
                            {
                                // Notification cancel, activation exit and the closed flag happen
                                // only together, and only after the earlier steps succeeded.
                                NotificationManager.CancelNotify();

                                // ‹N“®!CNƒƒbƒNI’
                                ActivationManager.Exit(activationInfo);

                                // close¶Võ‘Ô‚É
                                isClosed = true;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // All failures during shutdown are logged and swallowed. Close then reports
                    // the current isClosed instead of throwing, so a failure part-way returns
                    // false.
                    LoggingService.ErrorLog(e);
                }
            }
            // This is true only after the full shutdown succeeded on this or an earlier call.
            return isClosed;
        }

        /// <summary>
        /// ¤¼Âİ‚Ì‚q™‚É‘Î‚µCANCEL‚ğƒLƒƒƒbƒVƒ…‚©‚çC¶²İÅˆ—
        /// </summary>
        private void DoCancelInBusiness()
        {
            // ¤¼Âİ‚Ì‚q™‚ğ÷³İ
            List<String> cancelExBusinessCenters = properties.Internal.CenterBusinessContext.GetInBusinessList();
            // The loop runs over a copy made by ToArray, so it is unaffected if the list changes
            // while the cancel requests run.
            foreach (string exBusinessCenCd in cancelExBusinessCenters.ToArray())
            {
                try
                {
                    // ¶ƒÃÞ¨İÉ“Ç
                    StringCollection arrExVariables = new StringCollection();
                    // Each request carries three variables in this order: the center code from the
                    // list, then two fixed values.
                    arrExVariables.Add(exBusinessCenCd);
                    // This value is fixed for every center.
                    arrExVariables.Add("1");
                    // This fixed string is sent as the third variable of every cancel request.
                    arrExVariables.Add("TacitUserCancel");
                    // Each request is built over the shared properties, so it sees the same
                    // external and internal state as the operations.
                    CommonBizRequest request = new CommonBizRequest(properties, arrExVariables);
                    // Each center's request runs in its own try, so one failing center does not
                    // stop the cancels for the rest. Close clears the whole context afterwards
                    // either way.
                    var rc = (CommonBizResult)BusinessController.Exec("C001", request);
                }
                catch
                {
                }
            }
        }
    }
}
