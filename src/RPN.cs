using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;

/// <summary>
/// Arithmetic expression in reverse Polish notation: numbers, + - * / ^, unary signs and
/// parentheses. Parse must succeed before Evaluate.
/// </summary>
public class RPN
{
    //逆波兰式: Operand 或 OperatorType
    private List<object> _Tokens = new List<object>();

    /// <summary>
    /// Operators are grouped in tens, and a lower group binds tighter: signs 2, ^ 3, * / 4, + - 5.
    /// </summary>
    private static int Priority(OperatorType op)
    {
        return (int)op / 10;
    }

    /// <summary>
    /// Returns false on an unknown character, a missing operand or unbalanced parentheses.
    /// </summary>
    public bool Parse(string expression)
    {
        _Tokens.Clear();
        Stack<OperatorType> ops = new Stack<OperatorType>();
        bool expectOperand = true;
        int i = 0;
        while (i < expression.Length)
        {
            char c = expression[i];
            if (char.IsWhiteSpace(c))
            {
                i++;
                continue;
            }
            if (char.IsDigit(c) || c == '.')
            {
                int start = i;
                while (i < expression.Length && (char.IsDigit(expression[i]) || expression[i] == '.'))
                {
                    i++;
                }
                double number;
                if (!expectOperand || !double.TryParse(expression.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return false;
                }
                _Tokens.Add(new Operand(OperandType.NUMBER, number));
                expectOperand = false;
                continue;
            }
            i++;
            if (c == '(')
            {
                if (!expectOperand)
                {
                    return false;
                }
                ops.Push(OperatorType.LB);
                continue;
            }
            if (c == ')')
            {
                if (expectOperand)
                {
                    return false;
                }
                while (ops.Count > 0 && ops.Peek() != OperatorType.LB)
                {
                    _Tokens.Add(ops.Pop());
                }
                if (ops.Count == 0)
                {
                    return false;
                }
                ops.Pop();
                continue;
            }
            if (expectOperand)
            {
                // A sign before an operand is unary; it waits on the stack for its operand.
                if (c == '-' || c == '+')
                {
                    ops.Push(c == '-' ? OperatorType.NS : OperatorType.PS);
                    continue;
                }
                return false;
            }
            OperatorType op;
            switch (c)
            {
                case '+': op = OperatorType.ADD; break;
                case '-': op = OperatorType.SUB; break;
                case '*': op = OperatorType.MUL; break;
                case '/': op = OperatorType.DIV; break;
                case '^': op = OperatorType.Ex; break;
                default: return false;
            }
            // ^ is right-associative, so 2^3^2 is 2^9; the others pop operators of equal priority.
            while (ops.Count > 0 && ops.Peek() != OperatorType.LB &&
                (Priority(ops.Peek()) < Priority(op) || (Priority(ops.Peek()) == Priority(op) && op != OperatorType.Ex)))
            {
                _Tokens.Add(ops.Pop());
            }
            ops.Push(op);
            expectOperand = true;
        }
        if (expectOperand)
        {
            return false;
        }
        while (ops.Count > 0)
        {
            OperatorType op = ops.Pop();
            if (op == OperatorType.LB)
            {
                return false;
            }
            _Tokens.Add(op);
        }
        return true;
    }

    /// <summary>
    /// Computes in double. The result is a decimal (at most 15 significant digits) or, past its
    /// range, a BigInteger, so ToString never gives exponent notation.
    /// </summary>
    public object Evaluate()
    {
        Stack<double> values = new Stack<double>();
        foreach (object token in _Tokens)
        {
            if (token is Operand operand)
            {
                values.Push((double)operand.Value);
                continue;
            }
            OperatorType op = (OperatorType)token;
            if (op == OperatorType.NS)
            {
                values.Push(-values.Pop());
                continue;
            }
            if (op == OperatorType.PS)
            {
                continue;
            }
            double b = values.Pop();
            double a = values.Pop();
            switch (op)
            {
                case OperatorType.ADD: values.Push(a + b); break;
                case OperatorType.SUB: values.Push(a - b); break;
                case OperatorType.MUL: values.Push(a * b); break;
                case OperatorType.DIV: values.Push(a / b); break;
                case OperatorType.Ex: values.Push(Math.Pow(a, b)); break;
            }
        }
        double result = values.Pop();
        if (Math.Abs(result) < 7.9e28)
        {
            return (decimal)result;
        }
        return new BigInteger(result);
    }
}
