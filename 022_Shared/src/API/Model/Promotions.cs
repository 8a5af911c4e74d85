/*
 * A list of promotion models that also acts as a plain response, always reporting
 * ServiceMessage.Empty.
 */
using System.Collections.Generic;
using SYDENOR.Common.Dal.Model;

namespace BRITEVEX.Promotions.Model
{
    public class Promotions : List<PromotionModel>, IPlainResponse
    {
        public ServiceMessage ServiceMessage => ServiceMessage.Empty;
    }
}
