// Stand-in for the central server (ЦБД) of the chambers that issue ATA carnets, which cannot be
// had. A small HTTP server on 127.0.0.1 (plain http) that answers every step the workstation's
// synchronisation sends (src/Framework/manager/AbstractSynchronizationManager.cs, Step.cs and
// src/manager/SynchronizationManager.cs) with real work on what it receives. Key renewal
// ("registration") belongs to a licence server: it is always refused.
//
// Run by hand:  mono CentralServer.exe <port> <data folder>
// The data folder holds what the central office would hold:
//   versions.txt            one line per file offered: "<file name> <version>"; the program's line
//                           is "program <file name> <version>"
//   files/<file name>       the reference lists, XML schemas and the program file named there
//   sim/<number>.xml        SIM projects (a certificate as XML), served by their number
//   arms/<chamber>_<arm>/   what it keeps per workstation: <blankNo>.xml, each certificate as last
//                           stored, its attached files <blankNo>.r<n>, and changes.txt, the changes
//                           the office made (one per line, tab-separated)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;
using System.Xml.Linq;

namespace CentralServer
{
    public class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string data;
        private readonly object sync = new object();

        public int Port { get; private set; }

        public Server(int port, string dataFolder)
        {
            Port = port;
            data = Path.GetFullPath(dataFolder);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                byte[] body;
                lock (sync)
                    body = Handle(context.Request);
                if (body == null)
                    response.StatusCode = 404;
                else
                    response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                response.StatusCode = 500;
            }
            response.Close();
        }

        private byte[] Handle(HttpListenerRequest request)
        {
            NameValueCollection query = HttpUtility.ParseQueryString(request.Url.Query);
            string step = request.Url.AbsolutePath.Trim('/');
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery);
            if (step == "simproject")
            {
                string project = Path.Combine(data, "sim", FileName(query["number"]) + ".xml");
                return File.Exists(project) ? File.ReadAllBytes(project)
                    : Xml(new XElement("error", new XAttribute("code", "404"), "Проект СИМ " + query["number"] + " не найден"));
            }
            if (step == "file" || step == "program")
            {
                string file = Path.Combine(data, "files", FileName(query["name"]));
                return File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            if (step == "version" || step == "version2")
                return Xml(new XElement("version", Versions().Select(v => new XElement(v.Length > 2 ? "program" : "file",
                    new XAttribute("name", v[v.Length - 2]), new XAttribute("version", v[v.Length - 1])))));
            if (step == "registration")
                return Xml(new XElement("registration", new XAttribute("status", 2),
                    new XAttribute("statusText", "Продление ключа АРМ отклонено сервером лицензий: ключ выдает только центральный офис.")));

            string chamber = query["belmevel"], arm = query["arm"];
            if (string.IsNullOrEmpty(chamber) || string.IsNullOrEmpty(arm) || chamber.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return Xml(new XElement(step == "hello" ? "hello" : "certificate", new XAttribute("status", 2),
                    new XAttribute("statusText", "АРМ не указан")));
            Workstation ws = new Workstation(Path.Combine(data, "arms", chamber + "_" + FileName(arm)), chamber);
            switch (step)
            {
                case "hello":
                    return Hello(request, ws, query["version"]);
                case "changes":
                    return Changes(ws, int.Parse(query["lastChangeId"] ?? "0"));
                case "save":
                    return Xml(Save(ws, Form(request)["certBody"], null, true));
                case "save2":
                    Dictionary<string, byte[]> parts = Multipart(request);
                    return Xml(Save(ws, Encoding.UTF8.GetString(parts["certBody"]), parts, true));
                case "validate2":
                    return Xml(Save(ws, Form(request)["certBody"], null, false).Element("certificate"));
                case "return":
                    return Xml(Return(ws, query));
                case "restore" :
                case "restore2":
                    return Xml(new XElement("dataPacket", new XAttribute("version", "2.0"), new XAttribute("name", "mcod"),
                        new XElement("arm", new XAttribute("lastKnownChange", ws.Changes().Select(c => int.Parse(c[0])).DefaultIfEmpty(0).Max())),
                        ws.Certificates().Select(c => c.Value)));
                default:
                    return null;
            }
        }

        /// <summary>The central databases to use (this server) and a word on the workstation's state.</summary>
        private byte[] Hello(HttpListenerRequest request, Workstation ws, string version)
        {
            XElement hello = new XElement("hello", new XAttribute("status", 0),
                new XElement("cdb", new XAttribute("proto", "http"), new XAttribute("host", request.LocalEndPoint.Address.ToString()),
                    new XAttribute("port", Port)),
                new XElement("msg", "Центральный сервер: карнетов этого АРМ в ЦБД: " + ws.Certificates().Count()));
            string[] program = Versions().FirstOrDefault(v => v.Length > 2);
            Version offered, running;
            if (program != null && Version.TryParse(program[2], out offered) && Version.TryParse(version, out running) && offered > running)
                hello.Add(new XElement("msg", "Доступна новая версия программы: " + program[2]));
            return Xml(hello);
        }

        private byte[] Changes(Workstation ws, int lastChangeId)
        {
            List<string[]> changes = ws.Changes().Where(c => int.Parse(c[0]) > lastChangeId).ToList();
            return Xml(new XElement("changes", new XAttribute("lastChangeId", changes.Select(c => int.Parse(c[0])).DefaultIfEmpty(lastChangeId).Max()),
                changes.Select(c => new XElement("certificate-change", new XAttribute("id", c[0]), new XAttribute("date", c[1]),
                    new XAttribute("oldReferenceNo", c[2]), new XAttribute("oldStatus", c[3]), new XAttribute("newReferenceNo", c[4]),
                    new XAttribute("newStatus", c[5]), new XAttribute("guid", c[6])))));
        }

        /// <summary>
        /// Checks each certificate of the packet and, when store is set, keeps the accepted ones
        /// (with their attached files). Status per certificate: 0 new, 1 stored again, 2 refused;
        /// of the packet: 0 all accepted, 1 some refused, 2 none accepted.
        /// </summary>
        private XElement Save(Workstation ws, string packet, Dictionary<string, byte[]> files, bool store)
        {
            List<XElement> certificates = XElement.Parse(packet).Elements("certificate").ToList();
            XElement answer = new XElement("saveCertificate");
            foreach (XElement certificate in certificates)
            {
                string blank = (string)certificate.Attribute("blankNo");
                List<string> errors = Check(ws, certificate);
                bool known = ws.Find(blank) != null;
                if (errors.Count == 0 && store)
                {
                    ws.Store(blank, certificate);
                    foreach (var file in (files ?? new Dictionary<string, byte[]>()).Where(f => f.Key.StartsWith("r")))
                        File.WriteAllBytes(Path.Combine(ws.Folder, blank + "." + FileName(file.Key)), file.Value);
                }
                answer.Add(new XElement("certificate", new XAttribute("status", errors.Count > 0 ? 2 : known ? 1 : 0),
                    new XAttribute("blankNr", blank ?? ""), errors.Select(e => new XElement("error", e))));
            }
            int refused = answer.Elements().Count(e => (int)e.Attribute("status") == 2);
            answer.Add(new XAttribute("status", refused == 0 ? 0 : refused < certificates.Count ? 1 : 2),
                new XAttribute("statusText", refused == 0 ? "" : "ЦБД не приняла карнетов: " + refused + ". "
                    + string.Join("; ", answer.Elements().Elements("error").Select(e => e.Value))));
            return answer;
        }

        /// <summary>The central database's rules for a certificate a workstation sends.</summary>
        private List<string> Check(Workstation ws, XElement certificate)
        {
            List<string> errors = new List<string>();
            string blank = (string)certificate.Attribute("blankNo"), number = (string)certificate.Attribute("referenceNo") ?? "";
            if (string.IsNullOrEmpty(blank))
                errors.Add("Карнет " + number + " без номера бланка");
            if (!number.StartsWith("RU/" + ws.Chamber + "/", StringComparison.OrdinalIgnoreCase))
                errors.Add("Номер " + number + " не принадлежит палате " + ws.Chamber);
            XElement holder = Directory.Exists(Path.Combine(data, "arms")) ? Directory.GetDirectories(Path.Combine(data, "arms"))
                .SelectMany(folder => new Workstation(folder, null).Certificates())
                .Select(c => c.Value).FirstOrDefault(c => string.Equals((string)c.Attribute("referenceNo"), number, StringComparison.OrdinalIgnoreCase)
                                                         && (string)c.Attribute("blankNo") != blank && (string)c.Attribute("cbdStatus") != "8") : null;
            if (holder != null)
                errors.Add("Номер " + number + " уже занят в ЦБД другим карнетом");
            XElement stored = ws.Find(blank);
            if (stored != null && (string)stored.Attribute("cbdStatus") == "2" && (string)certificate.Attribute("cbdStatus") != "2")
                errors.Add("Карнет " + number + " закрыт в ЦБД");
            return errors;
        }

        /// <summary>
        /// Records the return of an issued carnet: the office closes its blank (assigned), a
        /// change the workstation receives with its next changes.
        /// </summary>
        private XElement Return(Workstation ws, NameValueCollection query)
        {
            string blank = query["guid"];
            XElement stored = ws.Find(blank);
            string error = stored == null ? "Карнет " + query["referenceNo"] + " не найден в ЦБД"
                : (string)stored.Attribute("cbdStatus") != "1" ? "Карнет " + query["referenceNo"] + " не выдан или уже закрыт в ЦБД"
                : string.IsNullOrEmpty(query["returned"]) ? "Не указана дата возврата карнета " + query["referenceNo"] : null;
            if (error == null)
            {
                stored.SetAttributeValue("returned", query["returned"]);
                stored.SetAttributeValue("returnExpert", query["returnExpert"]);
                stored.SetElementValue("returnComment", query["returnComment"]);
                stored.SetAttributeValue("cbdStatus", 2);
                ws.Store(blank, stored);
                string number = (string)stored.Attribute("referenceNo");
                ws.AddChange(DateTime.Now.ToString("dd.MM.yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture), number, 1, number, 2, blank);
            }
            return new XElement("certificate", new XAttribute("status", error == null ? 0 : 2), new XAttribute("blankNr", blank ?? ""),
                error == null ? null : new XElement("error", error));
        }

        /// <summary>versions.txt: [name, version], or ["program", name, version] for the program.</summary>
        private IEnumerable<string[]> Versions()
        {
            string file = Path.Combine(data, "versions.txt");
            return File.Exists(file)
                ? File.ReadAllLines(file).Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)).Where(l => l.Length >= 2).ToList()
                : new List<string[]>();
        }

        private static NameValueCollection Form(HttpListenerRequest request)
        {
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.ASCII))
                return HttpUtility.ParseQueryString(reader.ReadToEnd(), Encoding.UTF8);
        }

        /// <summary>The parts of a multipart/form-data body by name, as bytes.</summary>
        private static Dictionary<string, byte[]> Multipart(HttpListenerRequest request)
        {
            Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
            string boundary = request.ContentType.Substring(request.ContentType.IndexOf("boundary=", StringComparison.Ordinal) + 9);
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, latin1))
                body = "\r\n" + reader.ReadToEnd();
            Dictionary<string, byte[]> parts = new Dictionary<string, byte[]>();
            foreach (string part in body.Split(new[] { "\r\n--" + boundary }, StringSplitOptions.None))
            {
                int headerEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                int name = part.IndexOf("name=\"", StringComparison.Ordinal);
                if (headerEnd < 0 || name < 0 || name > headerEnd)
                    continue;
                parts[part.Substring(name + 6, part.IndexOf('"', name + 6) - name - 6)] = latin1.GetBytes(part.Substring(headerEnd + 4));
            }
            return parts;
        }

        private static string FileName(string name)
        {
            return Path.GetFileName(name ?? "");
        }

        private static byte[] Xml(XElement element)
        {
            return Encoding.UTF8.GetBytes(element.ToString(SaveOptions.DisableFormatting));
        }

        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono CentralServer.exe <port> <data folder>");
                Environment.Exit(2);
            }
            using (Server server = new Server(int.Parse(args[0]), args[1]))
            {
                server.Start();
                Console.WriteLine("Central server stand-in on http://127.0.0.1:" + args[0] + "/, data in " + server.data + ". Ctrl+C ends it.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }

    /// <summary>What the central server keeps for one workstation, in its own folder.</summary>
    internal class Workstation
    {
        public string Folder { get; private set; }
        public string Chamber { get; private set; }

        public Workstation(string folder, string chamber)
        {
            Folder = folder;
            Chamber = chamber;
        }

        public IEnumerable<KeyValuePair<string, XElement>> Certificates()
        {
            return Directory.Exists(Folder)
                ? Directory.GetFiles(Folder, "*.xml").Select(f => new KeyValuePair<string, XElement>(Path.GetFileNameWithoutExtension(f), XElement.Load(f)))
                : Enumerable.Empty<KeyValuePair<string, XElement>>();
        }

        public XElement Find(string blank)
        {
            string file = Path.Combine(Folder, Path.GetFileName(blank ?? "") + ".xml");
            return string.IsNullOrEmpty(blank) || !File.Exists(file) ? null : XElement.Load(file);
        }

        public void Store(string blank, XElement certificate)
        {
            Directory.CreateDirectory(Folder);
            certificate.Save(Path.Combine(Folder, Path.GetFileName(blank) + ".xml"));
        }

        /// <summary>[id, date, oldReferenceNo, oldStatus, newReferenceNo, newStatus, guid] per change.</summary>
        public IEnumerable<string[]> Changes()
        {
            string file = Path.Combine(Folder, "changes.txt");
            return File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToList() : new List<string[]>();
        }

        public void AddChange(string date, string oldNumber, int oldStatus, string newNumber, int newStatus, string blank)
        {
            Directory.CreateDirectory(Folder);
            int id = Changes().Select(c => int.Parse(c[0])).DefaultIfEmpty(0).Max() + 1;
            File.AppendAllText(Path.Combine(Folder, "changes.txt"),
                string.Join("\t", id, date, oldNumber, oldStatus, newNumber, newStatus, blank) + Environment.NewLine);
        }
    }
}
