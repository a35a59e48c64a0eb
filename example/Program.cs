// Does the host program's part, and no more: reads an ABRASF request file, wraps it as the host
// does, calls the plug-in through nfsecomum.IPluginSolucao and prints the reply.
// Usage: example.exe Versao | RetornaURLs
//        example.exe EnviarLoteRps|EnviarLoteRpsSincrono|ConsultarLoteRps|ConsultarNfseRps request.xml url [certificate.pfx password]
//        example.exe ConsultarNfse|CancelarNfse url [certificate.pfx password]
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using nfsecomum;
using nfsetipos;

/// <summary>
/// Picks the plug-in call from args[0]. Versao and RetornaURLs need no other argument. Every other
/// operation finds its URL at an index that depends on whether a request file comes first. Output
/// travels only through the ref string resposta; if the plug-in leaves it null, an empty line is
/// printed.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        IPluginSolucao plugin = new plugins.plugin_arrecadanet_soap();
        string operacao = args[0], resposta = null, homologacao = null;
        if (operacao == "Versao")
            plugin.Versao(ref resposta);
        else if (operacao == "RetornaURLs")
        {
            plugin.RetornaURLs(ref resposta, ref homologacao);
            // The production URL is the first ref argument and the homologation URL the second, so
            // they print on two lines in that order.
            resposta += Environment.NewLine + homologacao;
        }
        else
        {
            bool lePedido = operacao != "ConsultarNfse" && operacao != "CancelarNfse";
            string pedido = lePedido ? args[1] : null;
            // ConsultarNfse and CancelarNfse take no request file and get empty wrappers, so their
            // URL is args[1]; every other operation has it at args[2].
            int i = lePedido ? 2 : 1;
            string url = args[i];
            // A certificate is loaded only when an argument follows the URL, and then the password
            // right after it is required too: for EnviarLoteRps req.xml url c.pfx pw, i is 2, the
            // path is args[3] and the password args[4].
            X509Certificate2 certificado = args.Length > i + 1 ? new X509Certificate2(args[i + 1], args[i + 2]) : null;
            if (operacao == "EnviarLoteRps")
                plugin.BeltaroEnviarLoteRps(new BeltaroEnviarLoteRpsEnvio { EnviarLoteRpsEnvio = Le<EnviarLoteRpsEnvio>(pedido) }, url, certificado, ref resposta);
            else if (operacao == "EnviarLoteRpsSincrono")
                plugin.BeltaroEnviarLoteRpsSincrono(new BeltaroEnviarLoteRpsEnvio { EnviarLoteRpsEnvio = Le<EnviarLoteRpsEnvio>(pedido) }, url, certificado, 1, 0, ref resposta);
            else if (operacao == "ConsultarLoteRps")
                plugin.BeltaroConsultarLoteRps(new BeltaroConsultarLoteRpsEnvio { ConsultarLoteRpsEnvio = Le<ConsultarLoteRpsEnvio>(pedido) }, url, certificado, ref resposta);
            else if (operacao == "ConsultarNfseRps")
                plugin.BeltaroConsultarNfseRps(new BeltaroConsultarNfseRpsEnvio { ConsultarNfseRpsEnvio = Le<ConsultarNfseRpsEnvio>(pedido) }, url, certificado, ref resposta);
            else if (operacao == "ConsultarNfse")
                plugin.BeltaroConsultarNfse(new BeltaroConsultarNfseEnvio(), url, certificado, ref resposta);
            else if (operacao == "CancelarNfse")
                plugin.BeltaroCancelarNfse(new BeltaroCancelarNfseEnvio(), url, certificado, ref resposta);
            else
                throw new ArgumentException("Operação desconhecida: " + operacao);
        }
        Console.WriteLine(resposta);
    }

    /// <summary>
    /// The file's root element must match T's XmlRoot name and namespace, or XmlSerializer throws
    /// InvalidOperationException; the using block closes the stream either way.
    /// </summary>
    private static T Le<T>(string arquivo)
    {
        using (Stream leitor = File.OpenRead(arquivo))
            return (T)new XmlSerializer(typeof(T)).Deserialize(leitor);
    }
}
