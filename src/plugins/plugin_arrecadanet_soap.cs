/*
 * Adapts a generic NFS-e interface to one municipal SOAP web service. Requests arrive as nfsetipos
 * objects, are copied into the nfse_arrecadanet_soap proxy types, serialized to UTF-8 XML, signed
 * in the send path when a certificate is given, and sent through NfseWSService together with a
 * fixed header string. The service's XML reply is deserialized into the proxy response type,
 * converted back into nfsetipos objects by the private Converte helpers, and serialized again into
 * the text returned through the ref parameter. A lot query is rewritten into a query by RPS, and
 * the synchronous send, range query and cancel return a not-implemented reply without calling the
 * service. Before each network call the code sets process-wide ServicePointManager options, and a
 * per-issuer configuration key chooses which of two headers is sent.
 */
using System;
using System.Net;
using System.IO; 
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;
using Funcoes;

using nfsecomum;
using nfsetipos;

using proxy_arrecadanet_soap;

namespace plugins
{
    /// <summary>
    /// Implements the IPluginSolucao contract and keeps no instance state, so each call builds its
    /// own client, serializers and streams, and calls share only the static ServicePointManager
    /// settings.
    /// </summary>
    public class plugin_arrecadanet_soap : nfsecomum.IPluginSolucao
    {

        /// <summary>
        /// Value handed to the host through Versao; VERSAO below is a different string that only
        /// appears in log lines.
        /// </summary>
        private const string VERSAONOVA = "3";
        private const string VERSAO = "v3 09/12/2021";

        /// <summary>
        /// Target namespace of the service's XML, embedded in both header strings and passed as the
        /// namespace for schema validation of the by-RPS query.
        /// </summary>
        private const string NAMESPACE = "http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd";
        /// <summary>
        /// Header with an XML declaration and with versao written before xmlns; sent whenever the
        /// issuer's configuration does not select CABECALHONOVO.
        /// </summary>
        private const string CABECALHO = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><cabecalho versao=\"1.00\" xmlns=\"" + NAMESPACE + "\"><versaoDados>1.00</versaoDados></cabecalho>";
        /// <summary>
        /// Same header content without the XML declaration and with the attributes in the other
        /// order; chosen only when the configuration key cabecalhoNovo equals "sim" for the
        /// issuer's CPF/CNPJ.
        /// </summary>
        private const string CABECALHONOVO = "<cabecalho xmlns=\"" + NAMESPACE + "\" versao=\"1.00\"><versaoDados>1.00</versaoDados></cabecalho>";


        /// <summary>
        /// Reports the plugin version through the ref parameter, which is how the host reads it.
        /// </summary>
        public void Versao(ref string versao)
        {
            versao = VERSAONOVA;
        }


        public void RetornaURLs(ref string producao, ref string homologacao)
        {
            // The send and query methods take their endpoint from their url argument and never
            // read these values; homologacao is descriptive text, not a URL.
            producao = @"https://MUNICIPIO.megasoftarrecadanet.com.br/MUNICIPIO/ws/nfseSOAP?wsdl";
            homologacao = "Não Possui";
        }


        /// <summary>
        /// Server-certificate callback installed on ServicePointManager: it logs the certificate
        /// name and accepts the connection only when the TLS layer reported no policy errors, so it
        /// keeps the outcome of the default validation.
        /// </summary>
        private static bool ValidaCertificado(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            Log.WriteLine("Validando certificado: " + certificate.GetName());
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }


        /// <summary>
        /// Issues one NFS-e: converts the lot, serializes it, signs InfDeclaracaoPrestacaoServico
        /// when a certificate is given, calls GerarNfse and turns the reply into
        /// EnviarLoteRpsResposta XML in resposta. Exceptions from conversion, signing, the SOAP
        /// call or deserialization reach the caller, and resposta is assigned only at the very end.
        /// </summary>
        public void BeltaroEnviarLoteRps(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_arrecadanet_soap BeltaroEnviarLoteRps " + VERSAO);

            // The converter reads only the first RPS of the lot, so the request sent always
            // describes exactly one RPS.
            nfse_arrecadanet_soap.GerarNfseEnvio gerarNfseEnvio = ConverteEnviarLoteRpsEnvio(envio.EnviarLoteRpsEnvio);

            // 512000 is only the initial capacity; a MemoryStream grows past it. The rewind after
            // Serialize is needed because Read starts at the current position, which is the end
            // after writing.
            Stream stream = new MemoryStream(512000);
            XmlSerializer serializer = new XmlSerializer(typeof(nfse_arrecadanet_soap.GerarNfseEnvio));
            serializer.Serialize(stream, gerarNfseEnvio);
            stream.Seek(0, SeekOrigin.Begin);
            byte[] XMLFinal = new byte[stream.Length];
            // The whole stream is copied in one Read of its full length, which is cast to int.
            stream.Read(XMLFinal, 0, (int)stream.Length);
            String envioXmlString = System.Text.Encoding.UTF8.GetString(XMLFinal);
            Log.WriteLine("ENVIO convertido\r\n" + envioXmlString);
            // The text is loaded into an XmlDocument because the signer works on a document passed
            // by ref.
            XmlDocument envioXmlDoc = new XmlDocument();
            envioXmlDoc.LoadXml(envioXmlString);

            if (certificado != null)
            {
                Log.WriteLine("certificado versao:" + certificado.Version);
                Log.WriteLine("certificado expira:" + certificado.GetExpirationDateString());
                // Signs the element named InfDeclaracaoPrestacaoServico with the given
                // certificate; with no certificate the request goes out unsigned.
                AssinadorXml.AssinaXML(certificado, "InfDeclaracaoPrestacaoServico", null, null, ref envioXmlDoc);
            }

            // The text sent is taken again from the document so that it contains the signature
            // added above.
            envioXmlString = envioXmlDoc.OuterXml;
            Log.WriteLine("ENVIO assinado\r\n" + envioXmlString);

            // A new proxy client per call; its Url is replaced by the endpoint the caller passed.
            NfseWSService arrecadanetSoapClient = new NfseWSService();
            arrecadanetSoapClient.Url = url;
            // These three ServicePointManager settings are static, so they affect every later HTTP
            // request in the process, not only this client, and they must be in place before the
            // call below opens its connection.
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls  | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            System.Net.ServicePointManager.ServerCertificateValidationCallback = ValidaCertificado;
            // The client certificate is attached only for https URLs, and only when there is one.
            if (url.StartsWith("https") && certificado != null)
            {
                arrecadanetSoapClient.ClientCertificates.Add(certificado);
            }

            string retorno;
            // The header is chosen per issuer: the lot's CpfCnpj value keys the configuration
            // lookup, and only the exact string "sim" selects CABECALHONOVO; any other value sends
            // CABECALHO.
            if (FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "cabecalhoNovo") == "sim")
                retorno = arrecadanetSoapClient.GerarNfse(CABECALHONOVO, envioXmlString);
            else
                retorno = arrecadanetSoapClient.GerarNfse(CABECALHO, envioXmlString);

