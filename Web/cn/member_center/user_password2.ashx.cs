/*
 * Changes a logged-in member's password and security question from posted form fields, answering
 * with single-digit status codes. The signed-in User object is read from session, so the class
 * requests session state. Passwords are compared and stored as MD5 hashes from DataEncryption.
 * Both changes may be posted together, and each block then writes its own code, so the body can
 * hold two digits, such as "13".
 */
using System.Web;
using System.Web.Services;
using BLL;
using Models;
using Web.Old_App_Code;

namespace Web.cn.member_center
{
    /// <summary>
    /// 会员用户密码与密保问题修改异步处理页
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class user_password2 : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        protected UserManager um = new UserManager();
        protected User user = new User();
        protected DataEncryption de = new DataEncryption();
        /// <summary>
        /// 处理响应
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            try
            {
                if (context.Request.Form["newPwd"] != null && context.Request.Form["oldPwd"] != null) //更改密码
                {
                    // The typed old password is hashed and compared with the hash stored on the
                    // session user. If there is no session user, this throws a
                    // NullReferenceException, which the catch below answers with "5".
                    if (de.MD5Encrypt(context.Request.Form["oldPwd"]) != ((context.Session["user"] as User).UserPwd))
                    {
                        context.Response.Write("0");  //原密码输入不正确
                    }
                    else
                    {
                        // From here, user refers to the session object itself, so if the question
                        // block below also runs, it updates this same object.
                        user = context.Session["user"] as User;
                        user.UserPwd = de.MD5Encrypt(context.Request.Form["newPwd"]);

                        if (um.ModifyUserPwd(user))
                        {
                            context.Session["user"] = user;
                            context.Response.Write("1");   //密码修改成功
                        }
                        else
                        {
                            context.Response.Write("2");  //密码修改失败
                        }

                    }

                }
                if (context.Request.Form["question"] != null && context.Request.Form["answer"] != null)//更改密保问题
                {

                    // When no password change ran, user is still the fresh instance from the field
                    // initializer, carrying only Id, Question and Answer.
                    user.Id = (context.Session["user"] as User).Id;
                    user.Question = context.Request.Form["question"];
                    user.Answer = context.Request.Form["answer"];
                    if (um.ModifyUserQuestion(user))
                    {
                        context.Response.Write("3");   //密保问题修改成功
                    }
                    else
                    {
                        context.Response.Write("4");  //密保问题修改失败
                    }
                }
               
            }
            catch
            {
                context.Response.Write("5");  //修改失败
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
