/*
 * Both methods run the same blocking path. Invoke uses the method's SoapDocumentMethod attribute
 * to write a wrapped envelope, posts it to the Url set on the base class, and returns the reply's
 * parts as an object array. A SOAP fault in the reply surfaces as a SoapException from Invoke, not
 * as a returned string.
 */
namespace proxy_arrecadanet_soap {
    /// <summary>
    /// SOAP 1.1 client of the ArrecadaNet NFS-e web service (document/literal, wrapped). Each
    /// operation sends the header and the data as two plain strings and gets the reply XML back as
    /// a string.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="NfseWSServiceSoapBinding", Namespace="http://ws.megasoftarrecadanet.com.br")]
    public partial class NfseWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The SOAPAction URI goes into the HTTP header and the Request/Response wrapper names into
        /// the body; Unqualified puts nfseCabecMsg and nfseDadosMsg in no namespace under the
        /// wrapper.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ws.megasoftarrecadanet.com.br/GerarNfse", RequestElementName="GerarNfseRequest", RequestNamespace="http://ws.megasoftarrecadanet.com.br", ResponseElementName="GerarNfseResponse", ResponseNamespace="http://ws.megasoftarrecadanet.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("outputXML", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GerarNfse([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string nfseCabecMsg, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string nfseDadosMsg) {
            // The array must list the arguments in parameter order, since they are written as
            // wrapper children in that order.
            object[] results = this.Invoke("GerarNfse", new object[] {
                        nfseCabecMsg,
                        nfseDadosMsg});
            // results[0] is the text of outputXML, the only part of the response wrapper.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Wired like GerarNfse; only the SOAPAction and the wrapper element names differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ws.megasoftarrecadanet.com.br/ConsultarNfsePorRps", RequestElementName="ConsultarNfsePorRpsRequest", RequestNamespace="http://ws.megasoftarrecadanet.com.br", ResponseElementName="ConsultarNfsePorRpsResponse", ResponseNamespace="http://ws.megasoftarrecadanet.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("outputXML", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ConsultarNfsePorRps([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string nfseCabecMsg, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string nfseDadosMsg) {
            object[] results = this.Invoke("ConsultarNfsePorRps", new object[] {
                        nfseCabecMsg,
                        nfseDadosMsg});
            return ((string)(results[0]));
        }
    }
}
