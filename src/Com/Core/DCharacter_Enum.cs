/*
 * Enumerations describing character entities: camp, entity kind, life state, current action,
 * gender, and relation to the local player.
 */
namespace Com.Core
{
    /// <summary>
    /// 阵营类型
    /// </summary>
    public enum Camp
    {
        Melee = 0,
    }

    /// <summary>
    /// 角色实体类型
    /// </summary>
    public enum EntityType
    {
        Parent,
        Snake,
        Myself,
        Light,
        Robot,
        Stamp,
        Pot,
        Flower,
    }

    /// <summary>
    /// 角色实体状态
    /// </summary>
    public enum EntityState
    {
        Death = 0,
        God = 1,
    }

    public enum EntityAction
    {
        None,
        Idle,
        Run,
        Dead,
    }

    public enum Gender
    {
        Female,
        Male,
    }

    public enum Relationship
    {
        /// <summary>
        /// Myself also appears in EntityType; the two are separate values of different enums.
        /// </summary>
        Myself,
        Friend,
        Enemy,
    }
}