            // The reply text is written back into a stream as UTF-8 because
            // XmlSerializer.Deserialize reads from a stream; the rewind below is needed before it
            // reads.
            stream = new MemoryStream(512000);
            XMLFinal = System.Text.Encoding.UTF8.GetBytes(retorno);
            stream.Write(XMLFinal, 0, XMLFinal.Length);

            stream.Seek(0, SeekOrigin.Begin);
            XmlSerializer serializer2 = new XmlSerializer(typeof(nfse_arrecadanet_soap.GerarNfseResposta));
            // Logged before deserializing, so the raw reply reaches the log even when Deserialize
            // throws.
            Log.WriteLine("RESPOSTA\r\n" + retorno);
            nfse_arrecadanet_soap.GerarNfseResposta emitResposta = (nfse_arrecadanet_soap.GerarNfseResposta)serializer2.Deserialize(stream);

            // The converter gets both the typed reply and the raw text, and re-parses the raw text
            // for messages, the emission date and the RPS number.
            nfsetipos.EnviarLoteRpsResposta enviarLoteRpsResposta = ConverteEnviarLoteRpsResposta(emitResposta, retorno, envio);

            // The converted response is serialized the same way as the request and handed back as
            // text through resposta.
            stream = new MemoryStream(512000);
            serializer = new XmlSerializer(typeof(nfsetipos.EnviarLoteRpsResposta));
            serializer.Serialize(stream, enviarLoteRpsResposta);
            stream.Seek(0, SeekOrigin.Begin);
            XMLFinal = new byte[stream.Length];
            stream.Read(XMLFinal, 0, (int)stream.Length);
            resposta = System.Text.Encoding.UTF8.GetString(XMLFinal);

        }


        /// <summary>
        /// Returns a not-implemented reply for EnviarLoteRpsSincrono; tentativas, intervalo, url
        /// and certificado are not used and the service is not contacted.
        /// </summary>
        public void BeltaroEnviarLoteRpsSincrono(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta)
        {
            Log.WriteLine("plugin_arrecadanet_soap BeltaroEnviarLoteRpsSincrono " + VERSAO);

            resposta = Rotinas.OperacaoNaoImplementada("EnviarLoteRpsSincrono");
        }



        /// <summary>
        /// A lot query has no direct call here, so it is answered with a query by RPS and the reply
        /// text is reshaped afterwards into a lot-query reply.
        /// </summary>
        public void BeltaroConsultarLoteRps(nfsetipos.BeltaroConsultarLoteRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_arrecadanet_soap BeltaroConsultarLoteRps " + VERSAO);
            
            // Troca dos objetos consulta LoteRps por consulta Rps
            BeltaroConsultarNfseRpsEnvio enviarNfseRps = new BeltaroConsultarNfseRpsEnvio();
            enviarNfseRps.ConsultarNfseRpsEnvio = new ConsultarNfseRpsEnvio();
            enviarNfseRps.ConsultarNfseRpsEnvio.IdentificacaoRps = new tcIdentificacaoRps();
            // The lot protocol becomes the RPS number. This matches the send path, where Protocolo
            // is filled from the first IdentificacaoRps in the GerarNfse reply.
            enviarNfseRps.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero = envio.ConsultarLoteRpsEnvio.Protocolo;
            enviarNfseRps.ConsultarNfseRpsEnvio.Prestador = new tcIdentificacaoPrestador();
            enviarNfseRps.ConsultarNfseRpsEnvio.Prestador.CpfCnpj = new tcCpfCnpj();
            enviarNfseRps.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item = envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item;
            // Both sides here are nfsetipos objects, so the document type is copied unchanged; the
            // mapping to the proxy enum happens later in ConverteConsultarNfseRpsEnvio.
            enviarNfseRps.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.ItemElementName = envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.ItemElementName;
            enviarNfseRps.ConsultarNfseRpsEnvio.Prestador.InscricaoMunicipal = envio.ConsultarLoteRpsEnvio.Prestador.InscricaoMunicipal;

            // On return resposta holds serialized ConsultarNfseRpsResposta XML, which the text
            // replacements below depend on.
            BeltaroConsultarNfseRps(enviarNfseRps, url, certificado, ref resposta);

            // Troca a tag de resposta
            resposta = resposta.Replace("ConsultarNfseRpsResposta", "ConsultarLoteRpsResposta");
            // These are plain string replacements, so they match only tags written without prefix
            // or attributes. Example: <CompNfse>...</CompNfse> becomes
            // <Situacao>4</Situacao><ListaNfse><CompNfse>...</CompNfse></ListaNfse>.
            resposta = resposta.Replace("<CompNfse>", "<Situacao>4</Situacao><ListaNfse><CompNfse>");
            resposta = resposta.Replace("</CompNfse>", "</CompNfse></ListaNfse>");
            // An error reply likewise gets Situacao 4 placed in front of its message list.
            resposta = resposta.Replace("<ListaMensagemRetorno>", "<Situacao>4</Situacao><ListaMensagemRetorno>");
        }


