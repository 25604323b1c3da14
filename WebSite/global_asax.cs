namespace WebSite {
    using System.Web;
    using System.Web.UI;
    using System.Web.SessionState;
    using System.Web.Security;
    
    
    public partial class global_asax : Global {
        
        /// <summary>
        /// Set on the first construction and shared by all instances. Nothing shown here reads it.
        /// </summary>
        private static bool __initialized;
        
        public global_asax() {
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        /// <summary>
        /// The cast throws if the context profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
