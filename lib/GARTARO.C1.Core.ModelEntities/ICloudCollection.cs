using System;
using System.Collections.Generic;
using GARTARO.C1.Core;

namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A collection whose images are synchronised with the cloud.
    /// </summary>
    public interface ICloudCollection : ICollection
    {
        Guid UUID { get; }

        IEnumerable<IImage> Images { get; }
    }
}
