using System.Data;
using DAL;

namespace BLL
{
    public class LanguageVersionManager
    {
        public DataTable GetLanguageVersionAll()
        {
            LanguageVersionService languageVersionService = new LanguageVersionService();
            return languageVersionService.GetLanguageVersionAll();
        }
    }
}
