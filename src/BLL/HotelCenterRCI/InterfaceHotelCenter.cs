/*
 * Exposes the operations of a remote hotel-centre SOAP service as ordinary C# methods, each in a
 * blocking form and a Begin/End pair for asynchronous use. Every call packs its arguments into an
 * object array in declaration order and hands it to the inherited Invoke or BeginInvoke. The base
 * class serializes these as document/literal wrapped SOAP, posts them to Url, and returns the
 * response values as an object array whose first element is cast to the declared return type. The
 * only state shared across calls is what the base class holds, chiefly Url, which the constructor
 * sets and callers may change before any call.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace BLL.HotelCenterRCI
{
    /// <summary>
    /// The binding name and namespace here, together with each method's
    /// SoapDocumentMethodAttribute, decide the XML element names and SOAPAction sent, so changing
    /// them without matching the service stops requests from being dispatched. DebuggerStepThrough
    /// makes the debugger step over these members.
    /// </summary>
    [WebServiceBindingAttribute(Name="InterfaceHotelCenterSoap", Namespace="http://YHRCI/XmlWebServices/")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    public class InterfaceHotelCenter : SoapHttpClientProtocol {
        /// <summary>
        /// Each instance starts pointed at one fixed endpoint. Callers that need another server
        /// must assign Url after construction and before the first call, because each Invoke uses
        /// the current Url when it builds its request.
        /// </summary>
        public InterfaceHotelCenter() {
            this.Url = "http://192.168.20.48:8001/HotelCenterRCI/InterfaceHotelCenter.asmx";
        }

        /// <summary>
        /// The first attribute argument is the SOAPAction header value. Wrapped style puts the
        /// parameters inside an element named after the operation, so the XmlNode argument becomes
        /// a child of that wrapper rather than the whole body.
        /// </summary>
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelNaujtDownload", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode HotelNaujtDownload(System.Xml.XmlNode xmlNode) {
            // The string passed to Invoke must equal this method's own name, because the base
            // class looks up the method's SOAP metadata by that name. Renaming the method without
            // updating the string breaks the call at run time.
            object[] results = this.Invoke("HotelNaujtDownload", new object[] {
                        xmlNode});
            // The response carries a single return value, so results[0] is that value; a null at
            // index 0 passes through this reference cast unchanged.
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking. The returned IAsyncResult must later be passed
        /// to EndHotelNaujtDownload, and callback, if given, runs when the response arrives.
        /// </summary>
        public System.IAsyncResult BeginHotelNaujtDownload(System.Xml.XmlNode xmlNode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HotelNaujtDownload", new object[] {xmlNode}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the request begun by BeginHotelNaujtDownload finishes. Transport errors and
        /// SOAP faults from that call are thrown here, not from the Begin method.
        /// </summary>
        public System.Xml.XmlNode EndHotelNaujtDownload(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <summary>
        /// Same shape as HotelNaujtDownload, with one XmlNode in and one XmlNode out; only the
        /// operation name and SOAPAction differ.
        /// </summary>
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelTamainDownload", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode HotelTamainDownload(System.Xml.XmlNode xmlNode) {
            object[] results = this.Invoke("HotelTamainDownload", new object[] {
                        xmlNode});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public System.IAsyncResult BeginHotelTamainDownload(System.Xml.XmlNode xmlNode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HotelTamainDownload", new object[] {xmlNode}, callback, asyncState);
        }
        
        public System.Xml.XmlNode EndHotelTamainDownload(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelGstProfileDownload", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode HotelGstProfileDownload(System.Xml.XmlNode xmlNode) {
            object[] results = this.Invoke("HotelGstProfileDownload", new object[] {
                        xmlNode});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public System.IAsyncResult BeginHotelGstProfileDownload(System.Xml.XmlNode xmlNode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HotelGstProfileDownload", new object[] {xmlNode}, callback, asyncState);
        }
        
        public System.Xml.XmlNode EndHotelGstProfileDownload(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <summary>
        /// Unlike the XmlNode operations, this one sends three plain strings. With literal wrapped
        /// style each becomes a child element named date, TableName and hotelid, so the parameter
        /// names here are part of the wire format.
        /// </summary>
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelCenterTaMainDownload", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode HotelCenterTaMainDownload(string date, string TableName, string hotelid) {
            // Array order must follow the method's parameter order, because the base class pairs
            // values with parameters by position. Swapping two strings here would silently send
            // each under the other's element name.
            object[] results = this.Invoke("HotelCenterTaMainDownload", new object[] {
                        date,
                        TableName,
                        hotelid});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public System.IAsyncResult BeginHotelCenterTaMainDownload(string date, string TableName, string hotelid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HotelCenterTaMainDownload", new object[] {
                        date,
                        TableName,
                        hotelid}, callback, asyncState);
        }
        
        public System.Xml.XmlNode EndHotelCenterTaMainDownload(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <summary>
        /// Adds IndexKey as a fourth string element after the three that HotelCenterTaMainDownload
        /// sends.
        /// </summary>
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelCenterNormalDataDownload", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode HotelCenterNormalDataDownload(string date, string TableName, string hotelid, string IndexKey) {
            object[] results = this.Invoke("HotelCenterNormalDataDownload", new object[] {
                        date,
                        TableName,
                        hotelid,
                        IndexKey});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <summary>
        /// The asynchronous form sends the same four strings in the same order, and its result is
        /// read through EndHotelCenterNormalDataDownload.
        /// </summary>
        public System.IAsyncResult BeginHotelCenterNormalDataDownload(string date, string TableName, string hotelid, string IndexKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HotelCenterNormalDataDownload", new object[] {
                        date,
                        TableName,
                        hotelid,
                        IndexKey}, callback, asyncState);
        }
        
        public System.Xml.XmlNode EndHotelCenterNormalDataDownload(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelReservationStatusDownload", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode HotelReservationStatusDownload(System.Xml.XmlNode xmlNode) {
            object[] results = this.Invoke("HotelReservationStatusDownload", new object[] {
                        xmlNode});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public System.IAsyncResult BeginHotelReservationStatusDownload(System.Xml.XmlNode xmlNode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HotelReservationStatusDownload", new object[] {xmlNode}, callback, asyncState);
        }
        
        public System.Xml.XmlNode EndHotelReservationStatusDownload(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        /// <summary>
        /// Returns an int rather than XML. The hotelid, register and status integers are written as
        /// XML numbers and date stays a string, so any date formatting is left to the caller.
        /// </summary>
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelReservationStatusDownloadBetimes", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int HotelReservationStatusDownloadBetimes(int hotelid, int register, int status, string date) {
            object[] results = this.Invoke("HotelReservationStatusDownloadBetimes", new object[] {
                        hotelid,
                        register,
                        status,
                        date});
            // Unboxing results[0] to int would throw NullReferenceException if it were null,
            // rather than yielding zero.
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginHotelReservationStatusDownloadBetimes(int hotelid, int register, int status, string date, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HotelReservationStatusDownloadBetimes", new object[] {
                        hotelid,
                        register,
                        status,
                        date}, callback, asyncState);
        }
        
        /// <summary>
        /// The End form applies the same int unboxing to the asynchronous result, so a missing
        /// value fails here in the same way.
        /// </summary>
        public int EndHotelReservationStatusDownloadBetimes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Mixes two ints with an XmlNode; inside the wrapper the node follows the hotelid and
        /// register elements.
        /// </summary>
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelReservationUpdateDownloadBetimes", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int HotelReservationUpdateDownloadBetimes(int hotelid, int register, System.Xml.XmlNode xmlNode) {
            object[] results = this.Invoke("HotelReservationUpdateDownloadBetimes", new object[] {
                        hotelid,
                        register,
                        xmlNode});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginHotelReservationUpdateDownloadBetimes(int hotelid, int register, System.Xml.XmlNode xmlNode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HotelReservationUpdateDownloadBetimes", new object[] {
                        hotelid,
                        register,
                        xmlNode}, callback, asyncState);
        }
        
        public int EndHotelReservationUpdateDownloadBetimes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The cronum string comes first in the wrapper, followed by the XmlNode. The int result is
        /// unboxed as in the other int-returning operations.
        /// </summary>
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelReservationConfirmDownloadBetimes", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int HotelReservationConfirmDownloadBetimes(string cronum, System.Xml.XmlNode xmlNode) {
            object[] results = this.Invoke("HotelReservationConfirmDownloadBetimes", new object[] {
                        cronum,
                        xmlNode});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginHotelReservationConfirmDownloadBetimes(string cronum, System.Xml.XmlNode xmlNode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HotelReservationConfirmDownloadBetimes", new object[] {
                        cronum,
                        xmlNode}, callback, asyncState);
        }
        
        public int EndHotelReservationConfirmDownloadBetimes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// On the client side this works exactly like the download calls, sending an XmlNode and
        /// getting an XmlNode back.
        /// </summary>
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelSaleMangerUploadToCenter", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode HotelSaleMangerUploadToCenter(System.Xml.XmlNode xmlNode) {
            object[] results = this.Invoke("HotelSaleMangerUploadToCenter", new object[] {
                        xmlNode});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        public System.IAsyncResult BeginHotelSaleMangerUploadToCenter(System.Xml.XmlNode xmlNode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HotelSaleMangerUploadToCenter", new object[] {xmlNode}, callback, asyncState);
        }
        
        public System.Xml.XmlNode EndHotelSaleMangerUploadToCenter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <summary>
        /// Returns a System.Data.DataSet that the XML serializer reconstructs from the response;
        /// the single mp_gstacct string is the only input.
        /// </summary>
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelCenterGetData_GstProfileTwo", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public System.Data.DataSet HotelCenterGetData_GstProfileTwo(string mp_gstacct) {
            object[] results = this.Invoke("HotelCenterGetData_GstProfileTwo", new object[] {
                        mp_gstacct});
            // The cast expects the deserialized value to be a DataSet. A null at index 0 comes
            // back as a null DataSet.
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginHotelCenterGetData_GstProfileTwo(string mp_gstacct, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HotelCenterGetData_GstProfileTwo", new object[] {
                        mp_gstacct}, callback, asyncState);
        }
        
        public System.Data.DataSet EndHotelCenterGetData_GstProfileTwo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// This method does not check any of the six strings. Whatever values are passed, including
        /// null or empty ones, go to the serializer unchanged, one element per parameter.
        /// </summary>
        [SoapDocumentMethodAttribute("http://YHRCI/XmlWebServices/HotelCenterGetData_GstProfile", RequestNamespace="http://YHRCI/XmlWebServices/", ResponseNamespace="http://YHRCI/XmlWebServices/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public System.Data.DataSet HotelCenterGetData_GstProfile(string mp_gstname, string mp_memcard, string mp_room, string mp_phone, string mp_creditnum, string mp_pasprt) {
            object[] results = this.Invoke("HotelCenterGetData_GstProfile", new object[] {
                        mp_gstname,
                        mp_memcard,
                        mp_room,
                        mp_phone,
                        mp_creditnum,
                        mp_pasprt});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginHotelCenterGetData_GstProfile(string mp_gstname, string mp_memcard, string mp_room, string mp_phone, string mp_creditnum, string mp_pasprt, System.AsyncCallback callback, object asyncState) {
            // The six values must stay in the same order as the parameter list, because, as in the
            // synchronous form, they are matched to element names by position.
            return this.BeginInvoke("HotelCenterGetData_GstProfile", new object[] {
                        mp_gstname,
                        mp_memcard,
                        mp_room,
                        mp_phone,
                        mp_creditnum,
                        mp_pasprt}, callback, asyncState);
        }
        
        /// <summary>
        /// Mirrors the synchronous cast. Errors from the request begun by
        /// BeginHotelCenterGetData_GstProfile surface from EndInvoke here.
        /// </summary>
        public System.Data.DataSet EndHotelCenterGetData_GstProfile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
