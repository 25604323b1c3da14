/*
 * Forwards keyword lookups, listings, inserts, edits and deletes to KeyWordsService, with a new
 * service per call and results returned unchanged.
 */
using Models;
using System.Data;
using DAL;

namespace BLL
{
    public class KeyWordsManager
    {
        public DataTable GetKeyWordsById(int id)
        {
            KeyWordsService keyWordsService = new KeyWordsService();
            return keyWordsService.GetKeyWordsById(id);
        }

        /// <summary>
        /// top and isShow pass through in that order with no range check.
        /// </summary>
        public DataTable GetKeyWordsByTopAndIsShow(int top, int isShow)
        {
            KeyWordsService keyWordsService = new KeyWordsService();
            return keyWordsService.GetKeyWordsByTopAndIsShow(top,isShow);
        }


        /// <summary>
        /// AddKeyWords and AdminAddKeyWords take the same KeyWords object but call different
        /// service methods; this layer adds no check of its own to either.
        /// </summary>
        public bool AddKeyWords(KeyWords keywords)
        {
            KeyWordsService keyWordsService = new KeyWordsService();
            return keyWordsService.AddKeyWords(keywords);
        }

        public bool AdminAddKeyWords(KeyWords keywords)
        {
            KeyWordsService keyWordsService = new KeyWordsService();
            return keyWordsService.AdminAddKeyWords(keywords);
        }

        public bool ModifyKeyWords(KeyWords keywords)
        {
            KeyWordsService keyWordsService = new KeyWordsService();
            return keyWordsService.ModifyKeyWords(keywords);
        }

        /// <summary>
        /// ModifyKeyWords and ModifyKeyWordsIsShow both take a full KeyWords object; which fields
        /// each one writes is set by the service.
        /// </summary>
        public bool ModifyKeyWordsIsShow(KeyWords keywords)
        {
            KeyWordsService keyWordsService = new KeyWordsService();
            return keyWordsService.ModifyKeyWordsIsShow(keywords);
        }

        public bool DeleteKeyWords(int id)
        {
            KeyWordsService keyWordsService = new KeyWordsService();
            return keyWordsService.DeleteKeyWords(id);
        }
    }
}
