/*
 * Exercises the ArrecadaNet SOAP plugin through IPluginSolucao without a running server: one test
 * reads the version and the two service URLs through ref strings, the other calls three operations
 * against a loopback address and checks the XML each one writes back. Raiz parses every reply, so
 * a null or malformed reply fails the test.
 */
using System.Xml;
using nfsecomum;
using Xunit;

public class PluginTests
{
    private readonly IPluginSolucao plugin = new plugins.plugin_arrecadanet_soap();

    [Fact]
    public void VersaoAndUrls()
    {
        string versao = null, producao = null, homologacao = null;
        plugin.Versao(ref versao);
        plugin.RetornaURLs(ref producao, ref homologacao);
        Assert.Equal("3", versao);
        Assert.Equal("https://MUNICIPIO.megasoftarrecadanet.com.br/MUNICIPIO/ws/nfseSOAP?wsdl", producao);
        Assert.Equal("Não Possui", homologacao);
    }

    [Fact]
    public void OperationsTheProviderLacks()
    {
        string sincrono = null, faixa = null, cancelar = null;
        // The URL points at port 1 on loopback, yet each ref string is still expected to hold a
        // parseable XML reply afterwards.
        plugin.BeltaroEnviarLoteRpsSincrono(new nfsetipos.BeltaroEnviarLoteRpsEnvio(), "http://127.0.0.1:1/", null, 3, 10, ref sincrono);
        plugin.BeltaroConsultarNfse(new nfsetipos.BeltaroConsultarNfseEnvio(), "http://127.0.0.1:1/", null, ref faixa);
        plugin.BeltaroCancelarNfse(new nfsetipos.BeltaroCancelarNfseEnvio(), "http://127.0.0.1:1/", null, ref cancelar);

        XmlElement raiz = Raiz(sincrono);
        Assert.Equal("EnviarLoteRpsSincronoResposta", raiz.Name);
        // The synchronous reply carries no namespace, unlike the other two replies, which are
        // checked below.
        Assert.Equal("", raiz.NamespaceURI);
        Assert.NotNull(raiz.SelectSingleNode("ListaMensagemRetorno/MensagemRetorno/Codigo"));
        foreach (string resposta in new[] { faixa, cancelar })
        {
            raiz = Raiz(resposta);
            Assert.Equal("http://www.abrasf.org.br/nfse.xsd", raiz.NamespaceURI);
            // Each reply must hold exactly one message and no correction element.
            Assert.Single(raiz.GetElementsByTagName("MensagemRetorno"));
            Assert.Empty(raiz.GetElementsByTagName("Correcao"));
        }
        Assert.Equal("ConsultarNfseFaixaResposta", Raiz(faixa).Name);
        Assert.Equal("CancelarNfseResposta", Raiz(cancelar).Name);
    }

    /// <summary>
    /// LoadXml throws on null or ill-formed text, and that exception is what fails the calling
    /// test.
    /// </summary>
    private static XmlElement Raiz(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        return doc.DocumentElement;
    }
}
