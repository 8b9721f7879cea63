/*
 * Looks users up across every active identity definition, each naming a user entity and its
 * user-name attribute. The private RetrieveUsers runs one query per definition with a
 * caller-supplied filter. It keeps only records whose user name is non-empty. The class keeps no
 * results between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvidex.Adapters.Platform.Core;
using Belvidex.Components.Crm.BusinessObjects.ContentManagement;
using Belvidex.Components.Crm.BusinessObjects.ContentManagement.Model;

namespace Belvidex.Components.Crm.Web.Authentication
{
    /// <summary>
    /// Finds users: the records with a user name of the entities that the active identity definitions name.
    /// </summary>
    public class AuthenticationCache
    {
        private static readonly AuthenticationCache current = new AuthenticationCache();

        public static AuthenticationCache Current
        {
            get { return current; }
        }

        /// <summary>
        /// Queried again on every read; statecode is matched against the text "Active".
        /// </summary>
        public IEnumerable<CmsUserIdentityDefinitionBusinessObject> ActiveCmsUserIdentityDefinitions
        {
            get
            {
                var query = new QueryWrapper(CmsUserIdentityDefinitionBusinessObject.CrmEntityTypeName);
                query.AppendFilter(belvidex_cmsuseridentitydefinition.Fields.statecode, "Active");
                return query.Execute<CmsUserIdentityDefinitionBusinessObject>();
            }
        }

        public IEnumerable<CmsUserBusinessObject> CurrentCmsUsers
        {
            // The filter adds nothing, so this returns every user with a non-empty user name, of
            // every definition.
            get { return RetrieveUsers((definition, query) => { }); }
        }

        /// <summary>
        /// The users with this user name, of every identity definition.
        /// </summary>
        public List<CmsUserBusinessObject> RetrieveUsers(string userName)
        {
            return RetrieveUsers((definition, query) => query.AppendFilter(definition.belvidex_usernameattribute, userName));
        }

        /// <summary>
        /// If several definitions hold a user with this name, the one from the definition listed
        /// first is returned, in the order the query yields them.
        /// </summary>
        public CmsUserBusinessObject RetrieveUser(string userName)
        {
            return RetrieveUsers(userName).FirstOrDefault();
        }

        public CmsUserBusinessObject RetrieveUserById(Guid id)
        {
            // Each user entity can have its own primary key name, so the filter is built per
            // definition from that entity's metadata.
            return RetrieveUsers((definition, query) => query.AppendFilter(
                PlatformContext.Current.MetadataRequestHandler.RetrieveEntityMetadata(definition.belvidex_userentity).PrimaryKey, id)).FirstOrDefault();
        }

        private List<CmsUserBusinessObject> RetrieveUsers(Action<CmsUserIdentityDefinitionBusinessObject, QueryWrapper> filter)
        {
            var users = new List<CmsUserBusinessObject>();
            foreach (var definition in ActiveCmsUserIdentityDefinitions)
            {
                var query = new QueryWrapper(definition.belvidex_userentity);
                filter(definition, query);
                foreach (var user in query.Execute<CmsUserBusinessObject>())
                {
                    // Initialize receives the definition before UserName is checked; records with
                    // a null or empty user name are dropped.
                    user.Initialize(definition);
                    if (!string.IsNullOrEmpty(user.UserName))
                    {
                        users.Add(user);
                    }
                }
            }

            return users;
        }
    }
}
