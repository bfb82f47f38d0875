namespace DORVOZA.Common
{
    /// <summary>
    /// A chat user's base data, as sent in Login2S and read back from home_page.
    /// </summary>
    public interface IUserBase
    {
        string Uid { get; set; }
        string Uuid { get; set; }
        string Name { get; set; }
        string Addr { get; set; }
        string Desc { get; set; }
        string Ext { get; set; }
        string Headimg { get; set; }
        string Level { get; set; }
        string RoleId { get; set; }
        string RoleName { get; set; }
        int Age { get; set; }
        int Sex { get; set; }
        string Longitude { get; set; }
        string Latitude { get; set; }
    }
}
