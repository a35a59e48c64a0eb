/*
 * Maps a web service's XML request, response and message documents onto plain classes for
 * System.Xml.Serialization.XmlSerializer, and has no logic of its own. A request root such as
 * GerarNfseEnvio or ConsultarNfseRpsEnvio is filled in and serialized, and the matching response
 * root is deserialized into the nested types. The document shape tcCompNfse, tcNfse, tcInfNfse
 * reuses the provider, taker, address and service types that the request declaration also carries.
 * Every element uses one shared namespace, except DSAKeyValueType, which sits in the XML Signature
 * namespace. Elements are written in field declaration order, so reordering fields changes the
 * output order.
 */
namespace nfse_arrecadanet_soap {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd", IsNullable=false)]
    public class ListaMensagemRetornoLote {
        
        /// <summary>
        /// XmlElement on an array writes each entry as a sibling MensagemRetorno element directly
        /// under the root, with no wrapper element. A null array writes none, and on read the array
        /// gets one entry per element found.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
        public tcMensagemRetornoLote[] MensagemRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcMensagemRetornoLote {
        
        /// <summary>
        /// Only the lot variant of the message carries this; a null value omits the element.
        /// </summary>
        public tcIdentificacaoRps IdentificacaoRps;
        
        public string Codigo;
        
        public string Mensagem;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcIdentificacaoRps {
        
        /// <summary>
        /// The nonNegativeInteger value is kept as a string rather than a numeric type, so no .NET
        /// integer range limits it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Numero;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd", IsNullable=false)]
    public class ListaMensagemRetorno {
        
        /// <summary>
        /// Same flat, unwrapped layout as the lot list, but the entries carry Correcao and no RPS
        /// identification.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
        public tcMensagemRetorno[] MensagemRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcMensagemRetorno {
        
        public string Codigo;
        
        public string Mensagem;
        
        public string Correcao;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd", IsNullable=false)]
    public class ListaMensagemAlertaRetorno {
        
        /// <summary>
        /// Shares tcMensagemRetorno with ListaMensagemRetorno; only the root element name differs.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
        public tcMensagemRetorno[] MensagemRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd", IsNullable=false)]
    public class cabecalho {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string versaoDados;
        
        /// <summary>
        /// versao is written as an attribute of the root while versaoDados is a child element; a
        /// null versao leaves the attribute out.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string versao;
    }
    
    /// <summary>
    /// The root name is set explicitly, so a standalone instance reads and writes as CompNfse
    /// rather than under the class name.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("CompNfse", Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcCompNfse {
        
        public tcNfse Nfse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcNfse {
        
        public tcInfNfse InfNfse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcInfNfse {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Numero;
        
        public string CodigoVerificacao;
        
        /// <summary>
        /// DateTime is a value type, so it is always written; when the element is missing on read,
        /// the field stays at DateTime.MinValue.
        /// </summary>
        public System.DateTime DataEmissao;
        
        public string OutrasInformacoes;
        
        public tcValoresNfse ValoresNfse;
        
        public tcDadosPrestador PrestadorServico;
        
        public tcIdentificacaoOrgaoGerador OrgaoGerador;
        
        public tcDeclaracaoPrestacaoServico DeclaracaoPrestacaoServico;
        
        /// <summary>
        /// Written as an attribute of InfNfse, not as a child element; null leaves the attribute
        /// out.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcValoresNfse {
        
        /// <summary>
        /// None of these decimals has a Specified flag, so all four are always written, as 0 when
        /// unset.
        /// </summary>
        public decimal BaseCalculo;
        
        public decimal Aliquota;
        
        public decimal ValorIss;
        
        public decimal Deducao;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcDadosPrestador {
        
        public tcIdentificacaoPrestador IdentificacaoPrestador;
        
        public string RazaoSocial;
        
        public string NomeFantasia;
        
        public tcEndereco Endereco;
        
        public tcContato Contato;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcIdentificacaoPrestador {
        
        public tcCpfCnpj CpfCnpj;
        
        public string InscricaoMunicipal;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcCpfCnpj {
        
        /// <summary>
        /// The choice identifier picks the element name. Item is written as Cpf or Cnpj according
        /// to ItemElementName, and on read ItemElementName is set to whichever element appeared.
        /// Setting Item without setting ItemElementName writes Cpf, since that is the enum's
        /// default value 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Cpf", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Cnpj", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item;
        
        /// <summary>
        /// Ignored as a value of its own; it only drives the Cpf/Cnpj choice for Item.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName;
    }
    
    /// <summary>
    /// Member names must match the element names listed on tcCpfCnpj.Item exactly, or the choice no
    /// longer resolves. IncludeInSchema=false keeps the enum out of any generated schema.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        Cpf,
        
        Cnpj,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcEndereco {
        
        public string Endereco;
        
        public string Numero;
        
        public string Complemento;
        
        public string Bairro;
        
        public string Cep;
        
        /// <summary>
        /// When CodigoMunicipioSpecified is false, the element is left out on write. On read the
        /// serializer sets the flag true only if the element was present, which tells a real 0
        /// apart from an absent code.
        /// </summary>
        public int CodigoMunicipio;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoMunicipioSpecified;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcContato {
        
        public string Telefone;
        
        public string Email;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcIdentificacaoOrgaoGerador {

        /// <summary>
        /// Unlike tcEndereco.CodigoMunicipio this has no Specified flag, so it is always written,
        /// as 0 when unset.
        /// </summary>
        public int CodigoMunicipio;

        public string Uf;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcDeclaracaoPrestacaoServico {
        
        public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcInfDeclaracaoPrestacaoServico {
        
        /// <summary>
        /// None of these elements is nullable, so a null nested part is omitted from the output.
        /// </summary>
        public tcInfRps Rps;
        
        public tcDadosServico Servico;
        
        public tcIdentificacaoPrestador Prestador;
        
        public tcDadosTomador Tomador;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcInfRps {
        
        public tcIdentificacaoRps IdentificacaoRps;
        
        public System.DateTime DataEmissao;
        
        /// <summary>
        /// This Id belongs to the Rps element and is separate from the Id attributes on the
        /// declaration and on InfNfse.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcDadosServico {
        
        public tcValoresDeclaracaoServico Valores;
        
        /// <summary>
        /// sbyte limits the value to -128..127, and it is always written, as 0 when unset.
        /// </summary>
        public sbyte IssRetido;
        
        public string ItemListaServico;
        
        /// <summary>
        /// Always written; unlike the address code, it cannot be omitted.
        /// </summary>
        public int CodigoMunicipio;
        
        public string CodigoTributacaoMunicipio;
        
        public string Discriminacao;
        
        public string InfAdicional;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcValoresDeclaracaoServico {
        
        /// <summary>
        /// ValorServicos has no Specified flag and is always written; each of the other amounts is
        /// written only when its matching Specified flag is true.
        /// </summary>
        public decimal ValorServicos;
        
        /// <summary>
        /// Example: ValorPis = 12.50m with ValorPisSpecified left false writes no ValorPis element
        /// at all; the flag must be set to true for the value to appear.
        /// </summary>
        public decimal ValorPis;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorPisSpecified;
        
        public decimal ValorCofins;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCofinsSpecified;
        
        public decimal ValorInss;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorInssSpecified;
        
        public decimal ValorIr;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorIrSpecified;
        
        public decimal ValorCsll;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCsllSpecified;
        
        public decimal Aliquota;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AliquotaSpecified;
        
        public decimal DescontoIncondicionado;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescontoIncondicionadoSpecified;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcDadosTomador {
        
        public tcIdentificacaoTomador IdentificacaoTomador;
        
        public string RazaoSocial;
        
        /// <summary>
        /// Reuses tcEndereco, so its municipality code follows the same Specified rule.
        /// </summary>
        public tcEndereco Endereco;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcIdentificacaoTomador {
        
        /// <summary>
        /// Same Cpf/Cnpj choice as for the provider; ItemElementName must be set to match the kind
        /// of number held in Item.
        /// </summary>
        public tcCpfCnpj CpfCnpj;
        
        public string InscricaoMunicipal;
        
        public string InscricaoEstadual;
    }
    
    /// <summary>
    /// Lives in the XML Signature namespace, not the shared one. Each byte array is carried as
    /// base64 text, and a null array omits its element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
    [System.Xml.Serialization.XmlRootAttribute("DSAKeyValue", Namespace="http://www.w3.org/2000/09/xmldsig#", IsNullable=false)]
    public class DSAKeyValueType {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] P;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Q;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] G;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Y;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] J;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Seed;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] PgenCounter;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd", IsNullable=false)]
    public class GerarNfseEnvio {
        
        /// <summary>
        /// The element named Rps holds a whole declaration, so it wraps
        /// InfDeclaracaoPrestacaoServico rather than a tcInfRps.
        /// </summary>
        public tcDeclaracaoPrestacaoServico Rps;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd", IsNullable=false)]
    public class GerarNfseResposta {
        
        /// <summary>
        /// Item holds whichever element the response carried: a GerarNfseRespostaListaNfse for
        /// ListaNfse, or a tcMensagemRetorno array for ListaMensagemRetorno. Callers must test its
        /// runtime type before casting. On write, the element name is chosen from the type of the
        /// object assigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(GerarNfseRespostaListaNfse))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        public object Item;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class GerarNfseRespostaListaNfse {
        
        public tcCompNfse CompNfse;

        /// <summary>
        /// Unlike the flat lists above, XmlArrayItem writes a ListaMensagemAlertaRetorno wrapper
        /// holding one MensagemRetorno child per entry. IsNullable=false means null entries are not
        /// written as nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("MensagemRetorno", IsNullable=false)]
        public tcMensagemRetorno[] ListaMensagemAlertaRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd", IsNullable=false)]
    public class ConsultarNfseRpsEnvio {
        
        public tcIdentificacaoRps IdentificacaoRps;
        
        public tcIdentificacaoPrestador Prestador;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd", IsNullable=false)]
    public class ConsultarNfseRpsResposta {
        
        /// <summary>
        /// Same either-or pattern as GerarNfseResposta: the value is either a tcMensagemRetorno
        /// array or a tcCompNfse, told apart by its runtime type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("CompNfse", typeof(tcCompNfse))]
        public object Item;
    }
    
    /// <summary>
    /// The type name and the root name differ: documents rooted at NfseGerada map to this class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("NfseGerada", Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd", IsNullable=false)]
    public class tcGeraNfseMega {
        
        /// <summary>
        /// A wrapped list, written as a ListaNfse element with one Nfse child per entry.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Nfse", IsNullable=false)]
        public tcNfseMega[] ListaNfse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd")]
    public class tcNfseMega {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Numero;
        
        public string CodigoVerificacao;
        
        public System.DateTime DataEmissao;
        
        public tcValoresNfse ValoresNfse;
        
        public tcDadosPrestador PrestadorServico;

        public tcIdentificacaoOrgaoGerador OrgaoGerador;

        /// <summary>
        /// tcInfNfse has no counterpart to this field or to CodigoTributacao; in this flatter shape
        /// the taker sits directly on the document instead of inside a declaration.
        /// </summary>
        public tcDadosTomador TomadorServico;
        
        public string CodigoTributacao;
    }
}
