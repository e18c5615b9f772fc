/// <summary>
/// Contract to reset, create for a given level, and report a final bonus string.
/// </summary>
public interface IScoreSimulate
{
    void Reset();
    void Create(int lv);
    string FinalBonus();
}