        /// <summary>
        /// Queries one NFS-e by RPS number: converts the request, validates it against the local
        /// schema, calls ConsultarNfsePorRps and returns the converted reply as XML text. This
        /// request is not signed; the certificate is used only as a TLS client certificate.
        /// </summary>
        public void BeltaroConsultarNfseRps(nfsetipos.BeltaroConsultarNfseRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_arrecadanet_soap BeltaroConsultarNfseRps " + VERSAO); 

            nfse_arrecadanet_soap.ConsultarNfseRpsEnvio consultarNfseRpsEnvio = ConverteConsultarNfseRpsEnvio(envio.ConsultarNfseRpsEnvio);

            Stream stream = new MemoryStream(512000);
            XmlSerializer serializer = new XmlSerializer(typeof(nfse_arrecadanet_soap.ConsultarNfseRpsEnvio));
            serializer.Serialize(stream, consultarNfseRpsEnvio);
            stream.Seek(0, SeekOrigin.Begin);
            byte[] XMLFinal = new byte[stream.Length];
            stream.Read(XMLFinal, 0, (int)stream.Length);
            String consultarNfseRpsEnvioString = System.Text.Encoding.UTF8.GetString(XMLFinal);
            Log.WriteLine("ENVIO convertido\r\n" + consultarNfseRpsEnvioString);
            XmlDocument envioXmlDoc = new XmlDocument();
            envioXmlDoc.LoadXml(consultarNfseRpsEnvioString);
            // Validation runs before any network call, so a request that fails the schema never
            // reaches the service.
            ValidadorXml.ValidaXML(NAMESPACE, "nfse_arrecadanet_soap.xsd", envioXmlDoc);

            NfseWSService arrecadanetSoapClient = new NfseWSService();
            arrecadanetSoapClient.Url = url;
            // The same process-wide settings as in the send path, applied again here because
            // either method may be the first one called.
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls  | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            System.Net.ServicePointManager.ServerCertificateValidationCallback = ValidaCertificado;
            if (url.StartsWith("https") && certificado != null)
            {
                arrecadanetSoapClient.ClientCertificates.Add(certificado);
            }

            string retorno;
            // Header choice follows the same rule as in the send path, keyed here on the
            // prestador's CpfCnpj.
            if (FunGenericas.BuscaComplementosConfigurador(envio.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item, "cabecalhoNovo") == "sim")
                retorno = arrecadanetSoapClient.ConsultarNfsePorRps(CABECALHONOVO, consultarNfseRpsEnvioString);
            else
                retorno = arrecadanetSoapClient.ConsultarNfsePorRps(CABECALHO, consultarNfseRpsEnvioString);

            stream = new MemoryStream(512000);
            XMLFinal = System.Text.Encoding.UTF8.GetBytes(retorno);
            stream.Write(XMLFinal, 0, XMLFinal.Length);

            stream.Seek(0, SeekOrigin.Begin);
            XmlSerializer serializer2 = new XmlSerializer(typeof(nfse_arrecadanet_soap.ConsultarNfseRpsResposta));
            Log.WriteLine("RESPOSTA\r\n" + retorno);
            nfse_arrecadanet_soap.ConsultarNfseRpsResposta consultaResposta = (nfse_arrecadanet_soap.ConsultarNfseRpsResposta)serializer2.Deserialize(stream);

            // The raw reply is passed along so that error messages can be read directly from the
            // XML.
            nfsetipos.ConsultarNfseRpsResposta consultarNfseRpsResposta = ConverteConsultarNfseRpsResposta(consultaResposta, retorno);

            stream = new MemoryStream(512000);
            serializer = new XmlSerializer(typeof(nfsetipos.ConsultarNfseRpsResposta));
            serializer.Serialize(stream, consultarNfseRpsResposta);
            stream.Seek(0, SeekOrigin.Begin);
            XMLFinal = new byte[stream.Length];
            stream.Read(XMLFinal, 0, (int)stream.Length);
            resposta = System.Text.Encoding.UTF8.GetString(XMLFinal);
            Log.WriteLine("RESPOSTA convertida\r\n" + resposta);
        }


