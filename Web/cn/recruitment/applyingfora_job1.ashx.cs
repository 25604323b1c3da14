using System;
using System.Web;
using System.Web.Services;
using Models;
using BLL;

namespace Web.cn.recruitment
{
    /// <summary>
    /// 在线应聘异步提交：1 成功，0 失败
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class applyingfora_job1 : IHttpHandler
    {
        protected ApplyingforaJob aj = new ApplyingforaJob();
        protected ApplyingforaJobManager ajm = new ApplyingforaJobManager();

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                aj.RecruitmentId = Convert.ToInt32(context.Request.Form["id"]);
                aj.Name = context.Request.Form["name"];
                aj.Age = Convert.ToInt32(context.Request.Form["age"]);
                aj.Sex = Convert.ToInt32(context.Request.Form["sex"]);
                aj.Account = context.Request.Form["account"];
                aj.Degree = context.Request.Form["degree"];
                aj.Professiona = context.Request.Form["professiona"];
                aj.Telephone = context.Request.Form["telephone"];
                aj.Email = context.Request.Form["email"];
                aj.WorkExperience = context.Request.Form["workExperience"];
                aj.Remark = context.Request.Form["remark"];
                aj.LanguageVersion = "zh-CN";
                context.Response.Write(ajm.AddApplyingforaJob(aj) ? "1" : "0");
            }
            catch
            {
                context.Response.Write("0");
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
