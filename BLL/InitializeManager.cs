using DAL;

namespace BLL
{
    /// <summary>
    /// 初始化业务类
    /// </summary>
    public class InitializeManager
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns>bool值</returns>
        public bool Initialize()
        {
            // Takes no arguments and returns the service's bool unchanged.
            return new InitializeService().Initialize();
        }
    }
}
