/// <summary>
/// Int wrapper that never stores the plain value: set swaps each pair of adjacent bits and inverts
/// the bits that came from odd positions, and get reverses this, so the round trip is exact for
/// every int. The arithmetic operators decode both sides, compute on plain ints and wrap the result
/// in a new SInt.
/// </summary>
public class SInt
{
    private int encoded;

    public static implicit operator SInt(int value)
    {
        return new SInt(value);
    }

    /// <summary>
    /// A null SInt throws NullReferenceException here.
    /// </summary>
    public static implicit operator int(SInt v)
    {
        return v.get();
    }

    public static SInt operator +(SInt x, SInt y)
    {
        return new SInt(x.get() + y.get());
    }

    public static SInt operator -(SInt x, SInt y)
    {
        return new SInt(x.get() - y.get());
    }

    public static SInt operator *(SInt x, SInt y)
    {
        return new SInt(x.get() * y.get());
    }

    public static SInt operator /(SInt x, SInt y)
    {
        return new SInt(x.get() / y.get());
    }

    public static SInt operator %(SInt x, SInt y)
    {
        return new SInt(x.get() % y.get());
    }


    public SInt()
    {
        setZero();
    }

    public SInt(int value)
    {
        set(value);
    }

    public void setZero()
    {
        set(0);
    }

    public void set(int value)
    {
        // Example: 1 encodes to 0x55555557, since value bit 0 moves up to bit 1 and the inverted
        // zero odd bits fill every even position.
        encoded = ((int)(((uint)(~(value >> 1))) & 0x55555555)) | ((value << 1) & unchecked((int)0xAAAAAAAA));
    }

    public int get()
    {
        return ((int)((uint)(encoded >> 1) & 0x55555555)) | (~(encoded << 1) & unchecked((int)0xAAAAAAAA));
    }

    public void add(int value)
    {
        set(get() + value);
    }

    public int getEncoded()
    {
        return encoded;
    }

    public static int encode(int value)
    {
        return ((int)(((uint)(~(value >> 1))) & 0x55555555)) | ((value << 1) & unchecked((int)0xAAAAAAAA));
    }

    public static int decode(int encoded)
    {
        return ((int)((uint)(encoded >> 1) & 0x55555555)) | (~(encoded << 1) & unchecked((int)0xAAAAAAAA));
    }

    public override string ToString()
    {
        return get().ToString();
    }
}
