/**
 * An int kept in memory only masked with a key of its own, so that the plain number is not there
 * to be found and changed. Converts to and from int; a default SecureInt is 0.
 */
public struct SecureInt
{
	private static readonly System.Random keys = new System.Random();

	private readonly int key;
	private readonly int masked;

	public SecureInt(int value)
	{
		key = keys.Next();
		masked = value ^ key;
	}

	public int Value
	{
		get { return masked ^ key; }
	}

	public static implicit operator SecureInt(int value)
	{
		return new SecureInt(value);
	}

	public static implicit operator int(SecureInt value)
	{
		return value.Value;
	}

	public override string ToString()
	{
		return Value.ToString();
	}
}
