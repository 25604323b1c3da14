/*
 * Forwards lookup, insert and delete of ApplyingforaJob records to ApplyingforaJobService, with a
 * new service per call and results returned unchanged. Only these three operations exist here;
 * there is no modify method.
 */
using System.Data;
using Models;
using DAL;

namespace BLL
{
    public class ApplyingforaJobManager
    {
        public DataTable GetApplyingforaJobById(int id)
        {
            ApplyingforaJobService applyingforaJobService = new ApplyingforaJobService();
            return applyingforaJobService.GetApplyingforaJobById(id);
        }

        public bool AddApplyingforaJob(ApplyingforaJob applyingforaJob)
        {
            ApplyingforaJobService applyingforaJobService = new ApplyingforaJobService();
            return applyingforaJobService.AddApplyingforaJob(applyingforaJob);
        }

        public bool DeleteApplyingforaJob(int id)
        {
            ApplyingforaJobService applyingforaJobService = new ApplyingforaJobService();
            return applyingforaJobService.DeleteApplyingforaJob(id);
        }
    }
}
