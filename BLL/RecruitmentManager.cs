/*
 * Forwards recruitment lookup, insert, edit and delete to RecruitmentService, making a new service
 * in every method and returning its result unchanged.
 */
using Models;
using DAL;
using System.Data;

namespace BLL
{
    public class RecruitmentManager
    {
        public DataTable GetRecruitmentById(int id)
        {
            RecruitmentService recruitmentService = new RecruitmentService();
            return recruitmentService.GetRecruitmentById(id);
        }

        /// <summary>
        /// Add and modify take the same Recruitment type, and both report only a bool.
        /// </summary>
        public bool AddRecruitment(Recruitment recruitment)
        {
            RecruitmentService recruitmentService = new RecruitmentService();
            return recruitmentService.AddRecruitment(recruitment);
        }

        public bool ModifyRecruitment(Recruitment recruitment)
        {
            RecruitmentService recruitmentService = new RecruitmentService();
            return recruitmentService.ModifyRecruitment(recruitment);
        }

        public bool DeleteRecruitment(int id)
        {
            RecruitmentService recruitmentService = new RecruitmentService();
            return recruitmentService.DeleteRecruitment(id);
        }
    }
}
