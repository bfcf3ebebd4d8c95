using System;

/**
 * A float kept in memory only as its bits masked with a key of its own (see SecureInt). Converts
 * to and from float; a default SecureFloat is 0.
 */
public struct SecureFloat
{
	private static readonly Random keys = new Random();

	private readonly int key;
	private readonly int masked;

	public SecureFloat(float value)
	{
		key = keys.Next();
		masked = BitConverter.SingleToInt32Bits(value) ^ key;
	}

	public static implicit operator SecureFloat(float value)
	{
		return new SecureFloat(value);
	}

	public static implicit operator float(SecureFloat value)
	{
		return BitConverter.Int32BitsToSingle(value.masked ^ value.key);
	}
}
