namespace TouhouHeartstone
{
    // Temporary copy of GameDefine.cs's enum while GameDefine.cs is not yet in the build; delete it when it is.
    public enum GameRuleLogicType
    {
        GameStart,
        GameEnd,
        PlayerEnter,
        PlayerExit
    }
}
