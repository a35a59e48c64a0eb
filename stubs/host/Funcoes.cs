// Stand-in for the host program's Funcoes library: the log, the per-provider settings, XML
// signing, schema validation and the reply to an operation a provider lacks. Only the members
// this plug-in calls. Its files sit beside the assemblies (AppDomain base directory): the log
// nfse.log, the settings complementos.txt and the schemas.
namespace Funcoes
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography.Xml;
    using System.Xml;
    using System.Xml.Schema;

    public static class Log
    {
        private static readonly object trava = new object();

        public static void WriteLine(string texto)
        {
            lock (trava)
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nfse.log"), DateTime.Now.ToString("s") + " " + texto + Environment.NewLine);
        }
    }

    public static class FunGenericas
    {
        /// <summary>
        /// Reads a provider's setting from complementos.txt, one "cpfCnpj;chave;valor" a line; ""
        /// when the file or the line is missing.
        /// </summary>
        public static string BuscaComplementosConfigurador(string cpfCnpj, string chave)
        {
            string arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "complementos.txt");
            if (!File.Exists(arquivo))
                return "";
            foreach (string linha in File.ReadAllLines(arquivo))
            {
                string[] campos = linha.Split(';');
                if (campos.Length == 3 && campos[0].Trim() == cpfCnpj && campos[1].Trim() == chave)
                    return campos[2].Trim();
            }
            return "";
        }
    }

    public static class AssinadorXml
    {
        /// <summary>
        /// Signs each element named tag with an enveloped XML-DSig signature (KeyInfo holding the
        /// certificate) placed right after it. The reference points at the element's Id
        /// attribute, or at the whole document when it has none. This plug-in passes null for the
        /// host's two other options, and the stand-in takes nothing else for them.
        /// </summary>
        public static void AssinaXML(X509Certificate2 certificado, string tag, string atributoId, string tagPai, ref XmlDocument xml)
        {
            List<XmlElement> elementos = new List<XmlElement>();
            foreach (XmlElement elemento in xml.GetElementsByTagName(tag))
                elementos.Add(elemento);

            foreach (XmlElement elemento in elementos)
            {
                SignedXml signedXml = new SignedXml(xml);
                signedXml.SigningKey = certificado.PrivateKey;
                Reference reference = new Reference(elemento.HasAttribute("Id") ? "#" + elemento.GetAttribute("Id") : "");
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                reference.AddTransform(new XmlDsigC14NTransform());
                signedXml.AddReference(reference);
                signedXml.KeyInfo = new KeyInfo();
                signedXml.KeyInfo.AddClause(new KeyInfoX509Data(certificado));
                signedXml.ComputeSignature();
                elemento.ParentNode.InsertAfter(xml.ImportNode(signedXml.GetXml(), true), elemento);
            }
        }
    }

    public static class ValidadorXml
    {
        /// <summary>
        /// Validates the document against the schema file of that namespace; throws with every
        /// error found.
        /// </summary>
        public static void ValidaXML(string ns, string arquivoXsd, XmlDocument xml)
        {
            xml.Schemas.Add(ns, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, arquivoXsd));
            string erros = "";
            xml.Validate((sender, e) => erros += e.Message + Environment.NewLine);
            if (erros != "")
                throw new XmlSchemaValidationException(erros);
        }
    }

    public static class Rotinas
    {
        /// <summary>
        /// The host's reply to an operation the provider does not offer, rooted at the operation's
        /// name followed by Resposta.
        /// </summary>
        public static string OperacaoNaoImplementada(string operacao)
        {
            return "<" + operacao + "Resposta><ListaMensagemRetorno><MensagemRetorno><Codigo>E999</Codigo><Mensagem>Operação " + operacao + " não implementada por este provedor.</Mensagem><Correcao></Correcao></MensagemRetorno></ListaMensagemRetorno></" + operacao + "Resposta>";
        }
    }
}
