/// <summary>
/// String constants gathered in one class so callers refer to each key by name instead of retyping
/// the literal. The class holds nothing but these constants. Two names sharing one value would read
/// and write the same entry, so values must stay distinct. Any data stored under an old string is
/// not found once that string is edited here.
/// </summary>
public class KeyPlayerPref {
    public const string S1 = "S1";
    public const string S2 = "S2";
    public const string S3 = "S3";
    public const string S4 = "S4";
    public const string S5 = "S5";
    public const string S6 = "S6";
    public const string S = "S";
    public const string ShipData = "ShipData";


    public const string COIN = "Coin";
    public const string LEVEL = "Level";
    public const string IdDrone = "IdDrone";
    public const string ALLLEVEL = "AllLevel";
    public const string MAXLV = "MaxLV";
    public const string ACHIEVEMENT = "AChi";
    public const string DAILYMISSION = "DM";
    public const string Daily = "Daily";
    public const string DAY = "Day";
    public const string LISTIDMISSION = "IDDAILY";
    public const string DroneState = "Dro";
    public const string ShipState = "Ship";
    public const string DataAchievements = "DataAchievements";
    public const string DataQuests = "DataQuests";
    public const string Boss1Die = "Boss1Die";
    public const string Boss2Die = "Boss2Die";
    public const string Boss3Die = "Boss3Die";
    public const string Boss4Die = "Boss4Die";
    public const string Boss5Die = "Boss5Die";
}
