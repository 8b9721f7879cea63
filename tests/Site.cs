using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml.Linq;
using Belvidex.Components.Crm.BusinessObjects.Administration;
using Belvidex.Components.Crm.Integration;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Belvidex.Applications.Crm.Api.Tests
{
    /// <summary>
    /// Starts the site with the sample data on Port, and a second instance, the first's cache client, on ReplicaPort.
    /// </summary>
    public class Site : IDisposable
    {
        public const int Port = 8090, ReplicaPort = 8091;
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        private readonly Process[] sites;

        public Site()
        {
            Environment.SetEnvironmentVariable("CrmDataFile", Path.Combine(Root, "stubs/crm-data.xml"));
            File.Delete(Path.Combine(Root, "tests/trace.log"));
            sites = new[] { Start(Port, ""), Start(ReplicaPort, "../stubs/crm-replica-data.xml") };
            foreach (var port in new[] { Port, ReplicaPort })
            {
                for (var i = 0; ; i++)
                {
                    try
                    {
                        new WebClient().DownloadString(string.Format("http://127.0.0.1:{0}/Ping.aspx", port));
                        break;
                    }
                    catch (WebException) when (i < 120)
                    {
                        Thread.Sleep(1000);
                    }
                }
            }
        }

        private static Process Start(int port, string dataFile)
        {
            return Process.Start(new ProcessStartInfo("bash", string.Format("../start {0} {1}", port, dataFile)) { WorkingDirectory = Path.Combine(Root, "tests"), UseShellExecute = false });
        }

        public void Dispose()
        {
            foreach (var site in sites)
            {
                Process.Start("kill", site.Id.ToString()).WaitForExit();
            }
        }

        public static string Encrypt(string key)
        {
            return DefaultSettingsBusinessObject.Current.Encrypt(key);
        }

        /// <summary>
        /// Calls the REST API with a key in the header unless the key is null, and reads its JSON answer.
        /// </summary>
        public static JToken Api(string path, string method = "GET", string key = "api-key")
        {
            var client = new WebClient();
            if (null != key)
            {
                client.Headers["BelvidexSecurityKey"] = Encrypt(key);
            }

            var url = string.Format("http://127.0.0.1:{0}/api/v1.0/{1}", Port, path);
            return JToken.Parse(method == "GET" ? client.DownloadString(url) : client.UploadString(url, method, string.Empty));
        }

        /// <summary>
        /// Calls a method of a SOAP web service under Social/HigherLogic with the body's XML and a user agent,
        /// and gives the method's result; a fault throws its text.
        /// </summary>
        public static XElement Soap(string service, string ns, string method, string body, string userAgent = "tests")
        {
            var client = new WebClient();
            client.Headers["Content-Type"] = "text/xml; charset=utf-8";
            client.Headers["SOAPAction"] = string.Format("\"{0}{1}\"", ns, method);
            client.Headers["User-Agent"] = userAgent;
            try
            {
                return XElement.Parse(client.UploadString(string.Format("http://127.0.0.1:{0}/Social/HigherLogic/{1}.asmx", Port, service), string.Format(
                    "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><{0} xmlns=\"{1}\">{2}</{0}></s:Body></s:Envelope>", method, ns, body)))
                    .Descendants(XName.Get(method + "Result", ns)).Single();
            }
            catch (WebException e)
            {
                throw new InvalidOperationException(XElement.Load(e.Response.GetResponseStream()).Descendants("faultstring").Single().Value);
            }
        }

        /// <summary>
        /// Calls the entity cache service of the site on a port, with a key in the header unless the key is null.
        /// </summary>
        public static T Cache<T>(string key, Func<IEntityCacheServer, T> call, int port = Port)
        {
            var server = new ChannelFactory<IEntityCacheServer>(new BasicHttpBinding(), string.Format("http://127.0.0.1:{0}/CacheServer/EntityCacheServer.svc", port)).CreateChannel();
            using (new OperationContextScope((IContextChannel)server))
            {
                if (null != key)
                {
                    OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader("BelvidexSecurityKey", "http://belvidex.example", Encrypt(key)));
                }

                return call(server);
            }
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }
}
