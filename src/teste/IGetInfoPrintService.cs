/*
 * Takes an info object and returns counters and supplies, both untyped, under a name.
 */
using System;

namespace teste
{
    public interface IGetInfoPrintService
    {
        object GetCountersAndSupplies(object objInfo);
        String Name { get; }
    }
}
