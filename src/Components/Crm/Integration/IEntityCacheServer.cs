/*
 * The WCF contract that the cache client calls. Besides updating and removing single records, it
 * returns one entity's records by page size and index, and has Invalidate by entity name and a
 * parameterless Prime.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Belvidex.Adapters.Platform.Core;

namespace Belvidex.Components.Crm.Integration
{
    [ServiceContract(Namespace = "http://belvidex.example")]
    public interface IEntityCacheServer
    {
        [OperationContract]
        void RemoveCacheItem(DynamicEntity entity);

        [OperationContract]
        void UpdateCacheItem(DynamicEntity entity);

        [OperationContract]
        List<DynamicEntity> All(string entityName, int pageSize, int pageIndex);

        [OperationContract]
        void Invalidate(string entityName);

        [OperationContract]
        void Prime();
    }
}
