// Stand-in for the CRM organization server that the platform talks to: it loads the records of one XML
// data file (CrmDataFile, from the environment or appSettings, relative to the application root), keeps
// them in memory, gives the records of an entity, creates records, and says each entity's primary key
// and primary field and the organization's time zone.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Belvidex.Adapters.Platform.Core;

namespace Belvidex.Stubs
{
    public class CrmOrganization
    {
        private static readonly Lazy<CrmOrganization> current = new Lazy<CrmOrganization>(() => new CrmOrganization(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Environment.GetEnvironmentVariable("CrmDataFile") ?? ConfigurationManager.AppSettings["CrmDataFile"])));

        private readonly Dictionary<string, List<DynamicEntity>> records = new Dictionary<string, List<DynamicEntity>>();
        private readonly Dictionary<string, string> primaryFields = new Dictionary<string, string>();

        /// <summary>
        /// Reads the data file: &lt;organization timezone=".."&gt; holds &lt;entity name=".." primaryfield=".."&gt;
        /// elements of &lt;record id=".."&gt;, each attribute an element whose t names its System type (text when
        /// absent) and whose d gives its display value.
        /// </summary>
        private CrmOrganization(string dataFile)
        {
            var organization = XElement.Load(dataFile);
            TimeZone = TimeZoneInfo.FindSystemTimeZoneById((string)organization.Attribute("timezone"));

            foreach (var entity in organization.Elements("entity"))
            {
                var name = (string)entity.Attribute("name");
                primaryFields[name] = (string)entity.Attribute("primaryfield");

                foreach (var record in entity.Elements("record"))
                {
                    var dynamicEntity = new DynamicEntity { Name = name, Id = Guid.Parse((string)record.Attribute("id")) };
                    foreach (var attribute in record.Elements())
                    {
                        var type = (string)attribute.Attribute("t");
                        dynamicEntity.Attributes[attribute.Name.LocalName] = null == type
                            ? attribute.Value
                            : TypeDescriptor.GetConverter(Type.GetType("System." + type)).ConvertFromInvariantString(attribute.Value);
                        if (null != attribute.Attribute("d"))
                        {
                            dynamicEntity.DisplayValues[attribute.Name.LocalName] = (string)attribute.Attribute("d");
                        }
                    }

                    Add(dynamicEntity);
                }
            }
        }

        public static CrmOrganization Current
        {
            get { return current.Value; }
        }

        public TimeZoneInfo TimeZone { get; private set; }

        public string PrimaryKey(string entityName)
        {
            return entityName + "id";
        }

        public DynamicEntity[] RetrieveMultiple(string entityName)
        {
            lock (records)
            {
                List<DynamicEntity> entities;
                return records.TryGetValue(entityName, out entities) ? entities.ToArray() : new DynamicEntity[0];
            }
        }

        /// <summary>
        /// Adds a record with a new id, created now.
        /// </summary>
        public Guid Create(DynamicEntity entity)
        {
            entity.Id = Guid.NewGuid();
            entity.Attributes["createdon"] = DateTime.Now;
            Add(entity);
            return entity.Id;
        }

        private void Add(DynamicEntity entity)
        {
            string primaryField;
            object value;
            entity.Attributes[PrimaryKey(entity.Name)] = entity.Id;
            if (primaryFields.TryGetValue(entity.Name, out primaryField) && entity.Attributes.TryGetValue(primaryField, out value))
            {
                entity.PrimaryFieldValue = Convert.ToString(value);
            }

            lock (records)
            {
                if (!records.ContainsKey(entity.Name))
                {
                    records[entity.Name] = new List<DynamicEntity>();
                }

                records[entity.Name].Add(entity);
            }
        }
    }
}
