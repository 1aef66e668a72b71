/*
 * Calls a remote SOAP web service for card-member operations, such as reading base info, photo,
 * password and status, discount, largess and degree data, updating largess, inserting and
 * cancelling transactions, and reading or updating point and save-amount values. Each operation
 * comes in three forms: a blocking call, a Begin method that starts the same call and returns an
 * IAsyncResult, and an End method that waits for that call and unwraps its result. All three forms
 * go through the base class's Invoke, BeginInvoke and EndInvoke. These serialize the argument
 * array into a SOAP request, post it to Url and return the response values as an object array
 * whose first element is the operation's return value. The only state the methods share is the
 * endpoint set in the constructor, plus the base class's connection settings. An End method must
 * be given the IAsyncResult from its own matching Begin call.
 */
namespace BLL.WelsaLioCard {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Data;
    

    /// <summary>
    /// The debugger attribute makes the debugger step over these methods rather than into them. The
    /// binding attribute names the SOAP binding and the XML namespace that each operation below
    /// repeats in its own request and response namespaces, so the two should be kept in step.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GetmemcardInfoSoap", Namespace="http://localhost/WelsaLioI/")]
    public class GetmemcardInfo : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Every new instance points at the same fixed endpoint. Url is a public property of the
        /// base class, so a caller can assign another endpoint after construction and before the
        /// first call.
        /// </summary>
        public GetmemcardInfo() {
            this.Url = "http://192.168.20.54/hymemi/getmemcardinfo.asmx";
        }
        
