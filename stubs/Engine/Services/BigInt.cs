// Stand-in for the BigInt class the MPay code uses: a thin wrapper over System.Numerics.BigInteger.
using System.Globalization;
using System.Numerics;

public class BigInt
{
    readonly BigInteger m_value;

    BigInt(BigInteger v) { m_value = v; }
    public BigInt(long value) { m_value = value; }
    /// <summary>Decimal digits, with an optional sign; an empty string is 0.</summary>
    public BigInt(string value)
    {
        m_value = string.IsNullOrWhiteSpace(value) ? BigInteger.Zero : BigInteger.Parse(value.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
    }

    public static implicit operator BigInt(long value) { return new BigInt(value); }
    public static BigInt operator *(BigInt a, BigInt b) { return new BigInt(a.m_value * b.m_value); }
    public static BigInt operator /(BigInt a, BigInt b) { return new BigInt(BigInteger.Divide(a.m_value, b.m_value)); }
    public static BigInt operator -(BigInt a, BigInt b) { return new BigInt(a.m_value - b.m_value); }
    public override string ToString() { return m_value.ToString(CultureInfo.InvariantCulture); }
}
