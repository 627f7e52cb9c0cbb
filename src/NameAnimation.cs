/// <summary>
/// String constants naming animations, so callers use a named constant instead of a literal. Each
/// value must match the animation's name exactly, including case and characters such as the percent
/// sign in B1_Isdle.
/// </summary>
public class NameAnimation {
    public const string IdlesEne = "Idle_02";
    public const string AnimEne = "animation";
    public const string Setup = "Setup";
    public const string Attack = "Attack";

    public const string B1_Isdle = "100%";
    public const string B1_Skill1 = "Skill1";
    public const string B1_Skill2_S = "Skill2_Start";
    public const string B1_Skill2_L = "Skill2_Loop";
    public const string B1_Skill2_E = "Skill2_End";
    public const string B1_Skill3 = "Skill3";

    public const string At1_D = "Attack_01_Doc";
    public const string At1_N = "Attack_01_Ngang";
    public const string At1 = "Attack_01";
    public const string At2 = "Attack_02";
    public const string At3 = "Attack_03";
    public const string At1_D_C = "Attack_01_Doc_Close";
    public const string At1_N_C = "Attack_01_Ngang_Close";
    public const string Prepare_Attack = "Prepare_Attack_02";
}
