/*
 * Runs the plugin end to end against a local arrecadanet.Servidor on a free loopback port, so
 * every request really goes over HTTP. Each test builds its request by deserializing a template
 * XML file from the output directory and overriding the provider, RPS number or protocol. It then
 * reads the reply with ABRASF-namespaced XPath through Valor. The server is static and shared by
 * all tests, which is why each test uses its own RPS numbers: reusing one yields the duplicate
 * refusal. The server's UltimosDados and UltimoCabecalho hold the payload and header of the last
 * request, and several assertions read them.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using nfsecomum;
using nfsetipos;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Static initializers run in textual order, so porta must stay above servidor, or the server
    /// would be built with port 0.
    /// </summary>
    private static readonly int porta = PortaLivre();
    private static readonly arrecadanet.Servidor servidor = new arrecadanet.Servidor(porta);
    private static readonly string url = "http://127.0.0.1:" + porta + "/municipio/ws/nfseSOAP";
    private readonly IPluginSolucao plugin = new plugins.plugin_arrecadanet_soap();

    [Fact]
    public void IssuesEachRpsOfALot()
    {
        XmlDocument primeira = Xml(Emite("11222333000181", "101"));
        XmlDocument segunda = Xml(Emite("11222333000181", "102"));
        Assert.Equal("1", Valor(primeira, "/a:EnviarLoteRpsResposta/a:NumeroLote"));
        Assert.Equal("101", Valor(primeira, "/a:EnviarLoteRpsResposta/a:Protocolo"));
        Assert.Equal("102", Valor(segunda, "/a:EnviarLoteRpsResposta/a:Protocolo"));
        // DataRecebimento must parse as a date within one minute of the local clock.
        Assert.True(DateTime.Now - DateTime.Parse(Valor(segunda, "/a:EnviarLoteRpsResposta/a:DataRecebimento")) < TimeSpan.FromMinutes(1));
        // Two RPS of the same provider must have been given different NFS-e numbers.
        Assert.NotEqual(Valor(Xml(Consulta("11222333000181", "101")), "//a:InfNfse/a:Numero"), Valor(Xml(Consulta("11222333000181", "102")), "//a:InfNfse/a:Numero"));
    }

    [Fact]
    public void SignsTheDeclarationWithTheCertificate()
    {
        X509Certificate2 certificado = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "prestador.pfx"), "teste");
        XmlDocument resposta = Xml(Emite("11222333000181", "201", certificado));
        Assert.Equal("201", Valor(resposta, "/a:EnviarLoteRpsResposta/a:Protocolo"));
        // The signed payload the server last received must contain an XML-DSig Signature element.
        Assert.Contains("<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\">", servidor.UltimosDados);
    }

    [Fact]
    public void SendsOverHttpsWithoutACertificate()
    {
        string resposta = null;
        // A fresh free port has no listener, so an https request there must surface as
        // WebException, not as an XML reply.
        Assert.Throws<WebException>(() => plugin.BeltaroEnviarLoteRps(new BeltaroEnviarLoteRpsEnvio { EnviarLoteRpsEnvio = Le<EnviarLoteRpsEnvio>("EnviarLoteRps.xml") }, "https://127.0.0.1:" + PortaLivre() + "/", null, ref resposta));
        Assert.Throws<WebException>(() => plugin.BeltaroConsultarNfseRps(new BeltaroConsultarNfseRpsEnvio { ConsultarNfseRpsEnvio = Le<ConsultarNfseRpsEnvio>("ConsultarNfseRps.xml") }, "https://127.0.0.1:" + PortaLivre() + "/", null, ref resposta));
    }

    [Fact]
    public void RefusalsComeBackAsMessages()
    {
        // An empty Discriminacao is refused with code E04 and a correction telling the user to
        // describe the service.
        XmlDocument semDiscriminacao = Xml(Emite("11222333000181", "401", null, ""));
        Assert.Equal("E04", Valor(semDiscriminacao, "/a:EnviarLoteRpsResposta/a:ListaMensagemRetorno/a:MensagemRetorno/a:Codigo"));
        Assert.Equal("Descreva o serviço prestado.", Valor(semDiscriminacao, "//a:MensagemRetorno/a:Correcao"));

        // The first send of RPS 402 is accepted; the repeat below is refused with E06.
        Emite("11222333000181", "402");
        XmlDocument repetido = Xml(Emite("11222333000181", "402"));
        Assert.Equal("E06", Valor(repetido, "//a:MensagemRetorno/a:Codigo"));
        Assert.Equal(".", Valor(repetido, "//a:MensagemRetorno/a:Correcao"));
    }

    [Fact]
    public void QueriesAnNfseByItsRps()
    {
        Emite("12345678909", "501");
        XmlDocument nfse = Xml(Consulta("12345678909", "501"));
        Assert.NotNull(Valor(nfse, "/a:ConsultarNfseRpsResposta/a:CompNfse/a:Nfse/a:InfNfse/a:Numero"));
        Assert.NotEmpty(Valor(nfse, "//a:InfNfse/a:CodigoVerificacao"));
        Assert.Equal("993.50", Valor(nfse, "//a:ValoresNfse/a:ValorLiquidoNfse"));
        Assert.Equal("12345678909", Valor(nfse, "//a:Prestador/a:CpfCnpj/a:Cpf"));

        Emite("12345678909", "503", null, "Suporte técnico", true);
        // With no identification and no CEP on the tomador, the issued note still carries the
        // template's RazaoSocial.
        Assert.Equal("Maria da Silva", Valor(Xml(Consulta("12345678909", "503")), "//a:Tomador/a:RazaoSocial"));

        // RPS 502 was never sent, so the query returns E07 in place of a CompNfse.
        Assert.Equal("E07", Valor(Xml(Consulta("12345678909", "502")), "/a:ConsultarNfseRpsResposta/a:ListaMensagemRetorno/a:MensagemRetorno/a:Codigo"));

        string enviado = servidor.UltimosDados;
        // An RPS number containing a letter O fails schema validation inside the plugin and
        // throws.
        Assert.ThrowsAny<XmlSchemaException>(() => Consulta("12345678909", "5O3"));
        // Assert.Same compares references, so the server's last payload must still be the very
        // string captured before the failing call.
        Assert.Same(enviado, servidor.UltimosDados);
    }

    [Fact]
    public void QueriesALotByItsProtocol()
    {
        Emite("11222333000181", "601");
        XmlDocument lote = Xml(ConsultaLote("601"));
        Assert.Equal("4", Valor(lote, "/a:ConsultarLoteRpsResposta/a:Situacao"));
        Assert.NotNull(Valor(lote, "/a:ConsultarLoteRpsResposta/a:ListaNfse/a:CompNfse/a:Nfse/a:InfNfse/a:Numero"));

        XmlDocument semLote = Xml(ConsultaLote("602"));
        // A protocol with no lot still reports Situacao 4, together with an E07 message.
        Assert.Equal("4", Valor(semLote, "/a:ConsultarLoteRpsResposta/a:Situacao"));
        Assert.Equal("E07", Valor(semLote, "/a:ConsultarLoteRpsResposta/a:ListaMensagemRetorno/a:MensagemRetorno/a:Codigo"));
    }

    [Fact]
    public void ProviderSettingsChooseHeaderAndItemListaServico()
    {
        // Each line reads CPF/CNPJ;setting;value. The file is written and not removed, so these
        // settings stay in place for that CNPJ in later calls of the run.
        File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "complementos.txt"), "99888777000166;cabecalhoNovo;sim\n99888777000166;enviaItemListaServico;sim\n");
        Emite("99888777000166", "701");
        Assert.StartsWith("<cabecalho", servidor.UltimoCabecalho);
        Assert.Contains("<ItemListaServico>01.07</ItemListaServico>", servidor.UltimosDados);
        Consulta("99888777000166", "701");
        Assert.StartsWith("<cabecalho", servidor.UltimoCabecalho);

        Emite("11222333000181", "702");
        // A provider without settings keeps the default header, which begins with an XML
        // declaration, and sends no ItemListaServico.
        Assert.StartsWith("<?xml", servidor.UltimoCabecalho);
        Assert.DoesNotContain("ItemListaServico", servidor.UltimosDados);
    }

    /// <summary>
    /// Only the first RPS of the template lot is changed, and the reply string is returned unparsed
    /// so tests can also pass it to Xml or ignore it.
    /// </summary>
    private string Emite(string cpfCnpj, string rps, X509Certificate2 certificado = null, string discriminacao = "Suporte técnico", bool tomadorSemCpfCnpjNemCep = false)
    {
        BeltaroEnviarLoteRpsEnvio envio = new BeltaroEnviarLoteRpsEnvio { EnviarLoteRpsEnvio = Le<EnviarLoteRpsEnvio>("EnviarLoteRps.xml") };
        tcLoteRps lote = envio.EnviarLoteRpsEnvio.LoteRps;
        tcInfDeclaracaoPrestacaoServico declaracao = lote.ListaRps[0].InfDeclaracaoPrestacaoServico;
        // The chained assignment gives the lot and the provider the same tcCpfCnpj instance.
        lote.CpfCnpj = declaracao.Prestador.CpfCnpj = CpfCnpj(cpfCnpj);
        declaracao.Rps.IdentificacaoRps.Numero = rps;
        declaracao.Servico.Discriminacao = discriminacao;
        if (tomadorSemCpfCnpjNemCep)
        {
            declaracao.Tomador.IdentificacaoTomador = null;
            declaracao.Tomador.Endereco.Cep = null;
        }
        string resposta = null;
        plugin.BeltaroEnviarLoteRps(envio, url, certificado, ref resposta);
        return resposta;
    }

    private string Consulta(string cpfCnpj, string rps)
    {
        BeltaroConsultarNfseRpsEnvio envio = new BeltaroConsultarNfseRpsEnvio { ConsultarNfseRpsEnvio = Le<ConsultarNfseRpsEnvio>("ConsultarNfseRps.xml") };
        envio.ConsultarNfseRpsEnvio.Prestador.CpfCnpj = CpfCnpj(cpfCnpj);
        envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero = rps;
        string resposta = null;
        plugin.BeltaroConsultarNfseRps(envio, url, null, ref resposta);
        return resposta;
    }

    private string ConsultaLote(string protocolo)
    {
        BeltaroConsultarLoteRpsEnvio envio = new BeltaroConsultarLoteRpsEnvio { ConsultarLoteRpsEnvio = Le<ConsultarLoteRpsEnvio>("ConsultarLoteRps.xml") };
        envio.ConsultarLoteRpsEnvio.Protocolo = protocolo;
        string resposta = null;
        plugin.BeltaroConsultarLoteRps(envio, url, null, ref resposta);
        return resposta;
    }

    private static tcCpfCnpj CpfCnpj(string cpfCnpj)
    {
        // Eleven characters select Cpf, and any other length selects Cnpj: "12345678909" becomes
        // Cpf, while "11222333000181" (14) becomes Cnpj.
        return new tcCpfCnpj { Item = cpfCnpj, ItemElementName = cpfCnpj.Length == 11 ? ItemChoiceType.Cpf : ItemChoiceType.Cnpj };
    }

    private static T Le<T>(string arquivo)
    {
        // The template is deserialized fresh on each call, so changes made by one test never reach
        // another.
        using (Stream leitor = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, arquivo)))
            return (T)new XmlSerializer(typeof(T)).Deserialize(leitor);
    }

    private static XmlDocument Xml(string texto)
    {
        XmlDocument documento = new XmlDocument();
        documento.LoadXml(texto);
        return documento;
    }

    private static string Valor(XmlDocument documento, string caminho)
    {
        XmlNamespaceManager abrasf = new XmlNamespaceManager(documento.NameTable);
        // The prefix "a" maps to the ABRASF namespace used in every XPath the tests pass in.
        abrasf.AddNamespace("a", "http://www.abrasf.org.br/nfse.xsd");
        XmlNode no = documento.SelectSingleNode(caminho, abrasf);
        // Returns null when no node matches, so Assert.NotNull on Valor checks that the element is
        // present.
        return no == null ? null : no.InnerText;
    }

    private static int PortaLivre()
    {
        // Port 0 lets the operating system choose an unused port, which is read back before the
        // listener stops.
        TcpListener escuta = new TcpListener(IPAddress.Loopback, 0);
        escuta.Start();
        int livre = ((IPEndPoint)escuta.LocalEndpoint).Port;
        escuta.Stop();
        return livre;
    }
}