        /// <summary>
        /// The action URI becomes the SOAPAction header. Wrapped plus Literal put the arguments as
        /// plain child elements of one element named after the operation, following the method's
        /// parameter order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/GetMem_BaseInfo", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetMem_BaseInfo(string CardNo, string hotelflag) {
            // Invoke finds this method's metadata by the name string, so the string must equal the
            // method's own name. The array is matched to the parameters by position, so adding or
            // reordering a parameter means changing the array the same way. A SOAP fault is thrown
            // from here as a SoapException and a transport failure as a WebException.
            object[] results = this.Invoke("GetMem_BaseInfo", new object[] {
                        CardNo,
                        hotelflag});
            // The first element of the results array is the return value. A null return element
            // passes through the cast as null, so callers should check it before reading child
            // nodes.
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <summary>
        /// Returns at once without waiting for the response. The callback runs when the call
        /// completes, and asyncState is handed back unchanged through the IAsyncResult so the
        /// callback can tell calls apart.
        /// </summary>
        public System.IAsyncResult BeginGetMem_BaseInfo(string CardNo, string hotelflag, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke resolves its metadata from the synchronous method of the same name, so
            // the attribute on GetMem_BaseInfo also governs this call, and renaming that method
            // would break both.
            return this.BeginInvoke("GetMem_BaseInfo", new object[] {
                        CardNo,
                        hotelflag}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetMem_BaseInfo on this same instance; if called
        /// before the response has arrived, it blocks until it does.
        /// </summary>
        public System.Xml.XmlNode EndGetMem_BaseInfo(System.IAsyncResult asyncResult) {
            // Any fault or transport error from the background request is thrown here rather than
            // inside the callback, so the End call is where such errors must be caught.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/GetMem_photo", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMem_photo(string hotelflag, string gstacct, string photoflag) {
            // Here hotelflag comes first, unlike the card-number-first order of the neighbouring
            // operations. Mixing up the three string arguments would still compile but send the
            // wrong values.
            object[] results = this.Invoke("GetMem_photo", new object[] {
                        hotelflag,
                        gstacct,
                        photoflag});
            // The photo comes back as a single string that the proxy passes through without
            // interpreting it.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMem_photo(string hotelflag, string gstacct, string photoflag, System.AsyncCallback callback, object asyncState) {
            // The three strings go in the same order as in the blocking call; because all of them
            // are strings, the compiler cannot catch a mismatch in that order.
            return this.BeginInvoke("GetMem_photo", new object[] {
                        hotelflag,
                        gstacct,
                        photoflag}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the matching BeginGetMem_photo completes, then returns its string or
        /// rethrows the error the call ended with.
        /// </summary>
        public string EndGetMem_photo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Unlike the XmlNode and string operations, this one returns a DataSet, which the XML
        /// serializer rebuilds from the schema and rows carried in the response.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/GetMem_PwdandStatus", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetMem_PwdandStatus(string CardNo, string hotelflag, string CardID) {
            // CardNo comes first and CardID last. No empty or null check is made here, so the
            // values are handed to the serializer as given.
            object[] results = this.Invoke("GetMem_PwdandStatus", new object[] {
                        CardNo,
                        hotelflag,
                        CardID});
            // A null return value passes through the cast as null, so a caller reading Tables must
            // handle that case.
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMem_PwdandStatus(string CardNo, string hotelflag, string CardID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMem_PwdandStatus", new object[] {
                        CardNo,
                        hotelflag,
                        CardID}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the DataSet built from the response of the matching BeginGetMem_PwdandStatus
        /// call, or rethrows that call's error.
        /// </summary>
        public System.Data.DataSet EndGetMem_PwdandStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// First operation with mixed types: posid and HotelAcct go out as XML integers and DTime
        /// as an XML dateTime value, so the DateTime's Kind affects how the time offset is written.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/GetMem_Discount", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetMem_Discount(string CardNo, string hotelflag, int posid, System.DateTime DTime, int HotelAcct) {
            // posid is third and HotelAcct fifth, both ints, so swapping them still compiles and
            // sends a well-formed but wrong request.
            object[] results = this.Invoke("GetMem_Discount", new object[] {
                        CardNo,
                        hotelflag,
                        posid,
                        DTime,
                        HotelAcct});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMem_Discount(string CardNo, string hotelflag, int posid, System.DateTime DTime, int HotelAcct, System.AsyncCallback callback, object asyncState) {
            // The parameters are the blocking ones plus callback and asyncState, and those two are
            // left out of the array because they drive the asynchronous call, not the message.
            return this.BeginInvoke("GetMem_Discount", new object[] {
                        CardNo,
                        hotelflag,
                        posid,
                        DTime,
                        HotelAcct}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the matching BeginGetMem_Discount and returns its DataSet.
        /// </summary>
        public System.Data.DataSet EndGetMem_Discount(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/GetMem_Largess", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetMem_Largess(string CardNo, string hotelflag, int posid, System.DateTime DTime) {
            // GetMem_Largess and GetMem_Degree take the same four arguments in the same order, so
            // only the operation name string decides which one is called.
            object[] results = this.Invoke("GetMem_Largess", new object[] {
                        CardNo,
                        hotelflag,
                        posid,
                        DTime});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMem_Largess(string CardNo, string hotelflag, int posid, System.DateTime DTime, System.AsyncCallback callback, object asyncState) {
            // Same argument array as the blocking GetMem_Largess; the two must change together.
            return this.BeginInvoke("GetMem_Largess", new object[] {
                        CardNo,
                        hotelflag,
                        posid,
                        DTime}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the DataSet from the matching BeginGetMem_Largess call, or rethrows its error.
        /// </summary>
        public System.Data.DataSet EndGetMem_Largess(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/GetMem_Degree", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetMem_Degree(string CardNo, string hotelflag, int posid, System.DateTime DTime) {
            // Only the name string differs from GetMem_Largess's call, so copying one into the
            // other without changing that string would send the wrong operation.
            object[] results = this.Invoke("GetMem_Degree", new object[] {
                        CardNo,
                        hotelflag,
                        posid,
                        DTime});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMem_Degree(string CardNo, string hotelflag, int posid, System.DateTime DTime, System.AsyncCallback callback, object asyncState) {
            // Same argument array as the blocking GetMem_Degree.
            return this.BeginInvoke("GetMem_Degree", new object[] {
                        CardNo,
                        hotelflag,
                        posid,
                        DTime}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the matching BeginGetMem_Degree and returns its DataSet.
        /// </summary>
        public System.Data.DataSet EndGetMem_Degree(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }

        /// <summary>
        /// Sends a whole DataSet as a parameter, serialized with its schema and rows, along with
        /// the Clerk string; the reply is a string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/UpdateMem_Largess", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateMem_Largess(string CardNo, string hotelflag, int posid, System.DateTime DTime, System.Data.DataSet ds, string Clerk) {
            // The DataSet is serialized while this call runs, so the service receives its contents
            // as they are at that moment.
            object[] results = this.Invoke("UpdateMem_Largess", new object[] {
                        CardNo,
                        hotelflag,
                        posid,
                        DTime,
                        ds,
                        Clerk});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginUpdateMem_Largess(string CardNo, string hotelflag, int posid, System.DateTime DTime, System.Data.DataSet ds, string Clerk, System.AsyncCallback callback, object asyncState) {
            // The DataSet and Clerk sit fifth and sixth, after the same four leading arguments as
            // GetMem_Largess.
            return this.BeginInvoke("UpdateMem_Largess", new object[] {
                        CardNo,
                        hotelflag,
                        posid,
                        DTime,
                        ds,
                        Clerk}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the string reply of the matching BeginUpdateMem_Largess, or rethrows its error.
        /// </summary>
        public string EndUpdateMem_Largess(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The largest operation takes 29 arguments of mixed types: strings, ints, doubles for
        /// Discount, Saveamt and Amount, and a DateTime MemoDate alongside a separate MemoTime
        /// string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/InsertMem_Trans", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertMem_Trans(string Cardno, string hotelflag, string Invoice, int Register, int GstAcct, int GrpAcct, int CompanyAcct, int PosAcct, int PosID, string Clerk, int TransCode, int Meal, int Persons, string Room, string Refer, System.DateTime MemoDate, string MemoTime, double Discount, double Saveamt, double Amount, int HotelAcct, string Comment, int AddRmFee, int mark, int pointmark, int ispackage, int packageserial, int Gstacct_Hotelcenter, string TxToMemClerk) {
            // The array lists the arguments in exactly the signature order. With so many ints side
            // by side, a swap between, say, GstAcct and GrpAcct compiles and is sent without
            // complaint, so edits here must be checked against the signature one by one.
            object[] results = this.Invoke("InsertMem_Trans", new object[] {
                        Cardno,
                        hotelflag,
                        Invoice,
                        Register,
                        GstAcct,
                        GrpAcct,
                        CompanyAcct,
                        PosAcct,
                        PosID,
                        Clerk,
                        TransCode,
                        Meal,
                        Persons,
                        Room,
                        Refer,
                        MemoDate,
                        MemoTime,
                        Discount,
                        Saveamt,
                        Amount,
                        HotelAcct,
                        Comment,
                        AddRmFee,
                        mark,
                        pointmark,
                        ispackage,
                        packageserial,
                        Gstacct_Hotelcenter,
                        TxToMemClerk});
            // The string reply is returned as it stands. The proxy neither parses it nor turns it
            // into an exception, so any success or failure code inside it is for the caller to
            // check.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The same 29 arguments are followed by callback and asyncState, for 31 parameters in all.
        /// </summary>
        public System.IAsyncResult BeginInsertMem_Trans(string Cardno, string hotelflag, string Invoice, int Register, int GstAcct, int GrpAcct, int CompanyAcct, int PosAcct, int PosID, string Clerk, int TransCode, int Meal, int Persons, string Room, string Refer, System.DateTime MemoDate, string MemoTime, double Discount, double Saveamt, double Amount, int HotelAcct, string Comment, int AddRmFee, int mark, int pointmark, int ispackage, int packageserial, int Gstacct_Hotelcenter, string TxToMemClerk, System.AsyncCallback callback, object asyncState) {
            // This array must stay identical to the one in InsertMem_Trans, since both are matched
            // against that method's signature.
            return this.BeginInvoke("InsertMem_Trans", new object[] {
                        Cardno,
                        hotelflag,
                        Invoice,
                        Register,
                        GstAcct,
                        GrpAcct,
                        CompanyAcct,
                        PosAcct,
                        PosID,
                        Clerk,
                        TransCode,
                        Meal,
                        Persons,
                        Room,
                        Refer,
                        MemoDate,
                        MemoTime,
                        Discount,
                        Saveamt,
                        Amount,
                        HotelAcct,
                        Comment,
                        AddRmFee,
                        mark,
                        pointmark,
                        ispackage,
                        packageserial,
                        Gstacct_Hotelcenter,
                        TxToMemClerk}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the matching BeginInsertMem_Trans and returns its string reply.
        /// </summary>
        public string EndInsertMem_Trans(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// accttype and Acct are two ints next to Register and posid. All four are positional, so
        /// their order in the array must follow the signature.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/Cancel_settledTrans", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Cancel_settledTrans(string CardNo, string hotelflag, string Invoice, int Register, int accttype, int Acct, int posid, string Clerk) {
            object[] results = this.Invoke("Cancel_settledTrans", new object[] {
                        CardNo,
                        hotelflag,
                        Invoice,
                        Register,
                        accttype,
                        Acct,
                        posid,
                        Clerk});
            // Returns the service's string reply without checking it.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginCancel_settledTrans(string CardNo, string hotelflag, string Invoice, int Register, int accttype, int Acct, int posid, string Clerk, System.AsyncCallback callback, object asyncState) {
            // Same eight arguments in the same order as Cancel_settledTrans.
            return this.BeginInvoke("Cancel_settledTrans", new object[] {
                        CardNo,
                        hotelflag,
                        Invoice,
                        Register,
                        accttype,
                        Acct,
                        posid,
                        Clerk}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the matching BeginCancel_settledTrans and returns its string reply, or
        /// rethrows its error.
        /// </summary>
        public string EndCancel_settledTrans(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The name string must match this method's name character for character, since Invoke
        /// looks up the metadata by it and the action URI carries the same name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/hy2005_Card_p_getMem_Point_RMTYEP_Service", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet hy2005_Card_p_getMem_Point_RMTYEP_Service(string CardNo, string HotelID, string hotelflag) {
            // CardNo, HotelID and hotelflag are all strings in that order, a different arrangement
            // from the GetMem operations, where hotelflag comes second.
            object[] results = this.Invoke("hy2005_Card_p_getMem_Point_RMTYEP_Service", new object[] {
                        CardNo,
                        HotelID,
                        hotelflag});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult Beginhy2005_Card_p_getMem_Point_RMTYEP_Service(string CardNo, string HotelID, string hotelflag, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("hy2005_Card_p_getMem_Point_RMTYEP_Service", new object[] {
                        CardNo,
                        HotelID,
                        hotelflag}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the DataSet from the matching Begin call.
        /// </summary>
        public System.Data.DataSet Endhy2005_Card_p_getMem_Point_RMTYEP_Service(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/hy2005_Card_p_Select_SvaeAmt_Service", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string hy2005_Card_p_Select_SvaeAmt_Service(string CardNo, string HotelID, string hotelflag) {
            // Same three string arguments, in the same order, as the point operation above.
            object[] results = this.Invoke("hy2005_Card_p_Select_SvaeAmt_Service", new object[] {
                        CardNo,
                        HotelID,
                        hotelflag});
            // The result arrives as text, so any numeric use needs parsing by the caller.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhy2005_Card_p_Select_SvaeAmt_Service(string CardNo, string HotelID, string hotelflag, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("hy2005_Card_p_Select_SvaeAmt_Service", new object[] {
                        CardNo,
                        HotelID,
                        hotelflag}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the matching Begin call and returns its string reply.
        /// </summary>
        public string Endhy2005_Card_p_Select_SvaeAmt_Service(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// SaveAmt is a float, so a value such as 0.1 is held only approximately; it is sent as an
        /// XML float, not as a decimal.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://localhost/WelsaLioI/hy2005_Card_p_UpDate_SvaeAmt_Service", RequestNamespace="http://localhost/WelsaLioI/", ResponseNamespace="http://localhost/WelsaLioI/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string hy2005_Card_p_UpDate_SvaeAmt_Service(string CardNo, string HotelID, string hotelflag, float SaveAmt, string clerk, string Userid) {
            // SaveAmt sits fourth, between hotelflag and clerk, and clerk and Userid are both
            // strings, so their order must follow the signature.
            object[] results = this.Invoke("hy2005_Card_p_UpDate_SvaeAmt_Service", new object[] {
                        CardNo,
                        HotelID,
                        hotelflag,
                        SaveAmt,
                        clerk,
                        Userid});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginhy2005_Card_p_UpDate_SvaeAmt_Service(string CardNo, string HotelID, string hotelflag, float SaveAmt, string clerk, string Userid, System.AsyncCallback callback, object asyncState) {
            // Same six arguments as the blocking update, followed by callback and asyncState.
            return this.BeginInvoke("hy2005_Card_p_UpDate_SvaeAmt_Service", new object[] {
                        CardNo,
                        HotelID,
                        hotelflag,
                        SaveAmt,
                        clerk,
                        Userid}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the matching Begin call and returns the service's string reply, rethrowing any
        /// fault the request ended with.
        /// </summary>
        public string Endhy2005_Card_p_UpDate_SvaeAmt_Service(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
