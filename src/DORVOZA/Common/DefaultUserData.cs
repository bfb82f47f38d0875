/*
 * Builds an IUserBase whose properties are never null after construction: text fields start empty,
 * age and sex start at zero, and the address and coordinates get fixed non-empty values, so every
 * field LoginManager copies into its login request has a value.
 */
namespace DORVOZA.Common
{
    public class DefaultUserData : IUserBase
    {
        public DefaultUserData()
        {
            Uid = "";
            Uuid = "";
            Name = "";
            Addr = "中国";
            Desc = "";
            Ext = "";
            Headimg = "";
            Level = "";
            RoleId = "";
            RoleName = "";
            Age = 0;
            Sex = 0;
            // The coordinates are strings, not numbers, to match the string-typed Longitude and
            // Latitude properties.
            Longitude = "113.345709";
            Latitude = "23.141001";
        }
        
        public string Uid { get; set; }
        public string Uuid { get; set; }
        public string Name { get; set; }
        public string Addr { get; set; }
        public string Desc { get; set; }
        public string Ext { get; set; }
        public string Headimg { get; set; }
        public string Level { get; set; }
        public string RoleId { get; set; }
        public string RoleName { get; set; }
        public int Age { get; set; }
        public int Sex { get; set; }
        public string Longitude { get; set; }
        public string Latitude { get; set; }
    }
}
