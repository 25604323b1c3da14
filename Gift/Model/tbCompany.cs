using System;

namespace Gift.Model
{
    /// <summary>
    /// 经销商实体类（表 tbCompany）
    /// </summary>
    [Serializable]
    public class tbCompany
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Linker { get; set; }
        public string Postcode { get; set; }
        public string QQ { get; set; }
        public string Telephone { get; set; }
        public int CompanyTypeId { get; set; }
        public int AdminId { get; set; }
    }
}
