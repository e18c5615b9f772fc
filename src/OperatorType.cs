/// <summary>
/// Groups operators in bands of ten; unvalued members count up, so RB is 11 and SUB is 51.
/// </summary>
public enum OperatorType
{
    LB = 10,
    RB,

    NOT = 20,
    PS,
    NS,
    TAN,
    ATAN,

    Ex = 30,

    MUL = 40,
    DIV,
    MOD,

    ADD = 50,
    SUB,

    LT = 60,
    LE,
    GT,
    GE,

    ET = 70,
    UT,

    AND = 80,
    OR,

    CA = 90,

    END = 255,

    ERR = 256,
}
