using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Components.Crm.BusinessObjects.Administration.Model;
using Belvidex.Components.Crm.Integration.Social.HigherLogic;

namespace Belvidex.Components.Crm.BusinessObjects.Administration
{
    /// <summary>
    /// The default integration settings record: the portal address, the key of Encrypt and Decrypt,
    /// and the service configurations that belong to it.
    /// </summary>
    public class DefaultSettingsBusinessObject : DynamicEntityBusinessObject
    {
        public const string CrmEntityTypeName = "belvidex_integrationsettings";

        private static readonly Lazy<DefaultSettingsBusinessObject> current = new Lazy<DefaultSettingsBusinessObject>(
            () => new QueryWrapper(CrmEntityTypeName).ExecuteFirstOrNull<DefaultSettingsBusinessObject>());

        public static DefaultSettingsBusinessObject Current
        {
            get { return current.Value; }
        }

        public string belvidex_portalurl_displayvalue
        {
            get { return Text("belvidex_portalurl"); }
        }

        /// <summary>
        /// The services of the active service configurations.
        /// </summary>
        public IEnumerable<object> ActiveServices
        {
            get
            {
                var query = new QueryWrapper(ServiceConfigurationBusinessObject.CrmEntityTypeName);
                query.AppendFilter(belvidex_serviceconfiguration.Fields.belvidex_integrationsettingsid, Id);
                query.AppendFilter(belvidex_serviceconfiguration.Fields.statuscode, 1);
                return query.Execute<ServiceConfigurationBusinessObject>().Select(LoadService).ToList();
            }
        }

        /// <summary>
        /// The HigherLogic services of the active service configurations.
        /// </summary>
        public IEnumerable<IntegrationService> SystemIntegrationServices
        {
            get { return ActiveServices.OfType<IntegrationService>(); }
        }

        /// <summary>
        /// Encrypts text with AES under the settings' key; the result is the IV and the cipher text in base64.
        /// </summary>
        public string Encrypt(string text)
        {
            using (var aes = CreateAes())
            {
                var plain = Encoding.UTF8.GetBytes(text);
                var cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        public string Decrypt(string text)
        {
            var data = Convert.FromBase64String(text);
            using (var aes = CreateAes())
            {
                aes.IV = data.Take(aes.BlockSize / 8).ToArray();
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, aes.IV.Length, data.Length - aes.IV.Length));
            }
        }

        /// <summary>
        /// Builds the service that a service configuration names, from the settings that it carries.
        /// </summary>
        public object LoadService(Guid configId)
        {
            var query = new QueryWrapper(ServiceConfigurationBusinessObject.CrmEntityTypeName);
            query.AppendFilter(belvidex_serviceconfiguration.Fields.belvidex_serviceconfigurationid, configId);
            return LoadService(query.ExecuteFirstOrNull<ServiceConfigurationBusinessObject>());
        }

        private static object LoadService(ServiceConfigurationBusinessObject config)
        {
            return new XmlSerializer(Type.GetType(config.belvidex_servicetype, true)).Deserialize(new StringReader(config.belvidex_settings));
        }

        private Aes CreateAes()
        {
            var aes = Aes.Create();
            aes.Key = Convert.FromBase64String(Text("belvidex_encryptionkey"));
            return aes;
        }
    }
}