        /// <summary>
        /// The range query is not implemented: the standard not-implemented reply gets a namespace
        /// on its root tag and loses an empty Correcao element; the service is not called.
        /// </summary>
        public void BeltaroConsultarNfse(nfsetipos.BeltaroConsultarNfseEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_arrecadanet_soap BeltaroConsultarNfse " + VERSAO);
            resposta = Rotinas.OperacaoNaoImplementada("ConsultarNfseFaixa");
            // Replace matches only the root tag written exactly without attributes; if it differs
            // the text is left unchanged.
            resposta = resposta.Replace("<ConsultarNfseFaixaResposta>", "<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">");
            resposta = resposta.Replace("<Correcao></Correcao>", "");
        }

        
        /// <summary>
        /// Cancellation is not implemented and is reshaped the same way as the range query:
        /// namespace added to the root, empty Correcao removed.
        /// </summary>
        public void BeltaroCancelarNfse(nfsetipos.BeltaroCancelarNfseEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_arrecadanet_soap BeltaroCancelarNfse " + VERSAO);
            resposta = Rotinas.OperacaoNaoImplementada("CancelarNfse");
            resposta = resposta.Replace("<CancelarNfseResposta>", "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">");
            resposta = resposta.Replace("<Correcao></Correcao>", "");
        }

        #region Conversão envio/resposta proxy para padrão NFSeMASTER

        /// <summary>
        /// Builds the GerarNfse request from the first RPS of the lot: RPS number and date, service
        /// values, ISS retention, service codes and description, prestador and, when present,
        /// tomador data. Fields not copied here keep their defaults in the new proxy objects.
        /// </summary>
        private nfse_arrecadanet_soap.GerarNfseEnvio ConverteEnviarLoteRpsEnvio(nfsetipos.EnviarLoteRpsEnvio orig)
        {
            nfse_arrecadanet_soap.GerarNfseEnvio gerarNfseEnvio = new nfse_arrecadanet_soap.GerarNfseEnvio();
            gerarNfseEnvio.Rps = new nfse_arrecadanet_soap.tcDeclaracaoPrestacaoServico();
            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico = new nfse_arrecadanet_soap.tcInfDeclaracaoPrestacaoServico();

            // ListaRps[0] is read without checks, so a null or empty RPS list throws here.
            nfsetipos.tcInfRps origInfRps = orig.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Rps;
            nfsetipos.tcInfDeclaracaoPrestacaoServico origInfDeclaracaoPrestacaoServico = orig.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico;

            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Servico = new nfse_arrecadanet_soap.tcDadosServico();
            nfse_arrecadanet_soap.tcDadosServico destServico = gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Servico;
            nfsetipos.tcDadosServico origServico = origInfDeclaracaoPrestacaoServico.Servico;
  
            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Rps = new nfse_arrecadanet_soap.tcInfRps();
            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps = new nfse_arrecadanet_soap.tcIdentificacaoRps();
            // Only the RPS number is copied; series and type from the source are not set on the
            // request.
            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero = origInfRps.IdentificacaoRps.Numero;
            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Rps.DataEmissao = origInfRps.DataEmissao;

            destServico.Valores = new nfse_arrecadanet_soap.tcValoresDeclaracaoServico();
            nfse_arrecadanet_soap.tcValoresDeclaracaoServico destValoresDeclaracaoServico = destServico.Valores;
            nfsetipos.tcValoresDeclaracaoServico origValoresDeclaracaoServico = origServico.Valores;
            // Each retention is copied with its Specified flag, so XmlSerializer writes the
            // element only when the source had it marked.
            destValoresDeclaracaoServico.ValorServicos = origValoresDeclaracaoServico.ValorServicos;
            destValoresDeclaracaoServico.ValorPis = origValoresDeclaracaoServico.ValorPis;
            destValoresDeclaracaoServico.ValorPisSpecified = origValoresDeclaracaoServico.ValorPisSpecified;
            destValoresDeclaracaoServico.ValorCofins = origValoresDeclaracaoServico.ValorCofins;
            destValoresDeclaracaoServico.ValorCofinsSpecified = origValoresDeclaracaoServico.ValorCofinsSpecified;
            destValoresDeclaracaoServico.ValorInss = origValoresDeclaracaoServico.ValorInss;
            destValoresDeclaracaoServico.ValorInssSpecified = origValoresDeclaracaoServico.ValorInssSpecified;
            destValoresDeclaracaoServico.ValorIr = origValoresDeclaracaoServico.ValorIr;
            destValoresDeclaracaoServico.ValorIrSpecified = origValoresDeclaracaoServico.ValorIrSpecified;
            destValoresDeclaracaoServico.ValorCsll = origValoresDeclaracaoServico.ValorCsll;
            destValoresDeclaracaoServico.ValorCsllSpecified = origValoresDeclaracaoServico.ValorCsllSpecified;

            destServico.IssRetido = origServico.IssRetido;

            // Per-issuer switch: only the exact value "sim" sends ItemListaServico; otherwise that
            // field is left unset.
            String enviaItemListaServico = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.LoteRps.CpfCnpj.Item, "enviaItemListaServico");
            if (enviaItemListaServico.Equals("sim"))
            {
                destServico.ItemListaServico = origServico.ItemListaServico;
            }

            destValoresDeclaracaoServico.Aliquota = origValoresDeclaracaoServico.Aliquota;
            destValoresDeclaracaoServico.AliquotaSpecified = origValoresDeclaracaoServico.AliquotaSpecified;

            // A missing unconditional discount is sent as an explicit zero instead of being
            // omitted. Example: a source without the flag yields DescontoIncondicionado 0.00 with
            // Specified true.
            if (origValoresDeclaracaoServico.DescontoIncondicionadoSpecified)
            {
                destValoresDeclaracaoServico.DescontoIncondicionado = origValoresDeclaracaoServico.DescontoIncondicionado;
                destValoresDeclaracaoServico.DescontoIncondicionadoSpecified = origValoresDeclaracaoServico.DescontoIncondicionadoSpecified;
            }
            else
            {
                destValoresDeclaracaoServico.DescontoIncondicionado = 0.00m;
                destValoresDeclaracaoServico.DescontoIncondicionadoSpecified = true;
            }

            destServico.CodigoTributacaoMunicipio = origServico.CodigoTributacaoMunicipio;
            destServico.Discriminacao = origServico.Discriminacao;
            destServico.CodigoMunicipio = origServico.CodigoMunicipio;

            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Prestador = new nfse_arrecadanet_soap.tcIdentificacaoPrestador();
            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Prestador.CpfCnpj = new nfse_arrecadanet_soap.tcCpfCnpj();
            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.Item = origInfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.Item;
            // Any prestador document type other than Cpf is sent as Cnpj.
            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.ItemElementName = origInfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cpf ? nfse_arrecadanet_soap.ItemChoiceType.Cpf : nfse_arrecadanet_soap.ItemChoiceType.Cnpj;
            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Prestador.InscricaoMunicipal = origInfDeclaracaoPrestacaoServico.Prestador.InscricaoMunicipal;

            gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Tomador = new nfse_arrecadanet_soap.tcDadosTomador();
            // Tomador is assigned a new object before the null check, so the request always has a
            // Tomador object even when the source has none; it is then left empty.
            nfse_arrecadanet_soap.tcDadosTomador destTomador = gerarNfseEnvio.Rps.InfDeclaracaoPrestacaoServico.Tomador;
            nfsetipos.tcDadosTomador origTomador = origInfDeclaracaoPrestacaoServico.Tomador;

            if (origInfDeclaracaoPrestacaoServico.Tomador != null)
            {
                if (origTomador.IdentificacaoTomador != null)
                {
                    destTomador.IdentificacaoTomador = new nfse_arrecadanet_soap.tcIdentificacaoTomador();
                    if (origTomador.IdentificacaoTomador.CpfCnpj != null)
                    {
                        destTomador.IdentificacaoTomador.CpfCnpj = new nfse_arrecadanet_soap.tcCpfCnpj();
                        // Here the mapping defaults the other way: any type other than Cnpj is
                        // sent as Cpf.
                        destTomador.IdentificacaoTomador.CpfCnpj.ItemElementName = origTomador.IdentificacaoTomador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? nfse_arrecadanet_soap.ItemChoiceType.Cnpj : nfse_arrecadanet_soap.ItemChoiceType.Cpf;
                        destTomador.IdentificacaoTomador.CpfCnpj.Item = origTomador.IdentificacaoTomador.CpfCnpj.Item;
                    }
                    destTomador.IdentificacaoTomador.InscricaoMunicipal = origTomador.IdentificacaoTomador.InscricaoMunicipal;
                }
                destTomador.RazaoSocial = origTomador.RazaoSocial;
                if (origTomador.Endereco != null)
                {
                    destTomador.Endereco = new nfse_arrecadanet_soap.tcEndereco();
                    destTomador.Endereco.Endereco = origTomador.Endereco.Endereco;
                    destTomador.Endereco.Numero = origTomador.Endereco.Numero;
                    destTomador.Endereco.Complemento = origTomador.Endereco.Complemento;
                    destTomador.Endereco.Bairro = origTomador.Endereco.Bairro;
                    // The Specified flag travels with the code, so the municipality code is
                    // written only when the source marked it.
                    destTomador.Endereco.CodigoMunicipioSpecified = origTomador.Endereco.CodigoMunicipioSpecified;
                    destTomador.Endereco.CodigoMunicipio = origTomador.Endereco.CodigoMunicipio;
                    destTomador.Endereco.Cep = origTomador.Endereco.Cep;
                }

            }

            return gerarNfseEnvio;
        }

        /// <summary>
        /// Converte EnviarLoteRpsResposta para padrão do NfseMaster.
        /// </summary>
        private nfsetipos.EnviarLoteRpsResposta ConverteEnviarLoteRpsResposta(nfse_arrecadanet_soap.GerarNfseResposta orig, string xmlOrig, nfsetipos.BeltaroEnviarLoteRpsEnvio envio)
        {

            // orig.Item is dereferenced here, so a reply without an item throws before any
            // conversion.
            Log.WriteLine("orig.Item.GetType() " + orig.Item.GetType());

            nfsetipos.EnviarLoteRpsResposta dest = new nfsetipos.EnviarLoteRpsResposta();

            // The reply's choice item decides the shape: a message array gives a one-entry error
            // response, a single CompNfse or a ListaNfse gives a three-entry success response, and
            // any other type leaves Items unset.
            if (orig.Item.GetType() == typeof(nfse_arrecadanet_soap.tcMensagemRetorno[]))
            {
                dest.Items = new object[1];
                dest.ItemsElementName = new ItemsChoiceType3[1];
                dest.ItemsElementName[0] = nfsetipos.ItemsChoiceType3.ListaMensagemRetorno;

                dest.Items[0] = new nfsetipos.ListaMensagemRetorno();
                // Messages are read from the raw XML rather than from the typed array.
                ConverteListaMensagemRetorno(xmlOrig, (nfsetipos.ListaMensagemRetorno)dest.Items[0]);
            }
            else if (orig.Item.GetType() == typeof(nfse_arrecadanet_soap.tcCompNfse) || orig.Item.GetType() == typeof(nfse_arrecadanet_soap.GerarNfseRespostaListaNfse))
            {
                XmlDocument xmlc = new XmlDocument();
                xmlc.LoadXml(xmlOrig);
                // Namespace "*" makes the lookups match these tags whatever namespace the service
                // writes them in.
                XmlNodeList IdentificacaoRpsList = xmlc.GetElementsByTagName("IdentificacaoRps", "*");
                XmlNodeList DataEmissaoList = xmlc.GetElementsByTagName("DataEmissao", "*");

                dest.Items = new object[3];
                dest.ItemsElementName = new ItemsChoiceType3[3];
                dest.ItemsElementName[0] = nfsetipos.ItemsChoiceType3.NumeroLote;

                // NumeroLote is taken from the original request, not from the reply.
                dest.Items[0] = envio.EnviarLoteRpsEnvio.LoteRps.NumeroLote;

                dest.ItemsElementName[1] = nfsetipos.ItemsChoiceType3.DataRecebimento;

                // DataRecebimento is the first DataEmissao anywhere in the reply, parsed by
                // Convert.ToDateTime with the current culture; if no such element exists the
                // indexer yields null and this line throws.
                dest.Items[1] = System.Convert.ToDateTime(DataEmissaoList[0].InnerText);

                dest.ItemsElementName[2] = nfsetipos.ItemsChoiceType3.Protocolo;

                // Protocolo is the text of the first child of the first IdentificacaoRps; LoadXml
                // drops whitespace nodes by default, so that child is the first element. Example:
                // <IdentificacaoRps><Numero>15</Numero>... gives "15", which
                // BeltaroConsultarLoteRps later sends back as the RPS number.
                dest.Items[2] = IdentificacaoRpsList[0].ChildNodes[0].InnerText;
            }

            return dest;
        }

        /// <summary>
        /// Maps a by-RPS query to the proxy type with only the prestador identification and the RPS
        /// number; any document type other than Cpf maps to Cnpj.
        /// </summary>
        public nfse_arrecadanet_soap.ConsultarNfseRpsEnvio ConverteConsultarNfseRpsEnvio(nfsetipos.ConsultarNfseRpsEnvio orig)
        {
            nfse_arrecadanet_soap.ConsultarNfseRpsEnvio envio = new nfse_arrecadanet_soap.ConsultarNfseRpsEnvio();
            envio.Prestador = new nfse_arrecadanet_soap.tcIdentificacaoPrestador();
            envio.Prestador.CpfCnpj = new nfse_arrecadanet_soap.tcCpfCnpj();
            envio.Prestador.CpfCnpj.Item = orig.Prestador.CpfCnpj.Item;
            envio.Prestador.CpfCnpj.ItemElementName = orig.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cpf ? nfse_arrecadanet_soap.ItemChoiceType.Cpf : nfse_arrecadanet_soap.ItemChoiceType.Cnpj;
            envio.Prestador.InscricaoMunicipal = orig.Prestador.InscricaoMunicipal;
            envio.IdentificacaoRps = new nfse_arrecadanet_soap.tcIdentificacaoRps();
            envio.IdentificacaoRps.Numero = orig.IdentificacaoRps.Numero;
            return envio;
        }

        /// <summary>
        /// A message array becomes a ListaMensagemRetorno read from the raw XML, and a single
        /// CompNfse is rebuilt through ConverteNfse; any other item leaves dest.Item null.
        /// </summary>
        public nfsetipos.ConsultarNfseRpsResposta ConverteConsultarNfseRpsResposta(nfse_arrecadanet_soap.ConsultarNfseRpsResposta orig, string xmlOrig)
        {
            nfsetipos.ConsultarNfseRpsResposta dest = new nfsetipos.ConsultarNfseRpsResposta();

            if (orig.Item.GetType() == typeof(nfse_arrecadanet_soap.tcMensagemRetorno[]))
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno(xmlOrig, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }

            if (orig.Item.GetType() == typeof(nfse_arrecadanet_soap.tcCompNfse))
            {
                nfsetipos.tcCompNfse destTcCompNfse = new nfsetipos.tcCompNfse();
                destTcCompNfse.Nfse = new nfsetipos.tcNfse();
                destTcCompNfse.Nfse.InfNfse = new nfsetipos.tcInfNfse();

                // Only the InfNfse part of the reply is carried over; ConverteNfse fills the
                // destination objects created just above in place.
                nfse_arrecadanet_soap.tcInfNfse origInfNfse = ((nfse_arrecadanet_soap.tcCompNfse)orig.Item).Nfse.InfNfse;
                nfsetipos.tcInfNfse destInfNfse = destTcCompNfse.Nfse.InfNfse;
                ConverteNfse(origInfNfse, destInfNfse);
                dest.Item = destTcCompNfse;
            }

            return dest;
        }


        /// <summary>
        /// Fills dest.MensagemRetorno from every MensagemRetorno element in the raw XML, in any
        /// namespace, reading the Codigo, Mensagem and Correcao children by local name. A new entry
        /// is created when Codigo is seen, and the later children of the same element fill that
        /// entry.
        /// </summary>
        private void ConverteListaMensagemRetorno(string xmlOrig, nfsetipos.ListaMensagemRetorno dest)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(xmlOrig);
            XmlNodeList msgRetorno = xml.GetElementsByTagName("MensagemRetorno", "*");

            // The array length equals the number of matching elements; a reply with none gives an
            // empty array.
            dest.MensagemRetorno = new nfsetipos.tcMensagemRetorno[msgRetorno.Count];
            if (xmlOrig != null)
            {
                for (int i = 0; i < msgRetorno.Count; i++)
                {
                    XmlNode x = msgRetorno[i];

                    foreach (XmlNode xc in x.ChildNodes)
                    {
                        if (xc.LocalName.Equals("Codigo"))
                        {
                            dest.MensagemRetorno[i] = new nfsetipos.tcMensagemRetorno();
                            dest.MensagemRetorno[i].Codigo = xc.InnerText;
                        }
                        else if (xc.LocalName.Equals("Mensagem"))
                        {
                            dest.MensagemRetorno[i].Mensagem = xc.InnerText;
                        }
                        else if (xc.LocalName.Equals("Correcao"))
                        {
                            // Correcao is first set to "." and replaced only when the text is
                            // longer than one character. Example: "" or "x" stay "."; "Informe o
                            // CNPJ" is kept as is.
                            dest.MensagemRetorno[i].Correcao = ".";
                            if (xc.InnerText.Length > 1)
                            {
                                dest.MensagemRetorno[i].Correcao = xc.InnerText;
                            }
                        }

                        // These defaults run after each child node: a Codigo that is only
                        // whitespace becomes "99", and a blank Mensagem or Correcao gets a fixed
                        // Portuguese text.
                        if (dest.MensagemRetorno[i].Codigo != null && dest.MensagemRetorno[i].Codigo.Trim().Equals(""))
                            dest.MensagemRetorno[i].Codigo = "99";

                        if (dest.MensagemRetorno[i].Mensagem != null && dest.MensagemRetorno[i].Mensagem.Trim().Equals(""))
                            dest.MensagemRetorno[i].Mensagem = "Não foi retornada Mensagem de retorno!";

                        if (dest.MensagemRetorno[i].Correcao != null && dest.MensagemRetorno[i].Correcao.Trim().Equals(""))
                            dest.MensagemRetorno[i].Correcao = "Verficar mensagem de retorno!";
                    }
                }
            }
        }

