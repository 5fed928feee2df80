// Stand-in for the WebServiceMovilFP.asmx SOAP service (namespace http://tempuri.org/, header EEncabezado):
// an HttpListener bound to 127.0.0.1 that reads the SOAP envelope and answers as the .asmx would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using ObveVik.Droid.WSObveVikPagos;

namespace WebServiceMovilFP
{
    static class Servidor
    {
        const string SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        internal const string TEMPURI = "http://tempuri.org/";

        static void Main(string[] args)
        {
            var puerto = args.Length > 0 ? int.Parse(args[0]) : 8080;
            var carpeta = AppDomain.CurrentDomain.BaseDirectory;
            var datos = args.Length > 1 ? args[1] : Path.Combine(carpeta, "datos.json");
            var registros = args.Length > 2 ? args[2] : Path.Combine(Environment.CurrentDirectory, "registros");
            var servicio = new Servicio(Datos.Cargar(datos), registros);
            var escucha = new HttpListener();
            escucha.Prefixes.Add("http://127.0.0.1:" + puerto + "/");
            escucha.Start();
            Console.WriteLine("WebServiceMovilFP en http://127.0.0.1:" + puerto + "/WebServiceMovilFP.asmx");
            while (true)
            {
                var contexto = escucha.GetContext();
                // A request that throws is only logged, and the response is closed with the
                // default status and no body; an .asmx service answers with a soap:Fault and
                // status 500.
                try { Atender(servicio, contexto); }
                catch (Exception ex) { Console.Error.WriteLine(ex); }
                finally { contexto.Response.Close(); }
            }
        }

        static void Atender(Servicio servicio, HttpListenerContext contexto)
        {
            var respuesta = contexto.Response;
            byte[] cuerpo;
            // Any method other than POST gets this fixed page; an .asmx service answers GET with
            // its generated help page, and with its WSDL when the query asks for it.
            if (contexto.Request.HttpMethod != "POST")
            {
                cuerpo = Encoding.UTF8.GetBytes("<html><body>WebServiceMovilFP</body></html>");
                respuesta.ContentType = "text/html";
            }
            else
            {
                XDocument sobre;
                using (var lector = new StreamReader(contexto.Request.InputStream, Encoding.UTF8)) sobre = XDocument.Parse(lector.ReadToEnd());
                var encabezado = sobre.Root.Element(XName.Get("Header", SOAP))?.Element(XName.Get("EEncabezado", TEMPURI));
                var operacion = sobre.Root.Element(XName.Get("Body", SOAP)).Elements().First();
                var llamada = new Llamada(operacion, encabezado == null ? null : (EEncabezado)Serializador(typeof(EEncabezado), "EEncabezado").Deserialize(encabezado.CreateReader()));
                lock (servicio) servicio.Ejecutar(llamada);
                var resultado = new XElement(XName.Get(llamada.Nombre + "Response", TEMPURI), Escribir(typeof(EError), llamada.Nombre + "Result", llamada.Error));
                foreach (var s in llamada.Salidas) resultado.Add(Escribir(s.Item2, s.Item1, s.Item3));
                var documento = new XElement(XName.Get("Envelope", SOAP), new XAttribute(XNamespace.Xmlns + "soap", SOAP),
                    new XElement(XName.Get("Body", SOAP), resultado));
                cuerpo = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + documento.ToString(SaveOptions.DisableFormatting));
                respuesta.ContentType = "text/xml; charset=utf-8";
            }
            respuesta.StatusCode = 200;
            respuesta.ContentLength64 = cuerpo.Length;
            respuesta.OutputStream.Write(cuerpo, 0, cuerpo.Length);
        }

        static readonly Dictionary<string, XmlSerializer> _serializadores = new Dictionary<string, XmlSerializer>();

        internal static XmlSerializer Serializador(Type tipo, string elemento)
        {
            var clave = tipo.FullName + "|" + elemento;
            if (!_serializadores.TryGetValue(clave, out var s))
                _serializadores[clave] = s = new XmlSerializer(tipo, new XmlRootAttribute(elemento) { Namespace = TEMPURI });
            return s;
        }

        static XElement Escribir(Type tipo, string elemento, object valor)
        {
            var doc = new XDocument();
            using (var escritor = doc.CreateWriter()) Serializador(tipo, elemento).Serialize(escritor, valor);
            return doc.Root;
        }
    }

    /// <summary>Una operación recibida: sus parámetros, su encabezado y lo que responde.</summary>
    sealed class Llamada
    {
        readonly XElement _operacion;
        public Llamada(XElement operacion, EEncabezado encabezado) { _operacion = operacion; Encabezado = encabezado; }
        public string Nombre => _operacion.Name.LocalName;
        public EEncabezado Encabezado { get; }
        public EError Error { get; set; } = new EError { Codigo = -1, Descripcion = "Operación no soportada" };
        public List<Tuple<string, Type, object>> Salidas { get; } = new List<Tuple<string, Type, object>>();

        public T Parametro<T>(string nombre)
        {
            var e = _operacion.Elements().FirstOrDefault(x => x.Name.LocalName == nombre);
            return e == null ? default(T) : (T)Servidor.Serializador(typeof(T), nombre).Deserialize(e.CreateReader());
        }

        public void Responder<T>(string nombre, T valor) => Salidas.Add(Tuple.Create(nombre, typeof(T), (object)valor));
    }
}
