namespace GameDef
{
    /// <summary>
    /// ItemDefine ids the code names.
    /// </summary>
    public enum Items
    {
        Baby = 1,
    }

    /// <summary>
    /// WeaponDefine ids the code names.
    /// </summary>
    public enum WEAPON
    {
        BrassKnuckles = 5,
    }
}
