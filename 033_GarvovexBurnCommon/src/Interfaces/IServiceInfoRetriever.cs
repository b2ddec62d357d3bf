/*
 * GetServiceInfo returns void and takes a List<ServiceEntity>, so any results come back through
 * that list.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IServiceInfoRetriever
    {
        IFlowTools FlowTools { get; set; }
        void GetServiceInfo(List<ServiceEntity> serviceInfo);
    }
}
