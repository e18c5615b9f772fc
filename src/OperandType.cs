/// <summary>
/// Operand kinds valued 1 to 5, so no member has value zero.
/// </summary>
public enum OperandType
{
    FUNC = 1,
    DATE = 2,
    NUMBER = 3,
    BOOLEAN = 4,
    STRING = 5,
}
