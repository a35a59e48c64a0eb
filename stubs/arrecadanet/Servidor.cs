// Stand-in for the ArrecadaNet NFS-e web service, which can't be reached from here: an HTTP
// server on a loopback port that answers the SOAP 1.1 operations GerarNfse and
// ConsultarNfsePorRps on any path. It checks each RPS (signature, when there is one; provider,
// RPS number, description and service value; an RPS issued before), issues consecutive NFS-e
// numbers and answers queries by provider and RPS number, all in memory while it runs.
// Usage: mono arrecadanet.exe PORT
namespace arrecadanet
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Security.Cryptography.Xml;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using nfse_arrecadanet_soap;

    public class Servidor
    {
        private const string SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string WS = "http://ws.megasoftarrecadanet.com.br";
        private const string NAMESPACE = "http://megasoftarrecadanet.com.br/xsd/nfse_v01.xsd";
        private static readonly string[] UFS = { "11RO", "12AC", "13AM", "14RR", "15PA", "16AP", "17TO", "21MA", "22PI", "23CE", "24RN", "25PB", "26PE", "27AL", "28SE", "29BA", "31MG", "32ES", "33RJ", "35SP", "41PR", "42SC", "43RS", "50MS", "51MT", "52GO", "53DF" };

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, tcCompNfse> emitidas = new Dictionary<string, tcCompNfse>();
        private int ultimoNumero;

        /// <summary>The header and the data of the last request received.</summary>
        public string UltimoCabecalho, UltimosDados;

        public static void Main(string[] args)
        {
            new Servidor(int.Parse(args[0]));
            Console.WriteLine("ArrecadaNet stand-in at http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public Servidor(int porta)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            listener.Start();
            new Thread(Atende) { IsBackground = true }.Start();
        }

        private void Atende()
        {
            while (true)
            {
                HttpListenerContext contexto = listener.GetContext();
                string operacao = "", resposta;
                try
                {
                    XmlDocument envelope = new XmlDocument();
                    envelope.Load(contexto.Request.InputStream);
                    XmlElement pedido = (XmlElement)envelope.SelectSingleNode("/*[local-name()='Envelope' and namespace-uri()='" + SOAP + "']/*[local-name()='Body']/*");
                    UltimoCabecalho = pedido["nfseCabecMsg"].InnerText;
                    UltimosDados = pedido["nfseDadosMsg"].InnerText;
                    if (pedido.NamespaceURI == WS && pedido.LocalName == "GerarNfseRequest")
                        resposta = GerarNfse(UltimosDados);
                    else if (pedido.NamespaceURI == WS && pedido.LocalName == "ConsultarNfsePorRpsRequest")
                        resposta = ConsultarNfsePorRps(UltimosDados);
                    else
                        throw new InvalidOperationException("Operação desconhecida: " + pedido.Name);
                    operacao = pedido.LocalName.Replace("Request", "Response");
                }
                catch (Exception e)
                {
                    resposta = e.Message;
                    contexto.Response.StatusCode = 500;
                }
                contexto.Response.ContentType = "text/xml; charset=utf-8";
                using (XmlWriter xml = XmlWriter.Create(contexto.Response.OutputStream))
                {
                    xml.WriteStartElement("soap", "Envelope", SOAP);
                    xml.WriteStartElement("soap", "Body", SOAP);
                    if (operacao == "")
                    {
                        xml.WriteStartElement("soap", "Fault", SOAP);
                        xml.WriteElementString("faultcode", "soap:Client");
                        xml.WriteElementString("faultstring", resposta);
                    }
                    else
                    {
                        xml.WriteStartElement("ws", operacao, WS);
                        xml.WriteElementString("outputXML", resposta);
                    }
                }
                contexto.Response.Close();
            }
        }

        private string GerarNfse(string dados)
        {
            XmlDocument documento = new XmlDocument();
            documento.PreserveWhitespace = true;
            documento.LoadXml(dados);
            List<tcMensagemRetorno> erros = new List<tcMensagemRetorno>();
            foreach (XmlElement assinatura in documento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl))
            {
                SignedXml signedXml = new SignedXml(documento);
                signedXml.LoadXml(assinatura);
                if (!signedXml.CheckSignature())
                    erros.Add(Erro("E01", "Assinatura digital inválida.", "Assine a declaração com o certificado do prestador."));
            }

            GerarNfseEnvio envio = (GerarNfseEnvio)new XmlSerializer(typeof(GerarNfseEnvio)).Deserialize(new XmlNodeReader(documento));
            tcInfDeclaracaoPrestacaoServico declaracao = envio.Rps == null ? null : envio.Rps.InfDeclaracaoPrestacaoServico;
            string prestador = CpfCnpj(declaracao == null ? null : declaracao.Prestador);
            string rps = declaracao == null || declaracao.Rps == null || declaracao.Rps.IdentificacaoRps == null ? null : declaracao.Rps.IdentificacaoRps.Numero;
            tcDadosServico servico = declaracao == null ? null : declaracao.Servico;
            if (string.IsNullOrEmpty(prestador))
                erros.Add(Erro("E02", "CPF/CNPJ do prestador não informado.", "Informe o CPF ou o CNPJ do prestador."));
            if (string.IsNullOrEmpty(rps))
                erros.Add(Erro("E03", "Número do RPS não informado.", "Informe o número do RPS."));
            if (servico == null || string.IsNullOrWhiteSpace(servico.Discriminacao))
                erros.Add(Erro("E04", "Discriminação do serviço não informada.", "Descreva o serviço prestado."));
            if (servico == null || servico.Valores == null || servico.Valores.ValorServicos <= 0)
                erros.Add(Erro("E05", "Valor dos serviços não informado.", "Informe um valor dos serviços maior que zero."));
            string chave = prestador + "/" + rps;
            tcCompNfse emitida;
            if (erros.Count == 0 && emitidas.TryGetValue(chave, out emitida))
                erros.Add(Erro("E06", "RPS " + rps + " já convertido na NFS-e " + emitida.Nfse.InfNfse.Numero + ".", ""));
            if (erros.Count > 0)
                return Texto("GerarNfseResposta", new ListaMensagemRetorno { MensagemRetorno = erros.ToArray() });

            tcValoresDeclaracaoServico valores = servico.Valores;
            decimal baseCalculo = valores.ValorServicos - (valores.DescontoIncondicionadoSpecified ? valores.DescontoIncondicionado : 0);
            tcInfNfse nfse = new tcInfNfse();
            nfse.Numero = (++ultimoNumero).ToString();
            nfse.CodigoVerificacao = Guid.NewGuid().ToString("N").Substring(0, 9).ToUpper();
            nfse.DataEmissao = DateTime.Now;
            nfse.ValoresNfse = new tcValoresNfse();
            nfse.ValoresNfse.BaseCalculo = baseCalculo;
            nfse.ValoresNfse.Aliquota = valores.Aliquota;
            nfse.ValoresNfse.ValorIss = Math.Round(baseCalculo * valores.Aliquota / 100, 2);
            nfse.PrestadorServico = new tcDadosPrestador();
            nfse.PrestadorServico.IdentificacaoPrestador = declaracao.Prestador;
            nfse.OrgaoGerador = new tcIdentificacaoOrgaoGerador();
            nfse.OrgaoGerador.CodigoMunicipio = servico.CodigoMunicipio;
            string uf = Array.Find(UFS, codigoUf => codigoUf.StartsWith((servico.CodigoMunicipio / 100000).ToString()));
            nfse.OrgaoGerador.Uf = uf == null ? null : uf.Substring(2);
            nfse.DeclaracaoPrestacaoServico = envio.Rps;
            tcCompNfse comp = new tcCompNfse();
            comp.Nfse = new tcNfse();
            comp.Nfse.InfNfse = nfse;
            emitidas.Add(chave, comp);
            return Texto(new GerarNfseResposta { Item = new GerarNfseRespostaListaNfse { CompNfse = comp } });
        }

        private string ConsultarNfsePorRps(string dados)
        {
            ConsultarNfseRpsEnvio consulta = (ConsultarNfseRpsEnvio)new XmlSerializer(typeof(ConsultarNfseRpsEnvio)).Deserialize(new StringReader(dados));
            tcCompNfse comp;
            if (consulta.IdentificacaoRps != null && emitidas.TryGetValue(CpfCnpj(consulta.Prestador) + "/" + consulta.IdentificacaoRps.Numero, out comp))
                return Texto(new ConsultarNfseRpsResposta { Item = comp });
            return Texto("ConsultarNfseRpsResposta", new ListaMensagemRetorno { MensagemRetorno = new[] { Erro("E07", "Não há NFS-e emitida para o RPS informado.", "Confira o número do RPS e o CPF/CNPJ do prestador.") } });
        }

        private static string CpfCnpj(tcIdentificacaoPrestador prestador)
        {
            return prestador == null || prestador.CpfCnpj == null ? null : prestador.CpfCnpj.Item;
        }

        private static tcMensagemRetorno Erro(string codigo, string mensagem, string correcao)
        {
            return new tcMensagemRetorno { Codigo = codigo, Mensagem = mensagem, Correcao = correcao };
        }

        /// <summary>The message list under the reply's root element, as the service writes it.</summary>
        private static string Texto(string raiz, ListaMensagemRetorno lista)
        {
            return "<" + raiz + " xmlns=\"" + NAMESPACE + "\">" + Texto(lista) + "</" + raiz + ">";
        }

        private static string Texto(object objeto)
        {
            StringWriter texto = new StringWriter();
            using (XmlWriter xml = XmlWriter.Create(texto, new XmlWriterSettings { OmitXmlDeclaration = true }))
                new XmlSerializer(objeto.GetType()).Serialize(xml, objeto);
            return texto.ToString();
        }
    }
}
