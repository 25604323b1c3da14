/*
 * Loads the bulletin record on the first request only and keeps its text in BulletinMsg for the
 * markup to show. The loaded model replaces the freshly created one, and postbacks skip the
 * lookup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Gift.Model;
using Gift.DAL;

namespace WebSite.cn
{
    public partial class Bulletin : BasePage
    {
        private readonly Gift.DAL.DALBulletin theBulletin = new DALBulletin();

        private string _bulletinMsg;
        public string BulletinMsg
        {
            get { return _bulletinMsg; }
            set { _bulletinMsg = value; }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                tbBulletin theBulletin = new tbBulletin();
                theBulletin = this.theBulletin.GetModel();
                // When GetModel yields null, BulletinMsg keeps its default null value.
                if (theBulletin != null)
                {
                    _bulletinMsg = theBulletin.Bulletin;
                }
            }
        }
    }
}