        /// <summary>
        /// Copies each lot message with its RPS number, code and text; when the source list is null
        /// or empty, dest.MensagemRetorno is left as it was.
        /// </summary>
        private void ConverteListaMensagemRetornoLote(nfse_arrecadanet_soap.ListaMensagemRetornoLote orig, nfsetipos.ListaMensagemRetornoLote dest)
        {
            if ((orig.MensagemRetorno != null) && (orig.MensagemRetorno.Length > 0))
            {
                dest.MensagemRetorno = new nfsetipos.tcMensagemRetornoLote[orig.MensagemRetorno.Length];

                for (int i = 0; i < orig.MensagemRetorno.Length; i++)
                {
                    dest.MensagemRetorno[i] = new nfsetipos.tcMensagemRetornoLote();
                    dest.MensagemRetorno[i].IdentificacaoRps = new nfsetipos.tcIdentificacaoRps();
                    dest.MensagemRetorno[i].IdentificacaoRps.Numero = orig.MensagemRetorno[i].IdentificacaoRps.Numero;
                    dest.MensagemRetorno[i].Codigo = orig.MensagemRetorno[i].Codigo;
                    dest.MensagemRetorno[i].Mensagem = orig.MensagemRetorno[i].Mensagem;
                }
            }
        }

        /// <summary>
        /// Copies an issued NFS-e from the proxy reply into the destination InfNfse in place:
        /// identification fields, a computed net value, the prestador address, the issuing body and
        /// a rebuilt service declaration. Fields the reply does not map get fixed values or are
        /// marked unspecified so XmlSerializer leaves them out.
        /// </summary>
        private void ConverteNfse(nfse_arrecadanet_soap.tcInfNfse nfseOrig, nfsetipos.tcInfNfse nfseDest)
        {
            nfseDest.Id = nfseOrig.Id;
            nfseDest.Numero = nfseOrig.Numero;
            nfseDest.CodigoVerificacao = nfseOrig.CodigoVerificacao;
            nfseDest.DataEmissao = nfseOrig.DataEmissao;
            nfseDest.NfseSubstituida = null;
            nfseDest.OutrasInformacoes = null;
            // The net value is computed only when the whole path down to Valores exists; otherwise
            // ValoresNfse stays null.
            if ((nfseOrig.DeclaracaoPrestacaoServico != null) && (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico != null) &&
                (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico != null) && (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores != null))
            {
                nfseDest.ValoresNfse = new nfsetipos.tcValoresNfse();
                // Base, rate and ISS are marked unspecified so only the net value is written.
                nfseDest.ValoresNfse.BaseCalculoSpecified = false;
                nfseDest.ValoresNfse.AliquotaSpecified = false;
                nfseDest.ValoresNfse.ValorIssSpecified = false;
                // The net value subtracts each retention that the reply holds (its Specified flag is
                // set); a missing one counts as zero. Example: ValorServicos 1000.00 and ValorPis
                // 6.50 alone give 993.50.
                nfseDest.ValoresNfse.ValorLiquidoNfse = (((nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores.ValorServicos) -
                (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores.ValorPisSpecified ? nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores.ValorPis : 0m)) - 
                (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores.ValorCofinsSpecified ? nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores.ValorCofins : 0m) -
                (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores.ValorInssSpecified ? nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores.ValorInss : 0m) -
                (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores.ValorIrSpecified ? nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores.ValorIr : 0m) - 
                (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores.ValorCsllSpecified ? nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico.Valores.ValorCsll : 0m));
            }
            // The credit value is marked unspecified so it is never written.
            nfseDest.ValorCreditoSpecified = false;

            // The prestador address is copied only when both the prestador and its address are
            // present.
            if ((nfseOrig.PrestadorServico != null) && (nfseOrig.PrestadorServico.Endereco != null))
            {
                nfseDest.EnderecoPrestadorServico = new nfsetipos.tcEndereco();
                nfseDest.EnderecoPrestadorServico.Endereco = nfseOrig.PrestadorServico.Endereco.Endereco;
                nfseDest.EnderecoPrestadorServico.Numero = nfseOrig.PrestadorServico.Endereco.Numero;
                nfseDest.EnderecoPrestadorServico.Complemento = nfseOrig.PrestadorServico.Endereco.Complemento;
                nfseDest.EnderecoPrestadorServico.Bairro = nfseOrig.PrestadorServico.Endereco.Bairro;
                nfseDest.EnderecoPrestadorServico.CodigoMunicipioSpecified = nfseOrig.PrestadorServico.Endereco.CodigoMunicipioSpecified;
                nfseDest.EnderecoPrestadorServico.CodigoMunicipio = nfseOrig.PrestadorServico.Endereco.CodigoMunicipio;
                // No country code is written for this address.
                nfseDest.EnderecoPrestadorServico.CodigoPaisSpecified = false;
                nfseDest.EnderecoPrestadorServico.Cep = nfseOrig.PrestadorServico.Endereco.Cep;
            }

            // The issuing body is copied only when the reply has one.
            if (nfseOrig.OrgaoGerador != null)
            {
                nfseDest.OrgaoGerador = new nfsetipos.tcIdentificacaoOrgaoGerador();
                nfseDest.OrgaoGerador.CodigoMunicipio = nfseOrig.OrgaoGerador.CodigoMunicipio;
                nfseDest.OrgaoGerador.Uf = nfseOrig.OrgaoGerador.Uf;

            }

            nfseDest.DeclaracaoPrestacaoServico = new nfsetipos.tcDeclaracaoPrestacaoServico();
            nfseDest.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico = new nfsetipos.tcInfDeclaracaoPrestacaoServico();

            nfsetipos.tcInfDeclaracaoPrestacaoServico destInfDeclaracaoPrestacaoServico = nfseDest.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico;
            destInfDeclaracaoPrestacaoServico.Rps = new nfsetipos.tcInfRps();
            destInfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps = new nfsetipos.tcIdentificacaoRps();
            // The RPS identification is built from the NFS-e itself: number from the NFS-e number,
            // series "X", type 1, status 1, and Competencia equal to the issue date. The reply's
            // own RPS data are not read.
            destInfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero = nfseOrig.Numero;
            destInfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Serie = "X";
            destInfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Tipo = 1;
            destInfDeclaracaoPrestacaoServico.Rps.DataEmissao = nfseOrig.DataEmissao;
            destInfDeclaracaoPrestacaoServico.Rps.Status = 1;
            destInfDeclaracaoPrestacaoServico.Rps.RpsSubstituido = null;
            destInfDeclaracaoPrestacaoServico.Competencia = nfseOrig.DataEmissao;

            destInfDeclaracaoPrestacaoServico.Servico = new nfsetipos.tcDadosServico();
            // Read without a null check, so this needs DeclaracaoPrestacaoServico, its
            // InfDeclaracaoPrestacaoServico and Servico to be present even when the net-value
            // block above was skipped.
            nfse_arrecadanet_soap.tcDadosServico origServico = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico;
            nfsetipos.tcDadosServico destServico = destInfDeclaracaoPrestacaoServico.Servico;

            if (origServico.Valores != null)
            {
                destInfDeclaracaoPrestacaoServico.Servico.Valores = new nfsetipos.tcValoresDeclaracaoServico();

                nfse_arrecadanet_soap.tcValoresDeclaracaoServico origValoresDeclaracaoServico = origServico.Valores;
                // destServico.Valores was assigned just above, so this reference points at that
                // new object.
                nfsetipos.tcValoresDeclaracaoServico destValoresDeclaracaoServico = destServico.Valores;

                // Only ValorServicos is carried over; every other value is marked unspecified and
                // left out on serialization.
                destValoresDeclaracaoServico.ValorServicos = origValoresDeclaracaoServico.ValorServicos;
                destValoresDeclaracaoServico.ValorDeducoesSpecified = false;
                destValoresDeclaracaoServico.ValorPisSpecified = false;         
                destValoresDeclaracaoServico.ValorCofinsSpecified = false;
                destValoresDeclaracaoServico.ValorInssSpecified = false;
                destValoresDeclaracaoServico.ValorIrSpecified = false;
                destValoresDeclaracaoServico.ValorCsllSpecified = false;
                destValoresDeclaracaoServico.OutrasRetencoesSpecified = false;
                destValoresDeclaracaoServico.ValorIssSpecified = false;
                destValoresDeclaracaoServico.AliquotaSpecified = false;
                destValoresDeclaracaoServico.DescontoIncondicionadoSpecified = false;
                destValoresDeclaracaoServico.DescontoCondicionadoSpecified = false;

                // IssRetido is copied only when Valores exists; otherwise it keeps its default
                // value.
                destServico.IssRetido = origServico.IssRetido;
            }

            destServico.ResponsavelRetencaoSpecified = false;
            destServico.CodigoTributacaoMunicipio = origServico.CodigoTributacaoMunicipio;
            destServico.Discriminacao = origServico.Discriminacao;
            destServico.CodigoMunicipio = origServico.CodigoMunicipio;
            // Country code, ItemListaServico and ExigibilidadeISS get fixed values here, whatever
            // the reply held.
            destServico.CodigoPais = "1058";
            destServico.MunicipioIncidenciaSpecified = false;
            destServico.NumeroProcesso = null;

            destServico.ItemListaServico = "X";
            destServico.ExigibilidadeISS = 2;

            // The prestador identification is built only when PrestadorServico exists; its
            // IdentificacaoPrestador and CpfCnpj are then read without checks.
            if (nfseOrig.PrestadorServico != null)
            {
                destInfDeclaracaoPrestacaoServico.Prestador = new nfsetipos.tcIdentificacaoPrestador();

                destInfDeclaracaoPrestacaoServico.Prestador.CpfCnpj = new nfsetipos.tcCpfCnpj();
                // Any document type other than Cnpj maps to Cpf.
                destInfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.ItemElementName = (nfseOrig.PrestadorServico.IdentificacaoPrestador.CpfCnpj.ItemElementName == nfse_arrecadanet_soap.ItemChoiceType.Cnpj ? nfsetipos.ItemChoiceType.Cnpj : nfsetipos.ItemChoiceType.Cpf);
                destInfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.Item = nfseOrig.PrestadorServico.IdentificacaoPrestador.CpfCnpj.Item;
                destInfDeclaracaoPrestacaoServico.Prestador.InscricaoMunicipal = nfseOrig.PrestadorServico.IdentificacaoPrestador.InscricaoMunicipal;
            }

            // Tomador data are copied level by level, each level only when present, in the same
            // order as in the request converter.
            if (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador != null)
            {
                destInfDeclaracaoPrestacaoServico.Tomador = new nfsetipos.tcDadosTomador();

                if (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador != null)
                {
                    destInfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador = new nfsetipos.tcIdentificacaoTomador();
                    if (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj != null)
                    {
                        destInfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj = new nfsetipos.tcCpfCnpj();
                        destInfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName = (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName == nfse_arrecadanet_soap.ItemChoiceType.Cnpj ? nfsetipos.ItemChoiceType.Cnpj : nfsetipos.ItemChoiceType.Cpf);
                        destInfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj.Item = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj.Item;
                    }
                    destInfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.InscricaoMunicipal = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.InscricaoMunicipal;
                }
                destInfDeclaracaoPrestacaoServico.Tomador.RazaoSocial = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.RazaoSocial;

                if (nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.Endereco != null)
                {
                    destInfDeclaracaoPrestacaoServico.Tomador.Endereco = new nfsetipos.tcEndereco();

                    destInfDeclaracaoPrestacaoServico.Tomador.Endereco.Endereco = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.Endereco.Endereco;
                    destInfDeclaracaoPrestacaoServico.Tomador.Endereco.Numero = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.Endereco.Numero;
                    destInfDeclaracaoPrestacaoServico.Tomador.Endereco.Complemento = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.Endereco.Complemento;
                    destInfDeclaracaoPrestacaoServico.Tomador.Endereco.Bairro = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.Endereco.Bairro;
                    destInfDeclaracaoPrestacaoServico.Tomador.Endereco.CodigoMunicipioSpecified = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.Endereco.CodigoMunicipioSpecified;
                    destInfDeclaracaoPrestacaoServico.Tomador.Endereco.CodigoMunicipio = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.Endereco.CodigoMunicipio;
                    // No country code is written for the tomador address either.
                    destInfDeclaracaoPrestacaoServico.Tomador.Endereco.CodigoPaisSpecified = false;
                    destInfDeclaracaoPrestacaoServico.Tomador.Endereco.Cep = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.Endereco.Cep;
                }
            }

            // Construction data and the special regime are left out, and OptanteSimplesNacional
            // and IncentivoFiscal are set to the fixed value 2 regardless of the reply.
            destInfDeclaracaoPrestacaoServico.ConstrucaoCivil = null;
            destInfDeclaracaoPrestacaoServico.RegimeEspecialTributacaoSpecified = false;

            destInfDeclaracaoPrestacaoServico.OptanteSimplesNacional = 2;
            destInfDeclaracaoPrestacaoServico.IncentivoFiscal = 2;
        
        }

        #endregion

    }
}
